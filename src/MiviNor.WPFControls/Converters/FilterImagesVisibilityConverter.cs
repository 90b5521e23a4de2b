/*
 * Decides from the first value of a multi-binding whether a filter's image area is shown. A
 * view-model filter is visible when it has images or shows its text inside a coloured rectangle, a
 * model filter only when it has images, and any other value stays collapsed. The string parameter
 * "Invert" flips the result.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using MiviNor.Client.Infrastructure.ViewModels.DataViewModels;
using MiviNor.Data;
using MiviNor.Interface;
using MiviNor.Common;

namespace MiviNor.WPFControls.Converters
{
	public class FilterImagesVisibilityConverter : IMultiValueConverter
	{
		#region Methods

		public object Convert( object[] values, Type targetType, object parameter, CultureInfo culture )
		{
			Visibility visibility = Visibility.Collapsed;

			// Only the first bound value is read, and any further values in the multi-binding are
			// ignored.
			FilterSelectableValuesViewModel<IObjectDisplayInfo<string>> filterAsVM = values[ 0 ] as FilterSelectableValuesViewModel<IObjectDisplayInfo<string>>;
			if ( filterAsVM != null )
			{
				FilterSelectableValuesViewModel<IObjectDisplayInfo<string>> objAsVM = filterAsVM;

				if ( objAsVM.HasImages || objAsVM.ShowTextInsideColoredRectangle )
				{
					visibility = Visibility.Visible;
				}
			}
			else
			{
				FilterSelectableValues<IObjectDisplayInfo<string>> filterAsModel = values[ 0 ] as FilterSelectableValues<IObjectDisplayInfo<string>>;
				if ( filterAsModel != null && filterAsModel.HasImages )
				{
					visibility = Visibility.Visible;
				}
			}

			// Inversion runs after both branches, so a value of any other type turns Visible when
			// inverted.
			if ( parameter is string && parameter.ToString() == "Invert" )
			{
				visibility = visibility == Visibility.Visible ? Visibility.Collapsed : Visibility.Visible;
			}

			return visibility;
		}

		public object[] ConvertBack( object value, Type[] targetTypes, object parameter, CultureInfo culture )
		{
			throw new NotImplementedException();
		}

		#endregion
	}
}
