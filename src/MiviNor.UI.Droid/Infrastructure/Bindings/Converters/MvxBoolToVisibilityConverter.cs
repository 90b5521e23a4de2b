/*
 * Shows the view for true and makes it Gone for false. Converting back yields true only for
 * Visible, so Invisible reads as false.
 */
using Android.Views;
using MvvmCross.Converters;
using System;

namespace MiviNor.UI.Droid.Infrastructure.Bindings.Converters
{
    public class MvxBoolToVisibilityConverter : MvxValueConverter<bool, ViewStates>
    {
        protected override ViewStates Convert(bool value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value ? ViewStates.Visible : ViewStates.Gone;
        }

        protected override bool ConvertBack(ViewStates value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value == ViewStates.Visible;
        }
    }
}
