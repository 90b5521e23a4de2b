/*
 * Shows the view for true and makes it Invisible for false, so it stays hidden but keeps its
 * layout space; forward only.
 */
using Android.Views;
using MvvmCross.Converters;
using System;

namespace MiviNor.UI.Droid.Infrastructure.Bindings.Converters
{
    public class VisibleOrInvisibleValueConverter : MvxValueConverter<bool, ViewStates>
    {
        protected override ViewStates Convert(bool value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value ? ViewStates.Visible : ViewStates.Invisible;
        }
    }
}
