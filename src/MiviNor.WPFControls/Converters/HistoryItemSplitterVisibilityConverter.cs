/*
 * Shows a splitter after a history page unless it is the last page in the bound list, with
 * values[0] as the page and values[1] as the pages. A null or short array, any null entry or a
 * wrong type gives Hidden, which keeps its layout space, unlike Collapsed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using MiviNor.Interface;

namespace MiviNor.WPFControls.Converters
{
	public class HistoryItemSplitterVisibilityConverter : IMultiValueConverter
	{
		#region Methods

		public object Convert( object[] values, Type targetType, object parameter, CultureInfo culture )
		{
			Visibility visibility = Visibility.Hidden;

			if ( values == null )
			{
				return visibility;
			}

			if ( values.Length < 2 )
			{
				return visibility;
			}

			if ( values.Any( value => ( value == null ) ) )
			{
				return visibility;
			}

			IHistoryPage page = values[ 0 ] as IHistoryPage;
			if ( page == null )
			{
				return visibility;
			}

			IEnumerable<IHistoryPage> pages = values[ 1 ] as IEnumerable<IHistoryPage>;
			if ( pages == null )
			{
				return visibility;
			}

			// The interface comparison is by reference, so with pages A, B, C, pages A and B get
			// Visible while C stays Hidden.
			if ( pages.LastOrDefault() != page )
			{
				visibility = Visibility.Visible;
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
