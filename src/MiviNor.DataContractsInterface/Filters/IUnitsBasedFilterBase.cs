/*
 * Common filter data: unit system and unit text, the filtered property id, name, tooltip, an
 * optional image id and the current value information.
 */
using MiviNor.Enumerations.Constants;
using System.Collections.Generic;

namespace MiviNor.DataContractsInterface.Filters
{
    public interface IUnitsBasedFilterBase
    {
        Units Units {get;}
        string FieldUnits { get; }
        PropId FilterPropertyId { get; }
        string Name { get; }
        string ToolTip { get; }
        int? ImageId { get; }
        IList<IPropertyValueInformationBase> CurrentValueInformation { get; }
    }
}
