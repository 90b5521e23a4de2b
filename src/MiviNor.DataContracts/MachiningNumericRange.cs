/*
 * Describes a numeric range by optional low and high limits, each with its own nullable flag for
 * whether that end is inclusive. Any member may be left unset.
 */
namespace MiviNor.DataContracts
{
    using MiviNor.DataContractsInterface;
    using System.Runtime.Serialization;

    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class MachiningNumericRange : IMachiningNumericRange
    {
        #region IMachiningNumericRange members

        [DataMember]
        public decimal? LowRangeLimit { get; set; }

        [DataMember]
        public decimal? HighRangeLimit { get; set; }

        [DataMember]
        public bool? IsLowRangeInclusive { get; set; }

        [DataMember]
        public bool? IsHighRangeInclusive { get; set; }

        #endregion
    }
}
