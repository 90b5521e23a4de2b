/*
 * Serializable record of where a custom tool's data can be found: an availability status, the
 * publisher server, root and subfolder names, and the names of the tool data file and its detailed
 * and simplified geometry model files.
 */
using System.Runtime.Serialization;

namespace MiviNor.DataContracts.CustomSolution
{
    [DataContract(Namespace = "MiviNor.DataContracts.CustomSolution")]
    public partial class CustomToolDataFileAvailabiltyInfo : DataContractsInterface.CustomSolution.ICustomToolDataFileAvailabiltyInfo
    {
        [DataMember]
        public DataContractsInterface.CustomSolution.ProductDataAvailabilityStatus ProductDataStatus { get; set; }
        [DataMember]
        public string PublisherServerName { get; set; }
        [DataMember]
        public string PublisherFolderRootName { get; set; }
        [DataMember]
        public string PublisherFolderName { get; set; }
        [DataMember]
        public string ToolDataFileName { get; set; }
        [DataMember]
        public string ToolGeometryDetailedModelFileName { get; set; }
        [DataMember]
        public string ToolGeometrySimplifiedModelFileName { get; set; }
    }
}
