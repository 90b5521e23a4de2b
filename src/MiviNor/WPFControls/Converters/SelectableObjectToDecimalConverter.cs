/*
 * Converts between a nullable decimal and a selectable display object. Convert wraps the value
 * with a display format chosen from the converter parameter's units. ConvertBack marks the
 * incoming object as selected and returns its decimal.
 */
namespace MiviNor.WPFControls.Converters
{
    using System;
    using Data;
    using Enumerations.Constants;
    using Interface;
    using System.Windows.Data;
    using System.Windows;

    public class SelectableObjectToDecimalConverter : IValueConverter
    {
        #region Implementation of IValueConverter

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null value yields an unselected placeholder holding 0, empty text and the format
            // "{0}"; only the non-null branch reads the parameter as Units.
            decimal? val = (decimal?) value;

            if (val.HasValue)
            {
                return new SelectableObject<IObjectDisplayInfo<decimal>>(new ObjectDisplayInfo<decimal>(val.GetValueOrDefault(), null, 0, null, FilterDecimalSelectable.GetDecimalDisplayFormat(val.GetValueOrDefault(), (Units)parameter)), false);
            }

            return new SelectableObject<IObjectDisplayInfo<decimal>>(new ObjectDisplayInfo<decimal>(0, "", 0, null, "{0}"), false);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            ISelectableObject<IObjectDisplayInfo<decimal>> selectableObject = value as ISelectableObject<IObjectDisplayInfo<decimal>>;

            if (selectableObject == null)
            {
                return DependencyProperty.UnsetValue;
            }

            // Sets IsSelected on the incoming object as a side effect before returning its value;
            // any other input type yields UnsetValue.
            selectableObject.IsSelected = true;

            return selectableObject.ObjectData.Value;
        }

        #endregion
    }
}
