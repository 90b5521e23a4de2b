/*
 * Filters spreadsheet cells that hold dates. Each cell value is turned into a DateTime, and the
 * filter's text Value is parsed again on every check. The two are then compared under the chosen
 * operator. IsNull and IsNotNull are answered earlier in FilterDescriptor<T>.IsFilterPassed, and
 * only the other operators reach this class.
 */
using System;

namespace MiviNor.MobilePresenters.Components.Spreadsheet.Filter.Descriptors
{
    public class DateTimeFilterDescriptor : FilterDescriptor<DateTime>
    {
        protected override DateTime ConvertItem(object item)
        {
            if (item is SpreadSheetFilterTypedValue<DateTime>)
            {
                return ((SpreadSheetFilterTypedValue<DateTime>)item).Value;
            }

            // Any other value, a DateTime included, goes through its string form. A null item
            // throws here, and text that DateTime.Parse cannot read raises FormatException.
            return DateTime.Parse(item.ToString());
        }

        protected override bool GetTypedValue(out DateTime value)
        {
            return DateTime.TryParse(Value, out value);
        }

        protected override bool IsFilterPassedInternal(DateTime item)
        {
            // A Value that does not parse as a date switches the test off, so every item passes.
            if (!GetTypedValue(out DateTime value))
            {
                return true;
            }

            switch (Operator)
            {
                case FilterOperator.IsEqualTo:
                    return item == value;
                case FilterOperator.IsNotEqualTo:
                    return item != value;
                case FilterOperator.IsLessThan:
                    return item < value;
                case FilterOperator.IsLessThanOrEqualTo:
                    return item <= value;
                case FilterOperator.IsGreaterThan:
                    return item > value;
                case FilterOperator.IsGreaterThanOrEqualTo:
                    return item >= value;
                default:
                    // Any other operator, such as StartsWith or Contains, reaches this throw.
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
