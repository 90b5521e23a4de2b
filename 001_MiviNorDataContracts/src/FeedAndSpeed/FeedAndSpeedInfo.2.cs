using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.FeedAndSpeed;
using MiviNor.Enumerations.Constants;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts.FeedAndSpeed
{
  /// <summary>
  /// Pairs calculation results with the cutter, cartridge and insert they belong to. The KnownType
  /// attributes let the interface-typed list deserialize.
  /// </summary>
  [DataContract(Namespace = "MiviNor.DataContracts.FeedAndSpeed")]
  [KnownType(typeof(ObjectPropertyValue))]
  [KnownType(typeof(ObjectPropertyValueWithPropertyLangSpecInfo))]
  public class FeedAndSpeedInfo : IFeedAndSpeedInfo
  {
    #region Public Properties

    [DataMember]
    public long CutterObjectId { get; set; }
    [DataMember]
    public long CartridgeObjectId { get; set; }
    [DataMember]
    public long InsertObjectId { get; set; }
    [DataMember]
    public CalculationResults Results { get; set; }
    [DataMember]
    public List<IObjectPropertyValue> ObjectPropertyValues { get; set; }
    [DataMember]
    public GroovingCutoffApplicationCategory GroovingCutoffApplicationCategory { get; set; }

    #endregion
  }
}
