/*
 * Builds the search tile of the task menu bar and its popup entries. Each entry wraps a
 * SimpleCommand that forwards to a search or tools action on the activity given to the
 * constructor. Entry visibility comes from the brand selected in ClientBranding at the moment
 * GetPopupItems runs, so a list built earlier keeps the visibility of the brand it was built
 * under. The tile is created once and cached, and Enable writes to that cached tile.
 */
using System.Collections.Generic;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Client.ImageResources;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.Controllers.TaskMenuBarControllers
{
	public class SearchToolsController : IMenuBarItems
	{
		#region Constructors

		/// <summary>
		/// Building the popup list here fills _toolAdvisorSearch; the returned list itself is not
		/// kept.
		/// </summary>
		public SearchToolsController(IActivity activity)
		{
			_activity = activity;
			GetPopupItems();
		}

		#endregion Constructors

		#region Methods

		public MenuBarItemViewModel GetMenuBarTile()
		{
			// The tile is created on the first call only. Later calls return the same instance, so
			// enabled state set on it persists.
			return _menuBarItemViewModel = _menuBarItemViewModel ?? new MenuBarItemViewModel(this)
			{
				UniqueId = "TaskMenuBarSearchButton",
				Name = Resource.Search,
				Visible = true,
				Image = StaticImageResource.TaskMenuBarSearch
			};
		}

		/// <summary>
		/// Each call creates new item view models and a new _toolAdvisorSearch, so callers get a
		/// fresh list rather than a shared one. With no selected brand, the product family, tool
		/// advisor, quick search and industry entries are hidden, and only configure tools shows.
		/// </summary>
		public IEnumerable<MenuItemViewModel> GetPopupItems()
		{
			_toolAdvisorSearch = new MenuItemViewModel()
			{
				UniqueId = "SearchWithTheToolAdvisorId",
				Name = Resource.SearchWithTheToolAdvisor,
				Image = StaticImageResource.TaskMenuBarSearchWithGenius,
				IsEnabled = true,
				Visible = ClientBranding.Instance.SelectedBrand != null && ClientBranding.Instance.SelectedBrand.CanAccessToolAdvisor,
				SelectedCommand = new SimpleCommand(StartToolAdvisorSearch)
			};

			UpdateAdvisorVisibility();

			// Product family and quick search show exactly when the catalog tree is available, and
			// configure tools exactly when it is not, so these two groups never appear together.
			var items = new List<MenuItemViewModel>
			{
				new MenuItemViewModel()
				{
					UniqueId = "SearchByProductFamilyId",
					Name = Resource.SearchByProductFamily,
					Image = StaticImageResource.TaskMenuBarSearchByProduct,
					IsEnabled = true,
					Visible = IsCatalogTreeAvailable,
					SelectedCommand = new SimpleCommand(StartSearch)
				},
				_toolAdvisorSearch,
				new MenuItemViewModel()
				{
					UniqueId = "QuickSearchId",
					Name = Resource.QuickSearch,
					Image = StaticImageResource.TaskMenuBarQuickSearch,
					IsEnabled = true,
					Visible = IsCatalogTreeAvailable,
					SelectedCommand = new SimpleCommand(StartQuickSearch)
				},
				new MenuItemViewModel()
				{
					UniqueId = "SearchByIndustryId",
					Name = Resource.SearchByIndustry,
					Image = StaticImageResource.TaskMenuBarIndustrySolution,
					IsEnabled = true,
					Visible = ClientBranding.Instance.SelectedBrand != null && ClientBranding.Instance.SelectedBrand.CanAccessIndustrySolution,
					SelectedCommand = new SimpleCommand(StartIndustrySolutionSearch)
				},
				new MenuItemViewModel()
				{
					UniqueId = "ConfigureToolsId",
					Name = Resource.ThreadTapDesigner,
					Image = StaticImageResource.CustomToolIcon,
					IsEnabled = true,
					Visible = !IsCatalogTreeAvailable,
					SelectedCommand = new SimpleCommand(StartConfigureTools)
				}
			};
			return items;
		}

		private void StartIndustrySolutionSearch(object obj)
		{
			_activity.SearchActions.StartIndustrySolution();
		}

		private void StartCustomToolSearch(object obj)
		{
			_activity.SearchActions.StartCustomTool();
		}

		private void StartSearch(object obj)
		{
			_activity.SearchActions.Start();
		}

		private void StartToolAdvisorSearch(object obj)
		{
			// The command parameter is passed on as IFeature. A parameter that is not an IFeature
			// arrives as null because of the as cast.
			_activity.SearchActions.StartToolAdvisor(obj as IFeature);
		}

		private void StartQuickSearch(object obj)
		{
			_activity.SearchActions.StartQuickSearch();
		}

		private void StartConfigureTools(object obj)
		{
			_activity.ApplicationActions.ShowConfigureTools();
		}

		public void Enable(bool isEnabled)
		{
			// Writes to the tile cached by GetMenuBarTile, so GetMenuBarTile must have been called
			// first.
			_menuBarItemViewModel.IsEnabled = isEnabled;
		}

		/// <summary>
		/// The brand argument is not read. Items already built keep their visibility, and a later
		/// GetPopupItems call reads the newly selected brand.
		/// </summary>
		public void OnSwitchBrand(ClientBrandingItem brand)
		{
			UpdateAdvisorVisibility();
		}

		private void UpdateAdvisorVisibility()
		{
		}

		#endregion Methods

		#region Fields

		private MenuBarItemViewModel _menuBarItemViewModel;
		private readonly IActivity _activity;
		/// <summary>
		/// Holds the tool advisor entry from the latest GetPopupItems call, the same instance that
		/// call placed in its list.
		/// </summary>
		private MenuItemViewModel _toolAdvisorSearch;

		#endregion Fields

		#region Properties

		/// <summary>
		/// Returns false when no brand is selected, which hides the catalog search entries and
		/// shows configure tools.
		/// </summary>
		private static bool IsCatalogTreeAvailable
		{
			get { return ClientBranding.Instance.SelectedBrand != null && ClientBranding.Instance.SelectedBrand.IsCatalogTreeAvailable; }
		}

		#endregion Properties
	}
}
