using MiviNor.DataContractsInterface.FeedAndSpeed;
using System.Runtime.Serialization;
using Constants = MiviNor.Enumerations.Constants;

namespace MiviNor.DataContracts.FeedAndSpeed
{
    /// <summary>
    /// Milling input. FeedAndSpeedCalculationInputForSolidEndMilling derives from it and inherits
    /// this conversion.
    /// </summary>
    [DataContract(Namespace = Namespaces.FeedAndSpeedDataContractsNamespace)]
    public partial class FeedAndSpeedCalculationInputForMilling : FeedAndSpeedCalculationInput,
            IFeedAndSpeedCalculationInputForMilling
    {
        #region Data members
        /// <summary>
        /// The edge count has no unit and is left out of the unit conversion.
        /// </summary>
        [DataMember]
        public short NumberOfCuttingEdges { get; set; }

        /// <summary>
        /// If OperationType is FaceMillOrShoulder, CuttingDiameter is the tool diameter, 
        /// otherwise, CuttingDiameter represents 2 * radial distance from tool axis to travel in tool motion + 
        /// X Tool Contour, if applicable. 
        /// Forms DCON value per math appendix in milling feed smart formulas D. 
        /// </summary>
        [DataMember]
        public decimal CuttingDiameter { get; set; }

        /// <summary>
        /// Per the member comments, OperationType decides what CuttingDiameter, AxialDepthOfCut and
        /// RadialDepthOfCut mean. The conversion below scales all three as lengths whatever the
        /// operation type.
        /// </summary>
        [DataMember]
        public Constants.MillOperationType OperationType { get; set; }

        /// <summary>
        /// In English units.
        /// Used in Unified Desktop to get Geometric Factor Kap, based on shoulder versus ramp milling for side milling.
        /// (In Unified Desktop used the same as CuttingDiameter in face and side milling.)
        /// Null implies use CuttingDiameter for this, and is the default for older API clients.
        /// </summary>
        [DataMember]
        public decimal? MaxCuttingDiameter { get; set; }

        /// <summary>
        /// In English units.
        /// Used in Unified Desktop to calculate fzmin in side milling
        /// </summary>
        [DataMember]
        public decimal WorkingDiameter { get; set; }

        /// <summary>
        /// Only consumed in Unified Desktop algorithms that calculate feeds for side milling
        /// </summary>
        [DataMember]
        public bool IsBallNoseType { get; set; }

        /// <summary>
        /// If OperationType is FaceMillOrShoulder, AxialDepthOfCut is the calculated depth of a typical cross section based on 
        /// periphery times geometries angle (LeadAngle) or planar profile (InsertParams.Shape). 
        /// Forms DAPMX value per math appendix in milling smart formulas D.
        /// </summary>
        [DataMember]
        public decimal AxialDepthOfCut { get; set; }

        /// <summary>
        /// If OperationType is SideMill, RadialDepthOfCut is the calculated depth of a typical cross section based on geometries
        /// angle (LeadAngle) or planar profile (InsertParams.Shape). 
        /// Forms ADMX value per math appendix in milling smart formulas D.
        /// </summary>
        [DataMember]
        public decimal RadialDepthOfCut { get; set; }

        /// <summary>
        /// PowerKc is passed through the unit conversion unchanged.
        /// </summary>
        [DataMember]
        public decimal PowerKc { get; set; }

        /// <summary>
        /// If OperationType is SideMill: If (RadialCutDepthIsPercent is false), start radial cut in-depth.
        /// If (RadialCutDepthIsPercent is true), start radial cut in-depth percentage of diameter.
        /// </summary>
        [DataMember]
        public decimal StartRadialCutDepth { get; set; }

        /// <summary>
        /// If ship slotting, indicates whether AxialDepthOfCut is a percentage. Note, older clients cannot send AxialDepthOfCut as percentage.
        /// </summary>
        [DataMember]
        public bool AxialCutDepthIsPercent { get; set; }

        /// <summary>
        /// If side milling, indicates whether RadialCutDepthIsPercent is a percentage. Note, older clients cannot send RadialDepthOfCut as percentage.
        /// </summary>
        [DataMember]
        public bool RadialCutDepthIsPercent { get; set; }

        /// <summary>
        /// Reduced cutter tilt angle, always measured in radians.
        /// Only valid for PMDSystems (where tool is inclined relative to workpiece ). 
        /// </summary>
        [DataMember]
        public decimal CuttingEdgeAngle { get; set; }

        /// <summary>
        /// Corner radius in calculation units. 
        /// Only valid for PMDSystems (where tool is inclined relative to workpiece). 
        /// Null for non-PMDSystems.
        /// </summary>
        [DataMember]
        public decimal? CornerRadius { get; set; }

        /// <summary>
        /// Full tilt angle, always measured in radians.
        /// Only valid for PMDSystems (where tool is inclined relative to workpiece). 
        /// Null for non-PMDSystems.
        /// </summary>
        [DataMember]
        public decimal? TiltAngle { get; set; }

        [DataMember]
        public string InsertShape { get; set; }
        #endregion

        /// <summary>
        /// Only CuttingDiameter and the two depths of cut are converted. MaxCuttingDiameter and
        /// WorkingDiameter, documented as English units, are left as they are. The angles are in
        /// radians and have no unit. Example: an axial depth of 0.25 in becomes 6.35 mm.
        /// </summary>
        public override void UpdateToInputUnits(Constants.Units unitsToConvertTo)
        {
            if (unitsToConvertTo == Units)
            {
                return;
            }

            // The base converts speed and feed and does not change Units, so the branches below
            // still compare against the source units.
            base.UpdateToInputUnits(unitsToConvertTo);

            if (Units == Constants.Units.English) // convert to metric
            {
                AxialDepthOfCut *= InToMm;
                RadialDepthOfCut *= InToMm;
                CuttingDiameter *= InToMm;
            }
            else if (Units == Constants.Units.Metric) // convert to english
            {
                AxialDepthOfCut *= MmToIn;
                RadialDepthOfCut *= MmToIn;
                CuttingDiameter *= MmToIn;
            }
        }
    }
}
