/*
 * Filters numeric cells as decimals. ConvertItem widens int, casts double and float, unwraps typed
 * values and parses text, turning null or empty cells into 0. IsFilterPassedInternal parses the
 * filter text on each call and applies the six comparison operators.
 */
using System;

namespace MiviNor.MobilePresenters.Components.Spreadsheet.Filter.Descriptors
{
    public class NumericFilterDescriptor : FilterDescriptor<decimal>
    {
        protected override decimal ConvertItem(object item)
        {
            if (item == null) // NULL/NA/NONE support is now handled in IsFilterPassed and orthers
            {
                return 0M;
            }

            if (item is int)
            {
                return ((int)item); //conversion to decimal
            }
            if (item is decimal)
            {
                return ((decimal)item);
            }

            if (item is double)
            {
                // Casting a double to decimal throws OverflowException for NaN, infinity or
                // magnitudes beyond decimal range, and the float cast below behaves the same way.
                return ((decimal)((double)item));
            }

            if (item is float)
            {
                return ((decimal)((float)item));
            }

            if (item is SpreadSheetFilterTypedValue<decimal>)
            {
                return ((SpreadSheetFilterTypedValue<decimal>) item).Value;
            }
            // Empty text is treated like null and becomes 0.
            if (item.ToString() == "")
            {
                return 0M;
            }

            // Parses with the current culture, so non-numeric text throws FormatException.
            return decimal.Parse(item.ToString());
        }

        protected override bool GetTypedValue(out decimal value)
        {
            return decimal.TryParse(Value, out value);
        }

        protected override bool IsFilterPassedInternal(decimal item)
        {
            if (!GetTypedValue(out decimal filterValue))
            {
                // Filter text that is not a number switches the test off, so every item passes.
                return true;
            }

            switch (Operator)
            {
                case FilterOperator.IsLessThan:
                    return item < filterValue;
                case FilterOperator.IsLessThanOrEqualTo:
                    return item <= filterValue;
                case FilterOperator.IsEqualTo:
                    // Because ConvertItem turns null into 0, a Value of "0" with IsEqualTo also
                    // passes null cells. IsNull is the operator that matches only nulls.
                    return item == filterValue;
                case FilterOperator.IsNotEqualTo:
                    return item != filterValue;
                case FilterOperator.IsGreaterThanOrEqualTo:
                    return item >= filterValue;
                case FilterOperator.IsGreaterThan:
                    return item > filterValue;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
