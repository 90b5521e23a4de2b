/*
 * Replaces each CRLF pair with a single space, leaving lone \n or \r characters in place. Null and
 * empty strings are returned unchanged.
 */
using MvvmCross.Converters;
using System;
using System.Globalization;

namespace MiviNor.UI.Infrastructure.Bindings.Converters
{
    internal class MvxStripNewlinesConverter : MvxValueConverter<string, string>
    {
        protected override string Convert(string value, Type targetType, object parameter, CultureInfo culture)
        {
            if (String.IsNullOrEmpty(value))
            {
                return value;
            }
            return value.Replace("\r\n", " ");
        }
    }
}
