/*
 * Describes one file entry by id, name and three enum classifications, in a form the DataContract
 * serializer can write and read.
 */
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Enum;

namespace MiviNor.DataContracts
{
    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class ObjectFileInformation : IObjectFileInformation
    {
        [DataMember]
        public int FileId { get; set; }

        [DataMember]
        public string FileName { get; set; }

        /// <summary>
        /// FileType, ModelComplexity and ModelDimension are enums, serialized by member name.
        /// </summary>
        [DataMember]
        public FileType FileType { get; set; }

        [DataMember]
        public ModelComplexity ModelComplexity { get; set; }

        [DataMember]
        public ModelDimension ModelDimension { get; set; }
    }
}
