/*
 * Binds an int to text and back. The int is shown through ToString, and text is parsed back with
 * Int32.Parse.
 */
using MvvmCross.Converters;
using System;
using System.Globalization;

namespace MiviNor.UI.Infrastructure.Bindings.Converters
{
    internal class MvxIntToStringConverter : MvxValueConverter<int, string>
    {
        protected override string Convert(int value, Type targetType, object parameter, CultureInfo culture)
        {
            return value.ToString();
        }

        protected override int ConvertBack(string value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null or empty text yields 0, and catching every exception also maps text such as
            // "abc" or "99999999999" to 0.
            try
            {
                if (String.IsNullOrEmpty(value))
                    return 0;
                return Int32.Parse(value);
            }
            catch (Exception)
            {
                return 0;
            }
        }
    }
}
