/*
 * Returns true when the string has content and false for null or empty text; a boolean true
 * parameter inverts this.
 */
using MvvmCross.Converters;
using System;
using System.Globalization;

namespace MiviNor.UI.Infrastructure.Bindings.Converters
{
    internal class MvxStringToBoolConverter : MvxValueConverter<string, bool>
    {
        protected override bool Convert(string value, Type targetType, object parameter, CultureInfo culture)
        {
            bool isEmpty = !String.IsNullOrEmpty(value);

            if (parameter is bool && (bool)parameter)
            {
                return !isEmpty;
            }
            return isEmpty;
        }
    }
}
