/*
 * Builds the home page tiles and keeps their visibility and enabled state in line with the
 * selected brand and the session. Initialize creates six WelcomeItemViewModel tiles and the page
 * view model on its first call only. Later calls, and OnSwitchBrand, reapply the brand rules
 * through UpdateBrandDependents. ShowWelcomePage initializes, clears the header text and swaps the
 * page in through the dispatcher context. The Can* helpers read ClientBranding.Instance whenever
 * no brand is passed, and each tile's click command calls an action group on the controller
 * activity.
 */
using System;
using System.Collections.Generic;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Client.Infrastructure.ViewModels.Welcome;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.ImageResources;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Common.Core;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Data;
using MiviNor.Interface;
using IDispatcherContext = MiviNor.Client.Infrastructure.Controllers.IDispatcherContext;

namespace MiviNor.Client.Infrastructure.Controllers
{
	public class WelcomeController : ControllerBase, IUiState, IWelcomeActions
	{
        #region Fields

        /// <summary>
        /// Created once, after the tile list, and given that same list instance, so later changes
        /// to tile properties need no new page view model.
        /// </summary>
        private WelcomePageViewModel _welcomePageViewModel;
        public WelcomeItemViewModel _searchViewModel;
        public WelcomeItemViewModel _jobManagementViewModel;
        public WelcomeItemViewModel _toolAdvisorViewModel;
        public WelcomeItemViewModel _industrySolutionViewModel;
        public WelcomeItemViewModel _toolManagerViewModel;
        public WelcomeItemViewModel _configureToolsViewModel;
        /// <summary>
        /// Null until the first Initialize; its null check decides between building the tiles and
        /// only refreshing them.
        /// </summary>
        private List<WelcomeItemViewModel> _itemsViewModels;
        private readonly IActivity _activity;
        private readonly IApplicationContext _context;

        #endregion Fields

        #region Properties

        /// <summary>
        /// False only while the current job is a TempJob; any other job, and also a null job, gives
        /// true.
        /// </summary>
        public bool CanReturnToJob
        {
            get { return !(_context.GetCurrentJob() is TempJob); }
        }

        public bool CanCloseCurrentJob
        {
            get { return CanReturnToJob; }
        }

        public bool CanUseFilters
        {
            get { return false; }
        }

        #endregion Properties

        public WelcomeController(IApplicationContext context)
		{
			_activity = context.GetControllerActivity();
		    _context = context;
		}

		/// <summary>
		/// Initialize runs first so the page view model exists when the dispatched call reads the
		/// field; the header text is cleared with null before the switch.
		/// </summary>
		public void ShowWelcomePage(bool doNotHandleLeave)
		{
            Initialize();

		    _activity.ApplicationActions.UpdateActivityHeaderText(null);

		    var dispatcherContext = _context.Get<IDispatcherContext>();
            // The activity area change goes through the dispatcher context's Invoke, with
            // doNotHandleLeave passed through unchanged.
            dispatcherContext.Invoke(false, () => _activity.ApplicationActions.ChangeActivityAreaViewModel(_welcomePageViewModel, doNotHandleLeave));
		}

	    public override void Initialize(Action<Exception> exceptionHandler)
        {
            Initialize();
        }

	    /// <summary>
	    /// On the first call the tiles get their starting visibility: search and job management
	    /// visible, configure tools hidden, the rest from the current brand or configuration. Later
	    /// calls keep the tiles and let UpdateBrandDependents reapply the selected brand, which can
	    /// change that start state. For example, a brand without a catalog tree hides search and
	    /// shows configure tools.
	    /// </summary>
	    private void Initialize()
        {
            if (_itemsViewModels == null)
            {
                _itemsViewModels = new List<WelcomeItemViewModel>();
                _searchViewModel = new WelcomeItemViewModel
                                           {
                                               UniqueId = "WelcomeViewSearchByProductId",
                                               Title = Resource.SearchWelcomeTitle,
                                               Description = Resource.SearchWelcomeDescription,
                                               IsVisible = true,
                                               Image = StaticImageResource.SearchByProduct,
                                               ClickedCommand = new SimpleCommand(param => _activity.SearchActions.Start())
                                           };
                // Tiles enter the list in this order: search, industry solution, tool advisor,
                // configure tools, job management, manufacturer.
                _itemsViewModels.Add(_searchViewModel);

                _industrySolutionViewModel = new WelcomeItemViewModel
                                           {
                                               UniqueId = "WelcomeViewSearchByIndustryId",
                                               Title = Resource.IndustrySolutionTitle,
                                               Description = Resource.IndustrySolutionDescription,
                                               IsVisible = CanAccessIndustrySolution(),
                                               Image = StaticImageResource.IndustrySolutionIcon,
                                               ClickedCommand = new SimpleCommand(param => _activity.SearchActions.StartIndustrySolution())
                                           };
	            _itemsViewModels.Add(_industrySolutionViewModel);

	            _toolAdvisorViewModel = new WelcomeItemViewModel
                                           {
                                               UniqueId = "WelcomeViewSearchByToolAdvisorId",
                                               Title = Resource.ToolAdvisor,
                                               Description = Resource.ToolAdvisorWelcomeDescription,
                                               IsVisible = CanAccessToolAdvisor(),
                                               Image = StaticImageResource.SearchWithGenius,
                                               ClickedCommand = new SimpleCommand(param => _activity.SearchActions.StartToolAdvisor())
                                           };
	            _itemsViewModels.Add(_toolAdvisorViewModel);

                // [QUICK ACCESS] Add Configure Tools button on the Home page
                _configureToolsViewModel = new WelcomeItemViewModel
                {
                    UniqueId = "WelcomeViewConfigureToolsId",
                    Title = Resource.ThreadTapDesigner,
                    Description = Resource.ThreadTapDesignerDescription,
                    IsVisible = false,
                    Image = StaticImageResource.ConfigureCustomToolIcon,
                    ClickedCommand = new SimpleCommand(param => { _activity.ApplicationActions.ShowConfigureTools(); })
                };
                _itemsViewModels.Add(_configureToolsViewModel);

	            _jobManagementViewModel = new WelcomeItemViewModel
                                           {
                                               UniqueId = "WelcomeViewJobManagementId",
                                               Title = Resource.JobWelcomePageTitle,
                                               Description = Resource.JobWelcomePageDescription,
                                               IsVisible = true,
                                               Image = StaticImageResource.Briefcase,
                                               ClickedCommand = new SimpleCommand(param => _activity.JobActions.ShowJobManagement())
                                           };
	            _itemsViewModels.Add(_jobManagementViewModel);

                // If the app is the MiviNor brand and the user have multiple brands to pick from we want to add an option to change tool manufacturer
                _toolManagerViewModel = new WelcomeItemViewModel
                {
                    UniqueId = "WelcomeViewSelectToolManufacturerId",
                    Title = Resource.ToolManufacturer,
                    Description = Resource.ToolManufacturerWelcomePageDescription,
                    IsVisible = CanChangeManufacturer(),
                    Image = StaticImageResource.ToolManufacturer,
                    ClickedCommand = new SimpleCommand(param => { _activity.UserAccountActions.ShowManufacturerOptions(false); })
                };
                _itemsViewModels.Add(_toolManagerViewModel);
            }
            else
            {
                UpdateBrandDependents(ClientBranding.Instance.SelectedBrand);
            }

            // Checked separately so the page view model is built once, after the tile list exists.
            if (_welcomePageViewModel == null)
            {
                _welcomePageViewModel = new WelcomePageViewModel(_context, _itemsViewModels);
            }
        }

