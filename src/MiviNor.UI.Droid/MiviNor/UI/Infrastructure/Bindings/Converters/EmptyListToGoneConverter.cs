/*
 * Returns true for a non-null empty collection and false otherwise, with a boolean true parameter
 * inverting the result. A null collection is not treated as empty.
 */
using MvvmCross.Converters;
using System;
using System.Collections;
using System.Globalization;

namespace MiviNor.UI.Infrastructure.Bindings.Converters
{
    internal class EmptyListToGoneConverter : MvxValueConverter<ICollection, bool>
    {
        protected override bool Convert(ICollection value, Type targetType, object parameter, CultureInfo culture)
        {
            // Example: null gives false, or true when inverted.
            bool isEmpty = value != null && value.Count == 0;

            if (parameter is bool && (bool)parameter)
            {
                return !isEmpty;
            }
            return isEmpty;
        }
    }
}
