using MiviNor.Enumerations.Pub;
using System.Runtime.Serialization;
using System.Collections.Generic;
using MiviNor.DataContractsInterface;

namespace MiviNor.DataContracts
{
  /// <summary>
  /// Holds either a numeric or a string value plus description and per-size image entries.
  /// </summary>
  [DataContract(Namespace = Finals.Namespace)]
  public class PropertyValueInformationBase : IPropertyValueInformationBase
  {
    #region Properties
    [DataMember]
    public decimal? NumericValue { get; set; }

    [DataMember]
    public string StringValue { get; set; }

    [DataMember]
    public string Description { get; set; }

    /// <summary>
    /// The dictionary is shared by reference with whoever passed it in, not copied.
    /// </summary>
    [DataMember]
    public Dictionary<ImageSize, int> Images { get; set; }
    #endregion Properties

    #region Constructors
    public PropertyValueInformationBase() { /*default for deserialization*/ }

    public PropertyValueInformationBase(decimal? numericValue
      , string stringValue
      , string description
      , Dictionary<ImageSize, int> images)
    {
      Images = images;
      Description = description;
      StringValue = stringValue;
      NumericValue = numericValue;
    }

    /// <summary>
    /// Copy constructor; throws NullReferenceException if the source is null.
    /// </summary>
    public PropertyValueInformationBase(IPropertyValueInformationBase propValInfoBase)
      : this(propValInfoBase.NumericValue
        , propValInfoBase.StringValue
        , propValInfoBase.Description
        , propValInfoBase.Images)
    { }
    #endregion Constructors
  }
}
