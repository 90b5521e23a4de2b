/*
 * Convert takes the TextBlock itself rather than its text, measures it with IsTextTrimmed, and
 * returns Visible only when the text overflows. Any other value gives Collapsed.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace MiviNor.WPFControls.Converters
{
	public class TrimmedTextToVisibilityConverter : IValueConverter
	{
		#region Methods

		public object Convert( object value, Type targetType, object parameter, CultureInfo culture )
		{
			if ( value is TextBlock && IsTextTrimmed( ( TextBlock ) value ) )
			{
				return Visibility.Visible;	
			}
			return Visibility.Collapsed;
		}

		public bool IsTextTrimmed( TextBlock textBlock )
		{
			Typeface typeface   = new Typeface( textBlock.FontFamily, textBlock.FontStyle, textBlock.FontWeight, textBlock.FontStretch );
			// The measurement uses the current culture, not the culture passed to Convert.
			FormattedText text  = new FormattedText( textBlock.Text, CultureInfo.CurrentCulture, textBlock.FlowDirection, typeface, textBlock.FontSize, textBlock.Foreground );
			// The width is measured on a single unwrapped line, so text 120 wide in a block 100
			// wide counts as trimmed.
			return text.Width > textBlock.ActualWidth;
		}

		public object ConvertBack( object value, Type targetType, object parameter, CultureInfo culture )
		{
			throw new NotImplementedException();
		}

		#endregion
	}
}
