/*
 * Carries optional low and high tolerance values, each paired with a nullable flag for whether
 * that bound is inclusive. Every member is nullable, so a reader must handle any of them being
 * absent.
 */
namespace MiviNor.DataContracts
{
    using MiviNor.DataContractsInterface;
    using System.Runtime.Serialization;

    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class MachiningNumericTolerance : IMachiningNumericTolerance
    {
        #region IMachiningNumericTolerance members

        [DataMember]
        public decimal? LowTolerance { get; set; }

        [DataMember]
        public decimal? HighTolerance { get; set; }

        [DataMember]
        public bool? IsLowToleranceInclusive { get; set; }

        [DataMember]
        public bool? IsHighToleranceInclusive { get; set; }

        #endregion
    }
}
