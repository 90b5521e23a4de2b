/*
 * Formats any value as text. Null stays null, a missing parameter gives value.ToString(), and
 * otherwise the parameter is a composite format string: "{0} items" with 5 gives "5 items".
 */
using MvvmCross.Converters;
using System;
using System.Globalization;

namespace MiviNor.UI.Infrastructure.Bindings.Converters
{
    internal class MvxFormattingConverter<TFrom> : MvxValueConverter<TFrom, string>
    {
        protected override string Convert(TFrom value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }
            if (parameter == null)
            {
                return value.ToString();
            }
            return String.Format(parameter.ToString(), value);
        }
    }
}
