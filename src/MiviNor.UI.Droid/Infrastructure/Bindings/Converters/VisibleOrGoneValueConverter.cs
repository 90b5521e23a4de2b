/*
 * Shows the view for true and makes it Gone, taking no layout space, for false; forward only.
 */
using Android.Views;
using MvvmCross.Converters;
using System;

namespace MiviNor.UI.Droid.Infrastructure.Bindings.Converters
{
    public class VisibleOrGoneValueConverter : MvxValueConverter<bool, ViewStates>
    {
        protected override ViewStates Convert(bool value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value ? ViewStates.Visible : ViewStates.Gone;
        }
    }
}
