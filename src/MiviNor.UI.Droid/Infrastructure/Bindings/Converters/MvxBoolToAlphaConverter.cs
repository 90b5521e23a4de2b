/*
 * Maps true to full opacity 1 and false to a dimmed alpha of 0.35, in the forward direction only.
 */
using MvvmCross.Converters;
using System;

namespace MiviNor.UI.Droid.Infrastructure.Bindings.Converters
{
    public class MvxBoolToAlphaConverter : MvxValueConverter<bool, float>
    {
        protected override float Convert(bool value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value ? 1f : 0.35f;
        }
    }
}
