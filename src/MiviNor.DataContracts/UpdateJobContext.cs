using System.Runtime.Serialization;
using MiviNor.Enumerations.Enum;

namespace MiviNor.DataContracts
{
    /// <summary>
    /// New values of the job's fields; the material members are null when no material is set.
    /// </summary>
    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class UpdateJobContext
    {
        [DataMember]
        public long JobId { get; set; }

        [DataMember]
        public string Number { get; set; }

        [DataMember]
        public string Title { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string MaterialGroup { get; set; }

        [DataMember]
        public string MaterialDescription { get; set; }

        [DataMember]
        public int? MaterialId { get; set; }

        [DataMember]
        public string MaterialStandard { get; set; }

        [DataMember]
        public Brand? MaterialBrand { get; set; }
    }
}
