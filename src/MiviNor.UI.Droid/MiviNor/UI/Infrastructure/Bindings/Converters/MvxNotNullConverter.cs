/*
 * Converts any value to true when it is not null and to false otherwise; converting back always
 * throws InvalidOperationException.
 */
using MvvmCross.Converters;
using System;
using System.Globalization;

namespace MiviNor.UI.Infrastructure.Bindings.Converters
{
    internal class MvxNotNullConverter : IMvxValueConverter
    {
        #region IMvxValueConverter Members

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new System.InvalidOperationException("MvxNotNullConverter cannot ConvertBack");
        }

        /// <summary>
        /// Convert is implemented explicitly, so it can be called only through the
        /// IMvxValueConverter interface.
        /// </summary>
        object IMvxValueConverter.Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value != null;
        }

        #endregion IMvxValueConverter Members
    }
}
