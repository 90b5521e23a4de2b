/*
 * A one-way converter that shows a nullable decimal hardness, with null becoming 0.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace MiviNor.Client.Infrastructure.Converters
{
    public class HardnessConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A boxed value that is not a decimal fails the cast and throws.
            return ((decimal?)value).GetValueOrDefault();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Converting back is not supported.
            throw new NotSupportedException();
        }
    }
}
