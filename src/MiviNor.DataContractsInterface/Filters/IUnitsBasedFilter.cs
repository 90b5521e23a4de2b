/*
 * Adds a decimal low and high value, value information with a flag marking it partial, a checked
 * value and the property type to the base filter data.
 */
using System.Collections.Generic;
using MiviNor.Enumerations.Oav;

namespace MiviNor.DataContractsInterface.Filters
{
    public interface IUnitsBasedFilter : IUnitsBasedFilterBase
    {
        decimal LowValue { get; }
        decimal HighValue { get; }
        IList<IPropertyValueInformation> ValuesInformation { get; }
        bool ValuesInformationIsPartial { get;  }
        string CheckedValue { get; }
        bool SingleValueMatchesAll { get; }
        PropertyType PropertyType { get; }
    }
}
