/*
 * Base data contract for one feed and speed calculation request. It carries the tool assembly,
 * product group, workpiece material, brand, units, cutting speed and feed, and converts those two
 * values between English and metric units. Each machining-type subclass adds geometry fields and
 * overrides UpdateToInputUnits. The override calls this version first and then scales its own
 * lengths, so one call on the most derived type converts the whole object.
 */
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.FeedAndSpeed;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Pub;
using System.Runtime.Serialization;
using Constants = MiviNor.Enumerations.Constants;

namespace MiviNor.DataContracts.FeedAndSpeed
{
    [KnownType(typeof(MaterialDescription))]
    [DataContract(Namespace = Namespaces.FeedAndSpeedDataContractsNamespace)]
    public partial class FeedAndSpeedCalculationInput : IFeedAndSpeedCalculationInput
    {
        #region Conversion constants
        /// <summary>
        /// Inches to millimetres (25.4) and feet to metres (0.3048) are exact decimal factors. The
        /// reverse factors are decimal quotients rounded to decimal precision, so a conversion
        /// there and back can differ in the last digits.
        /// </summary>
        protected static readonly decimal InToMm = 25.4M;
        protected static readonly decimal FeetPerMinToMeterPerMin = 0.3048M;
        protected static readonly decimal MmToIn = 1 / 25.4M;
        protected static readonly decimal MeterPerMinToFeetPerMin = 1 / 0.3048M;
        #endregion

        #region Data members
        [DataMember]
        public long ToolAssemblyId { get; set; }

        [DataMember]
        public ProductGroup ProductGroup { get; set; }

        [DataMember]
        public ProductSubGroup ProductSubGroup { get; set; }

        [DataMember]
        public string MaterialGroup { get; set; }

        [DataMember]
        public int? MaterialId { get; set; }

        [DataMember]
        public string MaterialName { get; set; }

        [DataMember]
        public string MaterialStandard { get; set; }

        [DataMember]
        public Brand FeedSpeedBrand { get; set; }

        [DataMember]
        public Constants.Units Units { get; set; }

        [DataMember]
        public decimal CuttingSpeed { get; set; }   // Vc

        [DataMember]
        public decimal Feed { get; set; }   // fz - Feed per tooth for milling, fn - Feed per revolution for drilling, turning & threading, fpr - Feed per turn for tapping
        // Unlike Unified Desktop and MiviNor V1, this does not include fpr * numEdges for milling

        [DataMember]
        public Coolant DryMachiningCoolant { get; set; }

        [DataMember]
        public CalculationResults CalculationResults { get; set; }

        [DataMember]
        public int? FeatureId { get; set; }

        [DataMember]
        public string FeatureParameters { get; set; }

        [DataMember]
        public string FeatureValues { get; set; }

        [DataMember]
        public IMaterialDescription ReferencedMaterial { get; set; }
        #endregion

        public virtual void UpdateToInputUnits(Constants.Units unitsToConvertTo)
        {
            // The target is only compared with Units, and the direction comes from Units below. If
            // Units is neither English nor Metric, no field changes. Example: with Units English,
            // a CuttingSpeed of 100 ft/min becomes 30.48 m/min and a Feed of 0.004 in becomes
            // 0.1016 mm.
            if (unitsToConvertTo == Units)
            {
                return;
            }

            if (Units == Constants.Units.English) // convert to metric
            {
                CuttingSpeed *= FeetPerMinToMeterPerMin;
                Feed *= InToMm;
            }
            else if (Units == Constants.Units.Metric) // convert to english
            {
                CuttingSpeed *= MeterPerMinToFeetPerMin;
                Feed *= MmToIn;
            }
        }
    }
}
