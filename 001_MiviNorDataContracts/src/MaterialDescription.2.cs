using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts
{
    /// <summary>
    /// Extends the basic material with hardness ranges in HB and HRC.
    /// </summary>
    [DataContract(Namespace = @"MiviNor.DataContracts")]
    public class MaterialDescription: MaterialBasicInformation, IMaterialDescription
    {
        [DataMember]
        public int SequenceNumber { get; set; }
        [DataMember]
        public string Description { get; set; }
        /// <summary>
        /// Either limit may be null, which leaves that side of the range open.
        /// </summary>
        [DataMember]
        public decimal? HBLowLimit { get; set; }
        [DataMember]
        public decimal? HBHighLimit { get; set; }
        /// <summary>
        /// The inclusiveness setting applies to the HB limits only; HRC has its own setting below.
        /// </summary>
        [DataMember]
        public RangeInclusive HBRangeInclusive { get; set; }
        [DataMember]
        public decimal? HRCLowLimit { get; set; }
        [DataMember]
        public decimal? HRCHighLimit { get; set; }
        [DataMember]
        public RangeInclusive HRCRangeInclusive { get; set; }
    }
}
