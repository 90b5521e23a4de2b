using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Enum;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts
{
    /// <summary>
    /// Describes one file attached to an object: its id, file type and model variant.
    /// </summary>
    [DataContract(Namespace = @"MiviNor.DataContracts")]
    public class ObjectFileInformation : IObjectFileInformation
    {
        [DataMember]
        public int FileId { get; set; }
        [DataMember]
        public FileType FileType { get; set; }
        [DataMember]
        public ModelComplexity ModelComplexity { get; set; }
        [DataMember]
        public ModelDimension ModelDimension { get; set; }
    }
}
