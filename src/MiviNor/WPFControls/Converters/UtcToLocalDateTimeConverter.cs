namespace MiviNor.WPFControls.Converters
{
    using System;
    using System.Windows.Data;

    /// <summary>
    /// Shows a UTC time in the local time zone; ConvertBack turns a local time back into UTC.
    /// Values that are not times pass through unchanged.
    /// </summary>
    public sealed class UtcToLocalDateTimeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value is DateTime utc ? DateTime.SpecifyKind(utc, DateTimeKind.Utc).ToLocalTime() : value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value is DateTime local ? DateTime.SpecifyKind(local, DateTimeKind.Local).ToUniversalTime() : value;
        }
    }
}
