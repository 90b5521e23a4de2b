/*
 * Two-way multi-binding converter between a decimal and its text, with the format string supplied
 * as the second bound value.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace MiviNor.WPFControls.Converters
{
    public class DecimalToFormattedString : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            decimal value = 0;
            if (values[0] is decimal)
            {
                value = (decimal)values[0];
            }

            // A non-string second value leaves the format null, which gives the general format;
            // 1234.5 with "N2" in en-US becomes "1,234.50".
            string greaterSmallerFormat = null;
            if (values[1] is string)
            {
                greaterSmallerFormat = (string)values[1];
            }

            return value.ToString(greaterSmallerFormat, culture);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            string text = null;
            if (value is string)
            {
                text = (string)value;
            }

            // AllowDecimalPoint alone rejects signs and group separators, so "-5" writes back
            // zero; the format binding receives null.
            bool result = decimal.TryParse(text, NumberStyles.AllowDecimalPoint, culture, out decimal returnValue);
            return new object[] { result ? returnValue : decimal.Zero, null };
        }
    }
}
