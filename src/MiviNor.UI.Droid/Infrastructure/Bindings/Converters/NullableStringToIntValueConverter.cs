/*
 * Passes values to the view unchanged and, when binding back, turns blank input into null so a
 * nullable target gets no value.
 */
using System;
using System.Globalization;
using MvvmCross.Converters;

namespace MiviNor.UI.Droid.Infrastructure.Bindings.Converters
{
    public class NullableStringToIntValueConverter : MvxValueConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }

        public override object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null value counts as blank too; "  " returns null, while "12" is returned as is.
            if (string.IsNullOrWhiteSpace(value?.ToString()))
            {
                return null;
            }
            return value;
        }
    }
}
