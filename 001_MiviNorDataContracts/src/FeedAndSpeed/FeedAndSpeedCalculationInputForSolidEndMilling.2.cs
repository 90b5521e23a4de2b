using MiviNor.DataContractsInterface.FeedAndSpeed;
using MiviNor.Enumerations.Constants;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts.FeedAndSpeed

{
  /// <summary>
  /// Adds only the operation type, and unit conversion is inherited from milling unchanged.
  /// </summary>
  [DataContract(Namespace = "MiviNor.DataContracts.FeedAndSpeed")]
  public class FeedAndSpeedCalculationInputForSolidEndMilling : FeedAndSpeedCalculationInputForMilling, IFeedAndSpeedCalculationInputForSolidEndMilling
  {
    #region Public Properties

    [DataMember]
    public SolidEndMillOperationType OperationType { get; set; }

    #endregion Public Properties
  }
}
