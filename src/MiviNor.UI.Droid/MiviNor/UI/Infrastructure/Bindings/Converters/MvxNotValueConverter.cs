/*
 * Negates a boolean in both directions, so Convert and ConvertBack perform the same operation. A
 * null or non-boolean value makes the unboxing cast throw.
 */
using MvvmCross.Converters;
using System;
using System.Globalization;

namespace MiviNor.UI.Infrastructure.Bindings.Converters
{
    internal class MvxNotValueConverter : IMvxValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(bool)value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(bool)value;
        }
    }
}
