/*
 * Inverse mapping: false shows the view and true makes it Gone. Converting back yields true only
 * for Gone, so Visible and Invisible both read as false.
 */
using Android.Views;
using System;

using MvvmCross.Converters;

namespace MiviNor.UI.Droid.Infrastructure.Bindings.Converters
{
    public class MvxBoolToVisibilityInverter : MvxValueConverter<bool, ViewStates>
    {
        protected override ViewStates Convert(bool value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return !value ? ViewStates.Visible : ViewStates.Gone;
        }

        protected override bool ConvertBack(ViewStates value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value == ViewStates.Gone;
        }
    }
}