	    public void NotifyUpdateStatusInfoRetrieved()
	    {
	        // Before the page and its software availability view model exist, this call does
	        // nothing.
	        if (_welcomePageViewModel != null && _welcomePageViewModel.SoftwareAvailabilityViewModel != null)
	        {
	            _welcomePageViewModel.SoftwareAvailabilityViewModel.UpdateSoftwareAvailabilityStatus();
            }
	    }

		/// <summary>
		/// Needs Initialize to have run, since the tile fields are null before then. Only search
		/// and job management follow isEnabled. The tool advisor's visibility and enabled state are
		/// recomputed from the selected brand whatever isEnabled is.
		/// </summary>
		public void EnableSessionDependents(bool isEnabled)
		{
			_searchViewModel.IsEnabled = isEnabled;
			_jobManagementViewModel.IsEnabled = isEnabled;

            _toolAdvisorViewModel.IsVisible = CanAccessToolAdvisor();
            _toolAdvisorViewModel.IsEnabled = CanAccessToolAdvisor();
        }

        /// <summary>
        /// Updates the accessibility of brand dependent features like ToolAdvisor and IndustrySolution
        /// </summary>
        /// <param name="brand"></param>
        public void UpdateBrandDependents(ClientBrandingItem brand)
	    {
            // Search shows only when the brand has a catalog tree, and configure tools shows in
            // exactly the opposite case, so one of the two is visible for any brand. With no brand
            // passed and none selected, search is hidden and configure tools shown.
            _searchViewModel.IsVisible = CanAccessCatalog(brand);
            _toolAdvisorViewModel.IsVisible = CanAccessToolAdvisor(brand);
            _toolAdvisorViewModel.IsEnabled = CanAccessToolAdvisor(brand);
            _industrySolutionViewModel.IsVisible = CanAccessIndustrySolution(brand);
            // Manufacturer visibility ignores the passed brand and depends only on the app
            // identity and the number of brands.
            _toolManagerViewModel.IsVisible = CanChangeManufacturer();
            _configureToolsViewModel.IsVisible = !CanAccessCatalog(brand);
            
	    }

	    public void OnSwitchBrand(ClientBrandingItem brand)
	    {
	        UpdateBrandDependents(brand);
	    }

        /// <summary>
        /// A null argument falls back to the selected brand, and when both are missing the result
        /// is false; CanAccessToolAdvisor and CanAccessCatalog follow the same rule.
        /// </summary>
        private bool CanAccessIndustrySolution(ClientBrandingItem opBrand = null)
        {
            var brand = opBrand ?? ClientBranding.Instance.SelectedBrand;
            return brand != null && brand.CanAccessIndustrySolution;
        }

        private static bool CanAccessToolAdvisor(ClientBrandingItem opBrand = null)
        {
            var brand = opBrand ?? ClientBranding.Instance.SelectedBrand;
            return brand != null && brand.CanAccessToolAdvisor;
        }
        /// <summary>
        /// Checks if the user is allowed to change manufacturer
        /// </summary>
        /// <returns></returns>
        public bool CanChangeManufacturer()
        {
            var configuration = _context.GetApplicationConfiguration();
            // True only when the private label passes IsMcApp and more than one brand is
            // available: two brands give true, one gives false.
            return configuration.AppIdentity.PrivateLabel.IsMcApp() && ClientBranding.Instance.Brands.Count > 1;
        }

        private static bool CanAccessCatalog(ClientBrandingItem opBrand = null)
        {
            var brand = opBrand ?? ClientBranding.Instance.SelectedBrand;
            return brand != null && brand.IsCatalogTreeAvailable;
        }
    }
}
