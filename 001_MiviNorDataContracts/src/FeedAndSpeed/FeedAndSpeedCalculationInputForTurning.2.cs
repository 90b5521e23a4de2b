using MiviNor.DataContractsInterface.FeedAndSpeed;
using MiviNor.Enumerations.Constants;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts.FeedAndSpeed

{
  [DataContract(Namespace = "MiviNor.DataContracts.FeedAndSpeed")]
  public class FeedAndSpeedCalculationInputForTurning : FeedAndSpeedCalculationInputForTurningBase, IFeedAndSpeedCalculationInputForTurning
  {
    #region Public Properties

    [DataMember]
    public decimal AxialDepthOfCut { get; set; }

    #endregion

    #region Public Methods
    /// <summary>
    /// Converts AxialDepthOfCut after whatever the turning base converts, e.g. 0.2 in becomes 5.08
    /// mm.
    /// </summary>
    public override void UpdateToInputUnits(Units unitsToConvertTo)
    {
      // The guard is repeated because the base early return does not end this override.
      if (unitsToConvertTo == Units)
        return;

      base.UpdateToInputUnits(unitsToConvertTo);

      if (Units == Units.imperial)
        AxialDepthOfCut *= InToMm;

      else if (Units == Units.metric)
        AxialDepthOfCut *= MmToIn;
    }
    #endregion
  }
}
