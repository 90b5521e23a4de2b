using MiviNor.DataContractsInterface.FeedAndSpeed;
using MiviNor.Enumerations.Pub;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts.FeedAndSpeed
{
  /// <summary>
  /// Adds only the coolant choice, and unit conversion is inherited from drilling.
  /// </summary>
  [DataContract(Namespace = "MiviNor.DataContracts.FeedAndSpeed")]
  public class FeedAndSpeedCalculationInputForSolidDrill : FeedAndSpeedCalculationInputForDrilling, IFeedAndSpeedCalculationInputForSolidDrill
  {
    #region Public Properties

    /// <summary>
    /// Kept separate from DryMachiningCoolant on the base class.
    /// </summary>
    [DataMember]
    public Coolant Coolant { get; set; }

    #endregion
  }
}
