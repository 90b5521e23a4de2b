/*
 * Shows an element only when the bound value's string form contains a comma and its first
 * comma-separated part parses as an Int32; every other case, including null or empty, gives
 * Collapsed.
 */
namespace MiviNor.WPFControls.Converters
{
    using System;
    using System.Windows;
    using System.Windows.Data;

    public sealed class ModelDownloadVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null)
            {
                var strValue = value.ToString();
                if (!string.IsNullOrEmpty(strValue))
                {
                    // Example: "3,7" splits into "3" and "7", giving length 2, and "3" parses, so
                    // the result is Visible. "3" alone or "x,7" stays Collapsed.
                    string[] queueIds = strValue.Split(',');
                    if (queueIds.Length > 1)
                    {
                        int totalItems;
                        if (Int32.TryParse(queueIds[0], out totalItems))
                        {
                            return Visibility.Visible;
                        }
                    }
                }
            }

            return Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Maps Visible to true and anything else to false, and negates the result when the
            // parameter is the bool true.
            bool result = value is Visibility && (Visibility)value == Visibility.Visible;
            if (parameter != null && (bool)parameter)
            {
                result = !result;
            }
            return result;
        }
    }
}
