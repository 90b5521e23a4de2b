/*
 * When ViewHelper.IsDeviceNarrow is set, the text goes through
 * Shared.Utils.SplitStringIntoShortLines with 2 as its argument; otherwise it passes unchanged.
 */
using MvvmCross.Converters;
using System;
using System.Linq;

namespace MiviNor.UI.Droid.Infrastructure.Bindings.Converters
{
    public class MvxTwoLineIfSmallConverter : MvxValueConverter<string, string>
    {
        protected override string Convert(string value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return ViewHelper.IsDeviceNarrow ? Shared.Utils.SplitStringIntoShortLines(value, 2) : value;
        }

        protected override string ConvertBack(string value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Joins lines with spaces whatever the device width, so "Total", a line break and
            // "price" become "Total price".
            var source = value.Split(new string[] { System.Environment.NewLine }, StringSplitOptions.None);
            return string.Join(" ", source);
        }
    }
}
