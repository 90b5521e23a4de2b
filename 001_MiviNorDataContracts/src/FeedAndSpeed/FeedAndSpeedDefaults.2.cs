using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts.FeedAndSpeed
{
  /// <summary>
  /// The KnownType attributes let the serializer accept the concrete value types behind
  /// IObjectPropertyValue in ObjectPropertyValues.
  /// </summary>
  [DataContract(Namespace = "MiviNor.DataContracts.FeedAndSpeed")]
  [KnownType(typeof(ObjectPropertyValue))]
  [KnownType(typeof(ObjectPropertyValueWithPropertyLangSpecInfo))]
  public class FeedAndSpeedDefaults : IFeedAndSpeedDefaults
  {
    #region Public Properties

    [DataMember]
    public MachiningStyle DefaultCuttingSpeedMachiningStyle { get; set; }
    [DataMember]
    public MachiningStyle DefaultFeedPerToothMachiningStyle { get; set; }
    [DataMember]
    public GroovingCutoffApplicationCategory GroovingCutoffApplicationCategory { get; set; }
    [DataMember]
    public decimal WorkpieceDiameter { get; set; }
    [DataMember]
    public bool IsDryMachiningAvailable { get; set; }
    [DataMember]
    public List<IObjectPropertyValue> ObjectPropertyValues { get; set; }
    [DataMember]
    public SolidEndMillOperationType SolidEndMillOperationType { get; set; }
    /// <summary>
    /// Null means no hole depth was supplied, which is different from a depth of 0.
    /// </summary>
    [DataMember]
    public decimal? DepthOfHole { get; set; }

    #endregion
  }
}
