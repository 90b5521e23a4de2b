using MiviNor.DataContractsInterface.FeedAndSpeed;
using MiviNor.Enumerations.Constants;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts.FeedAndSpeed

{
  [DataContract(Namespace = "MiviNor.DataContracts.FeedAndSpeed")]
  public class FeedAndSpeedCalculationInputForMilling : FeedAndSpeedCalculationInput, IFeedAndSpeedCalculationInputForMilling
  {
    #region Public Properties

    [DataMember]
    public short NumberOfCuttingEdges { get; set; }

    [DataMember]
    public decimal CuttingDiameter { get; set; }

    /// <summary>
    /// Not converted here, so it stays in the source units.
    /// </summary>
    [DataMember]
    public decimal? MaxCuttingDiameter { get; set; }

    [DataMember]
    public decimal AxialDepthOfCut { get; set; }

    [DataMember]
    public decimal RadialDepthOfCut { get; set; }

    /// <summary>
    /// Not converted here, so it stays in the source units.
    /// </summary>
    [DataMember]
    public decimal PowerKc { get; set; }

    /// <summary>
    /// Not converted here, so it stays in the source units.
    /// </summary>
    [DataMember]
    public decimal StartRadialCutDepth { get; set; }

    [DataMember]
    public bool AxialCutDepthIsPercent { get; set; }

    [DataMember]
    public bool RadialCutDepthIsPercent { get; set; }

    [DataMember]
    public decimal CuttingEdgeAngle { get; set; }

    #endregion Public Properties

    #region Public Methods

    /// <summary>
    /// Converts depths of cut and CuttingDiameter on top of the base conversion, e.g. 0.1 in
    /// becomes 2.54 mm.
    /// </summary>
    public override void UpdateToInputUnits(Units unitsToConvertTo)
    {
      if (unitsToConvertTo == Units)
        return;

      // Units stays at the source system after the base call, which the branches below rely on.
      base.UpdateToInputUnits(unitsToConvertTo);

      if (Units == Units.imperial)
      {
        AxialDepthOfCut *= InToMm;
        RadialDepthOfCut *= InToMm;
        CuttingDiameter *= InToMm;
      }

      else if (Units == Units.metric)
      {
        AxialDepthOfCut *= MmToIn;
        RadialDepthOfCut *= MmToIn;
        CuttingDiameter *= MmToIn;
      }
    }
    #endregion
  }
}
