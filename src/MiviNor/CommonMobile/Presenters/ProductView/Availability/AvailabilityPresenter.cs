/*
 * Turns an availability frame into a mobile model with one tab per source tab. The first tab
 * starts active. Each tab's content is computed on a background task that also stores the result
 * in the tab's Content. Global tabs get status rows for items without a location, plus a
 * spreadsheet. Local tabs get a spreadsheet and a title. A tab whose UpdateViewModel returns a
 * different object instead shows a single notification row. CreateSpreadsheet converts a
 * RadTreeListView filled by a helper into spreadsheet headers and cells. The second CreateModel
 * overload only runs the global-availability command and returns no model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media.Imaging;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Client.Infrastructure.View_Models.Availability;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Common;
using MiviNor.CommonMobile.Helpers;
using MiviNor.CommonMobile.Presenters.ToolAdvisor;
using MiviNor.MobilePresenters.Components.Spreadsheet;
using MiviNor.MobilePresenters.Components.Spreadsheet.Filter;
using MiviNor.MobilePresenters.Components.Spreadsheet.Helpers;
using MiviNor.MobilePresenters.Models;
using MiviNor.MobilePresenters.Models.UiModelsBase;
using MiviNor.WPFControls.Helpers;
using Telerik.Windows.Controls;

namespace MiviNor.CommonMobile.Presenters.ProductView.Availability
{
    public class AvailabilityPresenter
    {
	    private readonly MiviNor._Stubs.WindowPopupService _popupService;


	    public AvailabilityPresenter(IWindowPopupService popupService)
	    {
		    // The service must be this concrete type. Any other IWindowPopupService implementation
		    // throws InvalidCastException here.
		    _popupService = (MiviNor._Stubs.WindowPopupService)popupService;
	    }

	    public Model CreateModel(AvailabilityFrameViewModel viewModel)
	    {
			// A null or empty Tabs list gives null. Null?.Count > 0 is false, so the negation is
			// true.
			if (!(viewModel.Tabs?.Count > 0))
		    {
			    return null;
		    }

		    var tabs = new List<AvailabilityTabViewModel>();

		    foreach (var dalTab in viewModel.Tabs)
		    {
			    var availability = new AvailabilityTabViewModel(dalTab.Header);
				// A tab that is neither global nor local keeps no loading message and later gets
				// an empty AvailabilityViewModel: no rows, no spreadsheet, both visibility flags
				// false.
				var globalAvailabilityViewModel = dalTab as GlobalAvailabilityViewModel;
				if (globalAvailabilityViewModel != null)
			    {
					availability.LoadingMessage = MiviNor.Common.ClientLocalizableResources.Resource.CheckingGlobalAvailability;
				}
			    var localAvailabilityViewModel = dalTab as LocalAvailabilityViewModel;
				if (localAvailabilityViewModel != null)
			    {
					availability.LoadingMessage = MiviNor.Common.ClientLocalizableResources.Resource.CheckingLocalAvailability;
			    }
				// StartNew starts at once on the thread pool, so every tab loads in parallel while
				// CreateModel is still returning. LoadingTask exposes this task.
				availability.CalculatedModel = Task<AvailabilityViewModel>.Factory.StartNew(() =>
							{
								try
								{
									var updateViewModel = dalTab.UpdateViewModel();
									// A different object from UpdateViewModel is shown as a
									// notification: one row with its message and image, an empty
									// spreadsheet, and only the rows visible.
									if (updateViewModel != dalTab)
									{
										var dialogViewModel = Bootstrapper.CreateNotificationScreenViewModel(updateViewModel);
										availability.Content = new AvailabilityViewModel
										{
											Rows = new[]
											{
												new AvailabilityRowViewModel
												{
													Text = dialogViewModel.NotificationViewModel.Message,
													Image = dialogViewModel.NotificationViewModel.Image.Url
												}
											},
											SpreadSheet = new SpreadSheetModel(new List<SpreadSheetRow>()),
											IsSpreadsheetVisible = false,
											AreRowsVisible = true
										};
										return availability.Content;
									}
									var available = new AvailabilityViewModel();
									if (globalAvailabilityViewModel != null)
									{
										// Each item without a location becomes a row with a green
										// or red light, depending on IsAvailable.
										available.Rows = globalAvailabilityViewModel.GlobalNoLocations
											.Select(x => new AvailabilityRowViewModel
												{
													ItemNumber = x.OrderNumber,
													Text = x.DisplayText,
													IsAvailable = x.IsAvailable,
													Image = x.IsAvailable ? "/Icons/FromDesktop/greenlight.png" : "/Icons/FromDesktop/redlight.png",
													IsPreferred = x.IsPreferred,
													PreferredTooltip = x.PreferredStatusToolTip
												})
											.ToList();
										// The helper inside CreateSpreadsheet builds columns and
										// items from this DataContext.
										var lv = new RadTreeListView {DataContext = globalAvailabilityViewModel.ItemToColumnInfoKeyValuePair};
										available.SpreadSheet = CreateSpreadsheet(lv, dalTab);
										// The rows and spreadsheet sections are shown only when
										// the global model reports items without or with a
										// location.
										available.AreRowsVisible = globalAvailabilityViewModel.IsAnyAvailabilityWithNoLocation;
										available.IsSpreadsheetVisible = globalAvailabilityViewModel.IsAnyAvailabilityWithLocation;
										available.Footer = globalAvailabilityViewModel.Disclaimer;
										available.IsAnyItemCannotCheckGlobalAvailability = globalAvailabilityViewModel.IsAnyItemCannotCheckGlobalAvailability;
									}
									if (localAvailabilityViewModel != null)
									{
										// For local tabs the loading message is set again and then
										// cleared once the spreadsheet and title are ready. Global
										// tabs keep their message.
										availability.LoadingMessage = MiviNor.Common.ClientLocalizableResources.Resource.CheckingLocalAvailability;
										var listView = new RadTreeListView();
										available.SpreadSheet = CreateSpreadsheet(listView, dalTab);
										available.IsSpreadsheetVisible = localAvailabilityViewModel.IsAnyAvailabilityWithLocation;
										available.Title = localAvailabilityViewModel.Title;
										availability.LoadingMessage = string.Empty;
										available.AreRowsVisible = true;
									}
									availability.Content = available;
									return available;
								}
								catch(Exception)
								{
									// Any failure makes the task result null and leaves Content as
									// it was, null on first load.
									return null;
								}
							});
				tabs.Add(availability);
		    }

		    // Tabs had at least one entry, so tabs is never empty and First cannot throw.
		    tabs.First().IsActive = true;
		    return new Model(viewModel.Title, tabs);
		}

	    /// <summary>
	    /// Builds spreadsheet headers from the visible columns and one row per item in the list
	    /// view's ItemsSource. Each cell is chosen by the type of the item's value for that column.
	    /// With three visible columns, Headers has four entries and each row four cells, because of
	    /// the trailing empty column.
	    /// </summary>
	    private SpreadSheetModel CreateSpreadsheet(RadTreeListView listView, MiviNor.Client.Infrastructure.ViewModels.AvailabilityViewModel availabilityViewModel)
	    {
	        // This flag is always true, so every spreadsheet gets an extra empty string column in
	        // Headers, Headers2 and each row.
	        bool isOtherStringColumn = true;
		    var model = new SpreadSheetModel(new List<SpreadSheetRow>());
		    AvailabilityResultItemsToRadTreeListViewHelper.InitializeRadTreeListView(listView, availabilityViewModel);
		    var columns = listView.Columns.Where(x => x.IsVisible).ToList();

		    // A column with no header gets an empty string, which keeps Headers aligned with the
		    // columns.
		    model.Headers = columns.Select(x => x.Header?.Content ?? "").ToList();
		    model.UseHeaders2 = false;
		    SpreadSheetModelHelper.FillHeaders2<NotifyObject>(model, listView, null);
			if(isOtherStringColumn)
			{
				model.Headers.Add("");
				// The new header's index is Headers2.Count, taken before the add, so it lands at
				// the next position.
				model.Headers2.Add(new SpreadSheetHeader(model, "", model.Headers2.Count, false, ColumnDataType.String));
			}
		    foreach (var spreadSheetHeaderBase in model.Headers2)
		    {
				// Image columns are centred. Other header types keep their alignment.
				if (spreadSheetHeaderBase is ImageSpreadSheetHeader imageSpreadSheetHeader)
				{
					imageSpreadSheetHeader.HorizontalAlignment = HorizontalAlignment.Center;
				}
		    }

		    var allRows = new List<SpreadSheetRow>();
		    // Each item must be an IDictionary<string, object>. The foreach casts it, and any
		    // other type throws.
		    foreach (IDictionary<string, object> availabilityItem in listView.ItemsSource)
			    
		    {
				var row = new SpreadSheetRow();
				foreach (var gridViewColumn in columns)
				{
					// Each visible column's Tag must be a KeyValuePair<string, string> whose Key
					// names the item's entry. A missing key throws, and the task catch turns that
					// into a null result.
					var value = availabilityItem[((KeyValuePair<string, string>) gridViewColumn.Tag).Key];

					if (value is string)
					{
						row.Columns.Add(new StringCellModel((string)value));
					}
					else if (value is BitmapImage bitmapImage)
					{
						row.Columns.Add(new ImageCellModel(bitmapImage.Url));
					}
					else if (value is GlobalAvailabilityItemViewModel)
					{
						var globalAvailabilityItemViewModel = (GlobalAvailabilityItemViewModel) value;
						var imageCellModels = new List<ImageCellModel>();
						imageCellModels.Add(new ImageCellModel(globalAvailabilityItemViewModel.IsAvailable ? "/Icons/FromDesktop/greenlight.png" : "/Icons/FromDesktop/redlight.png"));
						if (globalAvailabilityItemViewModel.IsPreferred)
						{
							imageCellModels.Add(
								new ImageCellModel(new Uri(globalAvailabilityItemViewModel.PreferredToolProgramIcon.Url).UriToMobileImagePath())
								{
									Tooltip = globalAvailabilityItemViewModel.PreferredStatusToolTip
								});
						}
						row.Columns.Add(new MultiImageCellModel(imageCellModels) { Value = globalAvailabilityItemViewModel.DisplayText });
					}
					else if (value is LocalAvailabilityItemViewModel)
					{
						var localAvailabilityItemViewModel = (LocalAvailabilityItemViewModel) value;
						var imageCellModels = new List<ImageCellModel>();
						imageCellModels.Add(new ImageCellModel(localAvailabilityItemViewModel.AvailabilityIcon?.Url ?? ""));
						row.Columns.Add(new MultiImageCellModel(imageCellModels) { Value = localAvailabilityItemViewModel.Availability });
					}
					else
					{
						// Null or unrecognised values become an empty multi-image cell, so the row
						// keeps one cell per column.
						row.Columns.Add(new MultiImageCellModel());
					}
				}
				if(isOtherStringColumn)
					row.Columns.Add(new StringCellModel(""));
				allRows.Add(row);
			}
		    model.AllRowsIncludingHidden = allRows;
			return model;
	    }

	    public Model CreateModel(ShowGlobalAvailabilityViewModel parameters)
	    {
		    // The popup service's view model is cleared before the command runs. This overload
		    // always returns null, so the command's execution is its only visible effect.
		    _popupService.ViewModel = null;
		    parameters.ShowAvailabilityCommand.Execute(null);
			return null;
	    }
		
	    /// <summary>
	    /// Title and tabs returned by the first CreateModel overload.
	    /// </summary>
	    public class Model : ModelBase
	    {
		    public Model(string title, IEnumerable<AvailabilityTabViewModel> tabs)
		    {
			    Title = title;
			    Tabs = tabs;
		    }

		    public string Title { get; set; }
		    public IEnumerable<AvailabilityTabViewModel> Tabs { get; set; }
		}
	}
}
