/*
 * Maps a column's data type to a filter descriptor. Numeric and NumericInteger columns share the
 * decimal-based descriptor, and each other listed type has its own.
 */
using MiviNor.MobilePresenters.Components.Spreadsheet.Filter.Descriptors;
using System;
using System.Collections.Generic;

namespace MiviNor.MobilePresenters.Components.Spreadsheet.Filter.Descriptors
{
    public static class FilterDescriptorFactory
    {
        private static readonly Dictionary<ColumnDataType, Func<IFilter>> Filters = new Dictionary<ColumnDataType, Func<IFilter>>
        {
            {ColumnDataType.Numeric, () => new NumericFilterDescriptor()},
            {ColumnDataType.NumericInteger, () => new NumericFilterDescriptor()},
            {ColumnDataType.String, () => new StringFilterDescriptor()},
            {ColumnDataType.Date, () => new DateTimeFilterDescriptor()},
            {ColumnDataType.Enum, () => new EnumFilterDescriptor()},
        };

        public static IFilter Create(ColumnDataType dataType)
        {
            // Each call builds a new descriptor, so columns never share filter state. A
            // ColumnDataType missing from the map throws KeyNotFoundException.
            return Filters[dataType]();
        }
    }
}
