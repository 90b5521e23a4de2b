using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.CustomSolution;

namespace MiviNor.DataContracts.CustomSolution
{
    /// <summary>
    /// Contract namespace is part of the wire identity; renaming it or the type breaks clients
    /// already built against this contract. File names are kept as separate members so clients
    /// build paths themselves.
    /// </summary>
    [DataContract(Namespace = "MiviNor.DataContracts.CustomSolution")]
    public class CustomToolDataFileAvailabiltyInfo : ICustomToolDataFileAvailabiltyInfo
    {
        [DataMember]
        public ProductDataAvailabilityStatus ProductDataStatus { get; set; }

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
