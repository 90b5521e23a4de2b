/*
 * Serializable record of a material's identifying and grouping strings plus two image ids,
 * exchanged through IMaterialBasicInformation; every property is a DataMember.
 */
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;

namespace MiviNor.DataContracts
{
    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class MaterialBasicInformation : IMaterialBasicInformation
    {
        [DataMember]
        public string MaterialId { get; set; }

        [DataMember]
        public string MaterialStandard { get; set; }

        [DataMember]
        public string MaterialName { get; set; }

        [DataMember]
        public string MaterialGroup { get; set; }

        [DataMember]
        public string MajorMaterialGroup { get; set; }

        /// <summary>
        /// Both image ids are ints, so a member missing from the incoming data leaves 0.
        /// </summary>
        [DataMember]
        public int LargeImageId { get; set; }

        [DataMember]
        public int SmallImageId { get; set; }
    }
}
