/*
 * Builds the columns of a RadTreeListView that shows ranked tool advisor results. Setting the
 * attached Columns property on the grid to a ranking view model fires the change callback, which
 * calls CreateResultGrid to clear the grid and rebuild it. Columns appear in the order of the Add
 * calls, with the fixed columns first and then one column per view model property. Which optional
 * columns appear depends on the view model type, its branding flags, whether the user is a guest
 * and whether any result tool is new.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using MiviNor.Client.Infrastructure;
using MiviNor.Client.Infrastructure.View_Interfaces;
using MiviNor.Client.Infrastructure.View_Models.Items;
using MiviNor.Client.Infrastructure.View_Models.Machining;
using MiviNor.Client.Infrastructure.ViewModels.DataViewModels;
using MiviNor.Common;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Common.Core;
using MiviNor.Interface;
using MiviNor.WPFControls.Helpers;
using Telerik.Windows;
using Telerik.Windows.Controls;

// ReSharper disable once CheckNamespace
namespace MiviNor.Client.UI.Helpers
{
	public class ToolAdvisorResultGridHelper
	{
		#region Fields

		private const string PreferredToolInfoKey = "PreferredToolInfo";

		#endregion

		#region Properties

		/// <summary>
		/// WPF calls OnColumnsChangedCallback only when the value changes, so assigning the same
		/// view model again does not rebuild the columns.
		/// </summary>
		public static readonly DependencyProperty ColumnsProperty =
			DependencyProperty.RegisterAttached("Columns", typeof(IRankingViewModel), typeof(ToolAdvisorResultGridHelper),
			                                    new FrameworkPropertyMetadata(OnColumnsChangedCallback));

		#endregion

		#region Methods

		public static IRankingViewModel GetColumns(DependencyObject obj)
		{
			return (IRankingViewModel)obj.GetValue(ColumnsProperty);
		}

		public static void SetColumns(DependencyObject obj, IRankingViewModel value)
		{
			obj.SetValue(ColumnsProperty, value);
		}

		/// <summary>
		/// Acts only on a RadTreeListView with a non-null new value, so setting the property back
		/// to null leaves the existing columns in place.
		/// </summary>
		private static void OnColumnsChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var treeListView = d as RadTreeListView;
			if(treeListView != null && e.NewValue != null)
			{
				var dataViewModel = (IRankingViewModel)e.NewValue;
				CreateResultGrid(treeListView, dataViewModel);
			}
		}
		
		/// <summary>
		/// Header for the data-driven columns, which wraps long display names and caps the height
		/// at 100.
		/// </summary>
		private static TextBlock CreateAdvisorColumnHeaderTextBlock(string text)
		{
			var headerTextBlock = new TextBlock
			{
				Text = text,
				MaxHeight = 100,
				TextWrapping = TextWrapping.Wrap,
				Margin = new Thickness(3, 3, 3, 3)
			};
			return headerTextBlock;
		}

		/// <summary>
		/// Every FindResource key used below must resolve from the grid's resources, or WPF throws
		/// ResourceReferenceKeyNotFoundException.
		/// </summary>
		public static void CreateResultGrid(RadTreeListView treeListView, IRankingViewModel dataViewModel)
		{
			var displayNames = dataViewModel.PropertyNames;
			var visibilityProperties = dataViewModel.VisibilityProperties;

			// Clearing first means each call yields the full column set once and never adds to the
			// columns of an earlier call.
			treeListView.Columns.Clear();

			// Only pre-assembly results get a leading selection checkbox column.
			if(dataViewModel is PreAssembliesDataViewModel)
			{
				// Column for the selection checkbox
				var resultSelectionColumn = new AdvancedRadTreeListViewDataColumn
				{
					Width = new GridViewLength(1, GridViewLengthUnitType.Auto),
					IsResizable = false,
					CellTemplate = (DataTemplate) treeListView.FindResource("resultSelectionDataTemplate")
				};

				treeListView.Columns.Add(resultSelectionColumn);
			}

			var rankNumberColumn = new AdvancedRadTreeListViewDataColumn
			{
				Width = new GridViewLength(1, GridViewLengthUnitType.Auto),
				Header = Resource.Rank,
				IsVisible = true,
				IsResizable = false,
				DataMemberBinding = new Binding("ItemIndex")
			};
			treeListView.Columns.Add(rankNumberColumn);

			// rankedItems is used only to decide on the status column. It stays null for any other
			// view model type, which hides that column, and for pre-assemblies it is the lazily
			// flattened tool items of every pre-assembly.
			var rankItemViewModel = dataViewModel as ToolItemsByRankViewModel;
			var preAssembliesViewModel = dataViewModel as PreAssembliesDataViewModel;
			IEnumerable<ResultItemViewModel> rankedItems = null;
			if(rankItemViewModel != null)
			{
				rankedItems = rankItemViewModel.RankedToolItems;
			}
			else if(preAssembliesViewModel != null)
			{
				rankedItems = preAssembliesViewModel.PreAssemblies.SelectMany(p => p.ResultToolItems);
			}

			// Show availability
			if(dataViewModel.ClientBrandingInfo.CanCheckAvailability)
			{
				// With availability checking on, two columns are added in this order: the
				// preferred-item column built by GridHelper from the brand logo and tooltip, then
				// the global availability column.
				var preferredItemColumn = GridHelper.GetPreferredItemColumn(treeListView, dataViewModel.ClientBrandingInfo.Brand,
				   dataViewModel.ClientBrandingInfo.PreferredItemLogoImageId, dataViewModel.ClientBrandingInfo.PreferredItemToolTip);

				// Add Preferred column
				treeListView.Columns.Add(preferredItemColumn);

				var preferredColumn = new AdvancedRadTreeListViewDataColumn
				{
					Header = Resource.AvailabilityHeader,
					CellTemplate = (DataTemplate) treeListView.FindResource("AdvisorShowGlobalAvailabilityDataTemplate"),
					IsSortable = false,
					DataMemberBinding = new Binding("ShowGlobalAvailability"),
					UniqueName = Resource.AvailabilityHeader
				};

				// Add Availability column
				treeListView.Columns.Add(preferredColumn);
			}

			//Add status column
			if(dataViewModel.ClientBrandingInfo.CanShowNewTools && IsStatusColumnVisible(rankedItems))
			{
				// Shown only when branding allows new tools and at least one result tool is new;
				// the && skips evaluating rankedItems when the flag is off.
				var statusColumn = new AdvancedRadTreeListViewDataColumn
				{
					Header = Resource.Status,
					CellTemplate = (DataTemplate) treeListView.FindResource("ToolItemStatusDataTemplate"),
					IsSortable = false,
					DataMemberBinding = new Binding("StatusFilter"),
					UniqueName = Resource.Status
				};

				treeListView.Columns.Add(statusColumn);
			}

			//Add camera column
			var cameraColumn = new AdvancedRadTreeListViewDataColumn
			{
				Width = new GridViewLength(1, GridViewLengthUnitType.Auto),
				Header = Resource.Image,
				IsResizable = false,
				CellTemplate = (DataTemplate) treeListView.FindResource("resultImageDataTemplate")
			};

			treeListView.Columns.Add(cameraColumn);

			// Add Tool library column if no Guest sign in
			if(!ApplicationObjectsProvider.Instance.Get<ISession>().Info.User.IsGuest)
			{
				//Add Mytools library column
				var myToolsColumn = new AdvancedRadTreeListViewDataColumn
				{
					Width = new GridViewLength(1, GridViewLengthUnitType.Auto),
					Header = Resource.MyToolsLibraryCaption,
					IsResizable = false,
					CellTemplate = (DataTemplate) treeListView.FindResource("resultMyToolsDataTemplate"),
					DataMemberBinding = new Binding("MyToolsFilter"),
					UniqueName = Resource.MyToolsLibraryCaption
				};

				treeListView.Columns.Add(myToolsColumn);
			}

			//Add Details column
			var detailsColumn = new AdvancedRadTreeListViewDataColumn
			{
				Width = new GridViewLength(1, GridViewLengthUnitType.Auto),
				Header = Resource.Details,
				IsResizable = false,
				CellTemplate = (DataTemplate) treeListView.FindResource("resultDetailsDataTemplate")
			};

			treeListView.Columns.Add(detailsColumn);

			// Each display-name key gives one column whose binding path is the key itself. The
			// Details key is skipped because a details column was already added above. A key with
			// no entry in visibilityProperties gives a column added with IsVisible false.
			foreach(var key in displayNames.Keys)
			{
				if(key == "Details") continue;

				var headerTextBlock = CreateAdvisorColumnHeaderTextBlock(displayNames[key]);
				var columnVisibility = false;
				if(visibilityProperties.ContainsKey(key))
				{
					columnVisibility = visibilityProperties[key];
				}

				var column = new AdvancedRadTreeListViewDataColumn
				{
					Width = new GridViewLength(1, GridViewLengthUnitType.Auto),
					Header = headerTextBlock,
					IsResizable = true,
					IsVisible = columnVisibility,
					DataMemberBinding = new Binding(key)
				};

				treeListView.Columns.Add(column);

				// The customer part number column goes right after the order number column and
				// uses its own cell template instead of a binding.
				if(key == "OrderNumber")
				{
					var headerTextBlock2 = CreateAdvisorColumnHeaderTextBlock(Resource.CustomerPartNumber);
					var customerPartNumberColumn = new AdvancedRadTreeListViewDataColumn
					{
						Width = new GridViewLength(1, GridViewLengthUnitType.Auto),
						Header = headerTextBlock2,
						CellTemplate = (DataTemplate) treeListView.FindResource("CustomerPartNumberDataTemplate")
					};

					treeListView.Columns.Add(customerPartNumberColumn);
				}
			}
		}

		/// <summary>
		/// Null input gives false. Items without a ToolItem are ignored, and a single new tool is
		/// enough to return true.
		/// </summary>
		private static bool IsStatusColumnVisible(IEnumerable<ResultItemViewModel> rankedItems)
		{
			if(rankedItems == null) return false;

			var results = rankedItems.Where(item => item.ToolItem != null);
			return results.Any(item => item.ToolItem.IsNew());
		}

		#endregion
	}
}
