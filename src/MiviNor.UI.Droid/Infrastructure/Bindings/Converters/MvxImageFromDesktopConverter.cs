/*
 * Turns a string value into an integer resource id by passing it to
 * ImageHelper.ConvertToResourceId; only the forward direction is overridden.
 */
using MvvmCross.Converters;
using System;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace MiviNor.UI.Droid.Infrastructure.Bindings.Converters
{
    class MvxImageFromDesktopConverter : MvxValueConverter<string, int>
    {
        protected override int Convert(string value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return ImageHelper.ConvertToResourceId(value);
        }
    }
}
