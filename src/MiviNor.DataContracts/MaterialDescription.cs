/*
 * Extends MaterialBasicInformation with a brand, a sequence number, a description, HB and HRC low
 * and high limits with their RangeInclusive settings, cutting stiffness bounds and a process
 * damping wavelength, and adds a shallow Clone.
 */
namespace MiviNor.DataContracts
{
    using MiviNor.DataContractsInterface;
    using MiviNor.Enumerations.Constants;
    using MiviNor.Enumerations.Enum;
    using System;
    using System.Runtime.Serialization;

    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class MaterialDescription : MaterialBasicInformation, IMaterialDescription
    {
        #region IMaterialDescription members

        [DataMember]
        public Brand Brand { get; set; }

        [DataMember]
        public int SequenceNumber { get; set; }

        [DataMember]
        public string Description { get; set; }

        /// <summary>
        /// Either limit may be null, but HBRangeInclusive is a non-nullable RangeInclusive, so it
        /// always holds a value even when both limits are null; the HRC members follow the same
        /// pattern.
        /// </summary>
        [DataMember]
        public Decimal? HBLowLimit { get; set; }

        [DataMember]
        public Decimal? HBHighLimit { get; set; }

        [DataMember]
        public RangeInclusive HBRangeInclusive { get; set; }

        [DataMember]
        public Decimal? HRCLowLimit { get; set; }

        [DataMember]
        public Decimal? HRCHighLimit { get; set; }

        [DataMember]
        public RangeInclusive HRCRangeInclusive { get; set; }

        [DataMember]
        public decimal? CuttingStiffnessMin { get; set; }

        [DataMember]
        public decimal? CuttingStiffnessMax { get; set; }

        [DataMember]
        public string ProcessDampingWavelength { get; set; }

        #endregion

        /// <summary>
        /// MemberwiseClone copies every field shallowly, so any reference-typed fields inherited
        /// from MaterialBasicInformation are shared with the original. It returns the same runtime
        /// type, so the as cast does not yield null.
        /// </summary>
        public MaterialDescription Clone()
        {
            return MemberwiseClone() as MaterialDescription;
        }
    }
}
