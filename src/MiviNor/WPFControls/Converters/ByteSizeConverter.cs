namespace MiviNor.WPFControls.Converters
{
    using System;
    using System.Globalization;
    using System.Windows.Data;

    /// <summary>
    /// Shows a size in bytes with the largest unit that keeps it at 1 or more, in steps of 1024,
    /// e.g. 1536 as "1.5 KB".
    /// </summary>
    public class ByteSizeConverter : IValueConverter
    {
        private static readonly string[] Units = { "B", "KB", "MB", "GB", "TB" };

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var size = System.Convert.ToDouble(value, CultureInfo.InvariantCulture);
            var unit = 0;
            while (Math.Abs(size) >= 1024 && unit < Units.Length - 1)
            {
                size /= 1024;
                unit++;
            }
            return string.Format(culture ?? CultureInfo.CurrentCulture, "{0:0.#} {1}", size, Units[unit]);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
