/*
 * Multi-binding converter that turns a breadcrumb item into display text and shortens long labels.
 * The first item of the breadcrumb stays whole unless its natural text width is greater than the
 * breadcrumb's current width. Every other item goes straight through the length-based trim.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace MiviNor.WPFControls.Converters
{
    public class AdvancedTextTrimConverter: IMultiValueConverter
    {
        /// <summary>
        /// Expects exactly two values, the owning Breadcrumb and the item; a null array or any
        /// other count gives an empty string.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values == null)
            {
                return string.Empty;
            }
            else if (values.Length == 2)
            {
                Breadcrumb parentBreadcrumb = (Breadcrumb)values[0];
                object item = values[1];
                string text = item.ToString();
                var currentItemIndex = parentBreadcrumb.Items.IndexOf(item);
                if (!string.IsNullOrEmpty(text) && currentItemIndex == 0)
                {
                    TextBlock originalTextBlock = new TextBlock()
                    {
                        Text = text
                    };
                    // Measuring against unbounded space gives the text's natural single-line width
                    // to compare with ActualWidth.
                    originalTextBlock.Measure(new Size(double.MaxValue, double.MaxValue));
                    if (originalTextBlock.DesiredSize.Width > parentBreadcrumb.ActualWidth)
                    {
                        return GetTrimmedText(text);
                    }
                    return text;
                }
                else
                {
                    return GetTrimmedText(text);
                }
            }
            else
            {
                return string.Empty;
            }
        }

        private string GetTrimmedText(string original)
        {
            if (string.IsNullOrEmpty(original))
            {
                return string.Empty;
            }
            // Strings under 30 characters stay whole; a 35-character label becomes its first 10
            // characters followed by " .....".
            if (original.Length < 30)
            {
                return original;
            }
            return string.Format("{0} .....", original.Substring(0, 10));
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new System.NotImplementedException();
        }
        
    }
}
