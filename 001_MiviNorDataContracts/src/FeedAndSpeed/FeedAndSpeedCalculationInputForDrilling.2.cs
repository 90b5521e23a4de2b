using MiviNor.DataContractsInterface.FeedAndSpeed;
using MiviNor.Enumerations.Constants;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts.FeedAndSpeed

{
  [DataContract(Namespace = "MiviNor.DataContracts.FeedAndSpeed")]
  public class FeedAndSpeedCalculationInputForDrilling : FeedAndSpeedCalculationInput, IFeedAndSpeedCalculationInputForDrilling
  {
    #region Public Properties

    [DataMember]
    public decimal CuttingDiameter { get; set; }

    [DataMember]
    public short NumOfFlutes { get; set; }

    #endregion

    #region Public Methods
    /// <summary>
    /// Adds CuttingDiameter to the base conversion, e.g. a 0.25 in drill becomes 6.35 mm.
    /// </summary>
    public override void UpdateToInputUnits(Units unitsToConvertTo)
    {
      // The guard is repeated because the early return in the base method does not stop this
      // override.
      if (unitsToConvertTo == Units)
        return;

      // The base method leaves Units unchanged, so the checks below still see the original system.
      base.UpdateToInputUnits(unitsToConvertTo);

      if (Units == Units.imperial)
        CuttingDiameter *= InToMm;

      else if (Units == Units.metric)
        CuttingDiameter *= MmToIn;
    }
    #endregion
  }
}
