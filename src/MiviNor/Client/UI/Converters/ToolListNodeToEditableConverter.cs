/*
 * Maps a tree node to a Visibility for binding. The result is Visible only when the value is an
 * AssemblyNodeViewModel that is also a tool, spare part, misc or tool library item view model; any
 * other value, null included, gives Collapsed.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using MiviNor.Client.Infrastructure.Assemblies.ToolLibrary;
using MiviNor.Client.Infrastructure.View_Models.Assemblies;
using MiviNor.Client.Infrastructure.ViewModels;

namespace MiviNor.Client.UI.Converters
{
	public class ToolListNodeToEditableConverter : IValueConverter
	{
		#region IValueConverter Members

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			var item = value as AssemblyNodeViewModel;
			if(item != null)
			{
				if(item is AssemblyToolItemViewModel || item is SparePartViewModel || item is AssemblyMiscItemViewModel ||
				   item is ToolLibraryItemViewModel)
				{
					return Visibility.Visible;
				}
			}

			return Visibility.Collapsed;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// This converter works one way only, and a binding that tries to write back gets
			// NotSupportedException.
			throw new NotSupportedException();
		}

		#endregion
	}
}
