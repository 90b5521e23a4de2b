namespace MiviNor.WPFControls.Converters
{
    using System;
    using System.Linq;
    using System.Windows.Data;

    /// <summary>
    /// Gives the link text of a model download cell: the parts after the leading count of the comma
    /// list that ModelDownloadVisibilityConverter shows. For example, "2,dxf,stp" gives "dxf, stp";
    /// a value without such a list gives null.
    /// </summary>
    public sealed class ModelExtensionConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var parts = value?.ToString().Split(',');
            if (parts == null || parts.Length < 2 || !int.TryParse(parts[0], out _))
            {
                return null;
            }
            return string.Join(", ", parts.Skip(1));
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
