/*
 * Upper-cases text and removes colons from both ends, so "Name:" becomes "NAME"; null and empty
 * strings pass through unchanged.
 */
using MvvmCross.Converters;
using System;
using System.Globalization;

namespace MiviNor.UI.Infrastructure.Bindings.Converters
{
    internal class MvxUppercaseStripColonConverter : MvxValueConverter<string, string>
    {
        protected override string Convert(string value, Type targetType, object parameter, CultureInfo culture)
        {
            if (String.IsNullOrEmpty(value))
            {
                return value;
            }
            return value.ToUpper().Trim(':');
        }
    }
}
