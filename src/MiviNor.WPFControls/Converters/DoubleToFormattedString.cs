/*
 * Does the same two-way text conversion as the decimal converter, but for double values.
 */
using System;
using System.Windows.Data;

namespace MiviNor.WPFControls.Converters
{
    public class DoubleToFormattedString : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            double value = 0;
            if (values[0] is double)
            {
                value = (double)values[0];
            }

            string greaterSmallerFormat = null;
            if (values[1] is string)
            {
                greaterSmallerFormat = (string)values[1];
            }
            // This format call and the parse below use the current thread culture rather than the
            // culture passed in; a null format gives the general format.
            return value.ToString(greaterSmallerFormat);

        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            string text = null;
            if (value is string)
            {
                text = (string)value;
            }

            // Default parsing accepts signs, exponents and group separators; failed or null text
            // writes back 0, and null goes to the format binding.
            bool result = double.TryParse(text, out double returnValue);
            return new object[] { result ? returnValue : 0, null };
        }
    }
}
