/*
 * Formats a byte count for MvvmCross bindings by delegating to one shared ByteSizeConverter with
 * target type string, then calling ToString on its result.
 */
using MiviNor.WPFControls.Converters;
using MvvmCross.Converters;
using System;
using System.Globalization;

namespace MiviNor.UI.Infrastructure.Bindings.Converters
{
	public class MvxByteSizeConverter : MvxValueConverter<double, string>
	{
        private static readonly ByteSizeConverter DesktopConverter = new ByteSizeConverter();

        protected override string Convert(double value, Type targetType, object parameter, CultureInfo culture)
	    {
	        return DesktopConverter.Convert(value, typeof (string), parameter, culture).ToString();
	    }
	}
}
