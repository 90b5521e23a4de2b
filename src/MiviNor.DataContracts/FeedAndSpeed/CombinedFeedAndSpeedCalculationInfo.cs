/*
 * Carries every input that the separate feed-and-speed calculation contracts need in one
 * serializable object, so it can stand in for any of the thirteen interfaces it implements.
 * Callers and the wire format use the Nullable-suffixed properties, which can hold "not supplied"
 * as null. The non-nullable members in the last region exist only to satisfy those interfaces.
 * Each one reads its nullable partner with GetValueOrDefault and writes straight back into it, so
 * both views share one stored value. Other members, such as ClassName, Units and MaterialGroup,
 * are plain data with no logic attached.
 */
using System;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.FeedAndSpeed;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Pub;
using MiviNor.Enumerations.Enum;

namespace MiviNor.DataContracts.FeedAndSpeed
{
    /// <summary>
    /// Registering MaterialDescription as a known type lets the data contract serializer handle the
    /// ReferencedMaterialContract graph when this object travels as one of its interface types.
    /// </summary>
    [DataContract(Namespace = "MiviNor.DataContracts.FeedAndSpeed")]
    [KnownType(typeof(DataContracts.MaterialDescription))]
    public class CombinedFeedAndSpeedCalculationInfo : IFeedAndSpeedCalculationInputForSolidEndMilling,
                                                       IFeedAndSpeedCalculationInputForMilling,
                                                       IFeedAndSpeedCalculationInput,
                                                       IFeedAndSpeedCalculationInputForIndexableDrill,
                                                       IFeedAndSpeedCalculationInputForDrilling,
                                                       IFeedAndSpeedCalculationInputForTap,
                                                       IFeedAndSpeedCalculationInputForSolidThreadMill,
                                                       IFeedAndSpeedCalculationInputForSolidDrill,
                                                       IFeedAndSpeedCalculationInputForThreading,
                                                       IFeedAndSpeedCalculationInputForTurningBase,
                                                       IFeedAndSpeedCalculationInputForTurning,
                                                       IFeedAndSpeedCalculationInputForGroovingCutoff,
                                                       IGenericFeedAndSpeedCalculationInput
    {
        #region Common Calculation Info

        /// <summary>
        /// Non-nullable, so an unset assembly id serializes as 0 rather than being omitted.
        /// </summary>
        [DataMember]
        public long ToolAssemblyId { get; set; }

        // Specify class requirement for product
        [DataMember]
        public string ClassName { get; set; }


        [DataMember]
        public ProductGroup ProductGroup { get; set; }

        // Product Sub Group (insert, thread mills, etc)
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

        // Specify the units for Rx, CuttingDiameter and MaxCuttingDiameter
        [DataMember]
        public Units Units { get; set; }

        // Used if the user sets the coolant to Dry and have Tool Assembly and GeneralID
        [DataMember]
        public Coolant DryMachiningCoolant { get; set; }

        /// <summary>
        /// Shared with the calculation inputs so a single object can carry both the request and the
        /// values computed for it.
        /// </summary>
        [DataMember]
        public CalculationResults CalculationResults { get; set; }

        [DataMember]
        public MillOperationType OperationType { get; set; }

        [DataMember]
        public bool IsBallNoseType { get; set; }

        [DataMember]
        public CuttingCondition CuttingCondition { get; set; }
        /// <summary>
        /// Application and ApplicationType have the same enum type but are stored separately; each
        /// is read through a different implemented interface, so setting one does not fill the
        /// other.
        /// </summary>
        [DataMember]
        public FeedSpeedApplicationType Application { get; set; }

        // Specify coolant
        [DataMember]
        public Coolant Coolant { get; set; }

        [DataMember]
        public decimal? CornerRadius { get; set; }

        // Specify Tilt Angle for Turning
        [DataMember]
        public decimal? TiltAngle { get; set; }

        // Specify Insert Shape for Turning
        [DataMember]
        public string InsertShape { get; set; }

        [DataMember]
        public FeedSpeedApplicationType ApplicationType { get; set; }

        /// <summary>
        /// From here down the Nullable-suffixed values are the stored state behind the non-nullable
        /// interface properties further on; null means the caller did not supply the value.
        /// </summary>
        [DataMember]
        public decimal? RxNullable { get; set; }

        [DataMember]
        public decimal? FeatureDiameterNullable { get; set; }

        [DataMember]
        public decimal? FeatureDepthOfHoleNullable { get; set; }

        [DataMember]
        public short? NumOfFlutesNullable { get; set; }

        [DataMember]
        public short? NumberOfCuttingEdgesNullable { get; set; }

        [DataMember]
        public decimal? CuttingDiameterNullable { get; set; }

        /// <summary>
        /// MaxCuttingDiameter has no non-nullable wrapper here, so interfaces see only this
        /// nullable value.
        /// </summary>
        [DataMember]
        public decimal? MaxCuttingDiameter { get; set; }

        [DataMember]
        public decimal? WorkingDiameterNullable { get; set; }

        [DataMember]
        public decimal? AxialDepthOfCutNullable { get; set; }

        [DataMember]
        public decimal? RadialDepthOfCutNullable { get; set; }

        [DataMember]
        public decimal? PowerKcNullable { get; set; }

        [DataMember]
        public decimal? StartRadialCutDepthNullable { get; set; }

        /// <summary>
        /// Together with RadialCutDepthIsPercentNullable, these flags say whether the matching
        /// depth-of-cut value is a percentage rather than a length.
        /// </summary>
        [DataMember]
        public bool? AxialCutDepthIsPercentNullable { get; set; }

        [DataMember]
        public bool? RadialCutDepthIsPercentNullable { get; set; }

        [DataMember]
        public decimal? CuttingEdgeAngleNullable { get; set; }

        [DataMember]
        public decimal? CuttingSpeedNullable { get; set; }

        [DataMember]
        public decimal? FeedNullable { get; set; }

        #endregion

        #region Specific Calculation Info

        /// <summary>
        /// Members in this region have no wrapper and are exposed to the interfaces exactly as
        /// declared, nulls included.
        /// </summary>
        [DataMember]
        public short? MaterialSubGroupId { get; set; }

        [DataMember]
        public short? CutTypeId { get; set; }

        [DataMember]
        public short? HardnessId { get; set; }

        [DataMember]
        public short? NumberOfFlutes { get; set; }

        [DataMember]
        public short? ApplicationId { get; set; }

        [DataMember]
        public decimal? WorkpieceDiameter { get; set; }

        [DataMember]
        public short? ThreadTypeId { get; set; }

        [DataMember]
        public decimal? ThreadPitch { get; set; }

        [DataMember]
        public decimal? ThreadDiameter { get; set; }

        [DataMember]
        public FeedSpeedClass FeedSpeedClass { get; set; }

        /// <summary>
        /// Backing value for CutterObjectId; when null the interface sees 0.
        /// </summary>
        [DataMember]
        public long? CutterObjectIdNullable { get; set; }

        [DataMember]
        public long? InsertObjectId { get; set; }

        [DataMember]
        public Brand FeedSpeedBrand { get; set; }

        /// <summary>
        /// Backing value for FeedSpeedToolItemId, with the same null-to-0 rule as
        /// CutterObjectIdNullable.
        /// </summary>
        [DataMember]
        public long? FeedSpeedToolItemIdNullable { get; set; }

        [DataMember]
        public int? FeatureId { get; set; }

        [DataMember]
        public string FeatureParameters { get; set; }

        [DataMember]
        public string FeatureValues { get; set; }

        /// <summary>
        /// Serialized as the concrete contract type; ReferencedMaterial below exposes the same
        /// instance as IMaterialDescription.
        /// </summary>
        [DataMember]
        public DataContracts.MaterialDescription ReferencedMaterialContract { get; set; }

        #endregion

        #region Interface Implementations (no need to use these in code)

        /// <summary>
        /// Read-only and not a DataMember, so it adds nothing to the payload and returns whatever
        /// ReferencedMaterialContract holds, null included.
        /// </summary>
        public IMaterialDescription ReferencedMaterial => ReferencedMaterialContract;

        /// <summary>
        /// GetValueOrDefault maps an absent id to 0. Once an id is written through this setter, the
        /// nullable is never null again.
        /// </summary>
        public long CutterObjectId { get { return CutterObjectIdNullable.GetValueOrDefault(); } set { CutterObjectIdNullable = value; } }
        public long FeedSpeedToolItemId { get { return FeedSpeedToolItemIdNullable.GetValueOrDefault(); } set { FeedSpeedToolItemIdNullable = value; } }

        /// <summary>
        /// Example: with RxNullable null, Rx reads 0; assigning Rx = 2.5 stores 2.5 in RxNullable,
        /// and both views then return 2.5. Each wrapper below follows this pattern, so interface
        /// code cannot tell an unsupplied value from an explicit zero or false.
        /// </summary>
        public decimal Rx { get { return RxNullable.GetValueOrDefault(); } set { RxNullable = value; } }
        public decimal FeatureDiameter { get { return FeatureDiameterNullable.GetValueOrDefault(); } set { FeatureDiameterNullable = value; } }
        public decimal FeatureDepthOfHole { get { return FeatureDepthOfHoleNullable.GetValueOrDefault(); } set { FeatureDepthOfHoleNullable = value; } }
        public short NumOfFlutes { get { return NumOfFlutesNullable.GetValueOrDefault(); } set { NumOfFlutesNullable = value; } }
        public short NumberOfCuttingEdges { get { return NumberOfCuttingEdgesNullable.GetValueOrDefault(); } set { NumberOfCuttingEdgesNullable = value; } }
        public decimal CuttingDiameter { get { return CuttingDiameterNullable.GetValueOrDefault(); } set { CuttingDiameterNullable = value; } }
        public decimal WorkingDiameter { get { return WorkingDiameterNullable.GetValueOrDefault(); } set { WorkingDiameterNullable = value; } }
        public decimal AxialDepthOfCut { get { return AxialDepthOfCutNullable.GetValueOrDefault(); } set { AxialDepthOfCutNullable = value; } }
        public decimal RadialDepthOfCut { get { return RadialDepthOfCutNullable.GetValueOrDefault(); } set { RadialDepthOfCutNullable = value; } }

        public decimal PowerKc { get { return PowerKcNullable.GetValueOrDefault(); } set { PowerKcNullable = value; } }
        public decimal StartRadialCutDepth { get { return StartRadialCutDepthNullable.GetValueOrDefault(); } set { StartRadialCutDepthNullable = value; } }
        public bool AxialCutDepthIsPercent { get { return AxialCutDepthIsPercentNullable.GetValueOrDefault(); } set { AxialCutDepthIsPercentNullable = value; } }
        /// <summary>
        /// Unlike the neighbouring wrappers, this one is also a DataMember. It is written to the
        /// payload next to RadialCutDepthIsPercentNullable, and its setter writes into that same
        /// backing property when the payload is read back.
        /// </summary>
        [DataMember]
        public bool RadialCutDepthIsPercent { get { return RadialCutDepthIsPercentNullable.GetValueOrDefault(); } set { RadialCutDepthIsPercentNullable = value; } }
        public decimal CuttingEdgeAngle { get { return CuttingEdgeAngleNullable.GetValueOrDefault(); } set { CuttingEdgeAngleNullable = value; } }

        public decimal CuttingSpeed { get { return CuttingSpeedNullable.GetValueOrDefault(); } set { CuttingSpeedNullable = value; } }
        public decimal Feed { get { return FeedNullable.GetValueOrDefault(); } set { FeedNullable = value; } }
        #endregion
    }
}
