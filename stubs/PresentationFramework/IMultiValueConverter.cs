// Stands in for System.Windows.Data.IMultiValueConverter of WPF (PresentationFramework): the contract of converters
// that combine several bound values, which the mobile flavour's converters implement and no served package gives
// to a net10.0 library.
using System.Globalization;

namespace System.Windows.Data
{
    public interface IMultiValueConverter
    {
        object Convert(object[] values, Type targetType, object parameter, CultureInfo culture);

        object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture);
    }
}
