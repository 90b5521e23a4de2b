using MiviNor.DataContractsInterface;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts
{
    /// <summary>
    /// Base material identity, shared by MaterialDescription and the grade groups.
    /// </summary>
    [DataContract(Namespace = @"MiviNor.DataContracts")]
    public class MaterialBasicInformation : IMaterialBasicInformation
    {
        /// <summary>
        /// Material ids are strings, not numbers.
        /// </summary>
        [DataMember]
        public string MaterialId { get; set; }
        [DataMember]
        public string MaterialGroup { get; set; }
        [DataMember]
        public string MajorMaterialGroup { get; set; }
        [DataMember]
        public int LargeImageId { get; set; }
        [DataMember]
        public int SmallImageId { get; set; }
    }
}
