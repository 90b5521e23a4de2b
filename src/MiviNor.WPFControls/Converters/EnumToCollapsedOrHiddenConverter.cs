using MiviNor.Client.Infrastructure.Converters;
using System;
using System.Windows;
using System.Windows.Data;

namespace MiviNor.WPFControls.Converters
{
    /// <summary>
    /// Shows the control unless the bound enum equals the parameter. The parameter must be an enum
    /// value: a string parameter is null after the cast and never matches.
    /// </summary>
    public class EnumToCollapsedOrHiddenConverter : BaseConverter, IValueConverter
    {
        /// <summary>
        /// When set to 'true' - will hide the control, keeping the space used by the control instead of collapsing it
        /// </summary>
        public bool Hide { get; set; }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is Enum val)
            {
                if (Equals(val, parameter as Enum))
                {
                    // Hidden keeps the control's layout space, while Collapsed removes it.
                    return Hide ? Visibility.Hidden : Visibility.Collapsed;
                }
            }

            return Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
