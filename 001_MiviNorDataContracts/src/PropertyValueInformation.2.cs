using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Pub;

namespace MiviNor.DataContracts
{
  /// <summary>
  /// Adds the tool item count and distinct tool item count to the base value information.
  /// </summary>
  [DataContract(Namespace = Finals.Namespace)]
  public class PropertyValueInformation: PropertyValueInformationBase, IPropertyValueInformation
  {
    #region Properties
    [DataMember]
    public int ToolItemCount { get; set; }

    [DataMember]
    public int DistinctToolItemCount { get; set; }
    #endregion Properties
    
    #region Constructors
    /// <summary>
    /// Required for deserialization.
    /// </summary>
    public PropertyValueInformation() { /*default for deserialization*/ }

    public PropertyValueInformation(IPropertyValueInformation propertyValueInfo)
      : base(propertyValueInfo)
    {
      ToolItemCount = propertyValueInfo.ToolItemCount;
      DistinctToolItemCount = propertyValueInfo.DistinctToolItemCount;
    }

    /// <summary>
    /// Counts default to 0 when the base information is given without them.
    /// </summary>
    public PropertyValueInformation(IPropertyValueInformationBase propertyValueInfoBase
      , int toolItemCount = 0, int distinctToolItemCount = 0)
      : base(propertyValueInfoBase)
    {
      ToolItemCount = toolItemCount;
      DistinctToolItemCount = distinctToolItemCount;
    }
    #endregion Constructors
  }
}
