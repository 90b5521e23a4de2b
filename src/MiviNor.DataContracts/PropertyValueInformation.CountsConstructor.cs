/*
 * Adds a constructor that builds a PropertyValueInformation from base property value data plus
 * tool item counts.
 */
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Pub;

namespace MiviNor.DataContracts
{
  public partial class PropertyValueInformation
  {

    /// <summary>
    /// Both counts default to zero, so callers that omit them get an object reporting no tool
    /// items.
    /// </summary>
    public PropertyValueInformation(IPropertyValueInformationBase propertyValueInfoBase
      , int toolItemCount = 0, int distinctToolItemCount = 0)
      : base(propertyValueInfoBase)
    {
      ToolItemCount = toolItemCount;
      DistinctToolItemCount = distinctToolItemCount;
    }
  }
}
