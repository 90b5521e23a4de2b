using System.Runtime.Serialization;

namespace MiviNor.DataContracts;
public partial class VersionInformation : DataContractsInterface.IVersionInformation
{
}
