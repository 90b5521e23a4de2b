/*
 * Negates a boolean in both directions, so a two-way binding shows and stores the opposite value;
 * true in the model appears as false.
 */
using MvvmCross.Converters;
using System;

namespace MiviNor.UI.Droid.Infrastructure.Bindings.Converters
{
    class MvxBoolInvertor : MvxValueConverter<bool, bool>
    {
        protected override bool Convert(bool value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return !value;
        }

        protected override bool ConvertBack(bool value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return !value;
        }
    }
}
