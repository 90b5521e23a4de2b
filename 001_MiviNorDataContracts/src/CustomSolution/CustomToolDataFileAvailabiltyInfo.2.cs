using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.CustomSolution;

namespace MiviNor.DataContracts.CustomSolution
{
    public partial class CustomToolDataFileAvailabiltyInfo : ICustomToolDataFileAvailabiltyInfo
    {
    }
}
