namespace MiviNor.WPFControls.Converters
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Data;

    /// <summary>
    /// Shows a list of strings as one comma-separated text; a value that is not a string list is
    /// shown by its own text, and null stays null.
    /// </summary>
    public sealed class StringEnumeratorToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var strings = value as IEnumerable<string>;
            if (strings != null && !(value is string))
            {
                return string.Join(", ", strings);
            }
            return value?.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
