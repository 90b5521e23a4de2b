using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;

namespace MiviNor.DataContracts
{
  /// <summary>
  /// Adds language-specific names and descriptions to a property value, keyed also by the invariant
  /// property key.
  /// </summary>
  [DataContract(Namespace = Finals.Namespace)]
  public class ObjectPropertyValueWithPropertyLangSpecInfo: ObjectPropertyValue, IObjectPropertyValueWithPropertyLangSpecInfo
  {
    #region Constructors
    public ObjectPropertyValueWithPropertyLangSpecInfo() { }
    #endregion Constructors

    #region Properties
    /// <summary>
    /// Language-independent key, alongside the localized texts below.
    /// </summary>
    [DataMember]
    public string InvariantPropertyKey { get; set; }

    [DataMember]
    public string LanguageSpecificPropertyName { get; set; }

    [DataMember]
    public string LanguageSpecificValueDescription { get; set; }
    #endregion properties
  }
}
