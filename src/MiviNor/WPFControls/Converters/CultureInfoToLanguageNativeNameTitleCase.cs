namespace MiviNor.WPFControls.Converters
{
    using System;
    using System.Globalization;
    using System.Windows.Data;

    /// <summary>
    /// Shows a culture by its name in its own language, each word capitalised (e.g. "Español"
    /// for es), as language pickers list them.
    /// </summary>
    public class CultureInfoToLanguageNativeNameTitleCase : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var info = value as CultureInfo;
            return info == null ? null : info.TextInfo.ToTitleCase(info.NativeName);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
