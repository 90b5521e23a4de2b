using System.Runtime.Serialization;

namespace MiviNor.DataContracts;
public partial class RelatedToolProduct : DataContractsInterface.IRelatedToolProduct
{
}
