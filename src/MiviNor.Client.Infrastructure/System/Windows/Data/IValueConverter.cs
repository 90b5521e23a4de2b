/*
 * Value converter contract in the WPF shape. Convert and ConvertBack each take the value, the
 * target type, an optional parameter and a culture.
 */
using System.Globalization;

namespace System.Windows.Data
{
    public interface IValueConverter
    {
        object Convert(object value, Type targetType, object parameter, CultureInfo culture);
        object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
    }
}
