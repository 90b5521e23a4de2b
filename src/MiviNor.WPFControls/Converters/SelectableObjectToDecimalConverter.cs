/*
 * Converts a nullable decimal into a display object and converts a chosen selectable object back
 * into its decimal.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using MiviNor.Common;
using MiviNor.Data;
using MiviNor.Interface;

namespace MiviNor.WPFControls.Converters
{
	public class SelectableObjectToDecimalConverter : IValueConverter
	{
		#region Methods

		public object Convert( object value, Type targetType, object parameter, CultureInfo culture )
		{
			// A null value becomes 0 and is shown with the plain "{0}" format.
			return new ObjectDisplayInfo<decimal>( ( (decimal?) value ).GetValueOrDefault(), "", 0, null, "{0}" );
		}

		public object ConvertBack( object value, Type targetType, object parameter, CultureInfo culture )
		{
			ISelectableObject<IObjectDisplayInfo<decimal>> retValue = value as ISelectableObject<IObjectDisplayInfo<decimal>>;
			if ( retValue == null )
			{
				// UnsetValue makes the binding leave its source unchanged.
				return DependencyProperty.UnsetValue;
			}
			// The item is marked selected as a side effect before its decimal goes to the source.
			retValue.IsSelected = true;
			return retValue.ObjectData.Value;
		}

		#endregion
	}
}
