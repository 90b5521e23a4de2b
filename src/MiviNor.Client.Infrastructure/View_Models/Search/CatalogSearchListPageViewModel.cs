/*
 * Lets the user pick a manufacturer brand from three lists: recent, all, and coming soon. The
 * constructor builds the lists from the client branding and the saved recent-brand settings, then
 * subscribes to each selectable item. When an item reports a selection, item_OnItemSelected
 * resolves the selected brand item and calls SaveCatalog, and the dialog closes if a brand item
 * was found. SaveCatalog can fall back to the default brand, stores the choice as default and
 * recent, notifies brand switch listeners and sets SelectionHandled. The second constructor also
 * marks brand items as available or not and moves the available ones to the front.
 */
namespace MiviNor.Client.Infrastructure.View_Models.Search
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Waf.Applications;
    using System.Windows.Input;
    using Commands;
    using Common;
    using Common.Core;
    using Enumerations.Mcd;
    using MiviNor.Enumerations.Enum;
    using Analytics;
    using AppSettings;
    using Controllers;
    using Interface;
    using Managers;
    using Microsoft.Practices.ObjectBuilder2;
    using Services;
    using Common.ClientLocalizableResources;

    public class CatalogSearchListPageViewModel : ViewModel<View_Interfaces.Catalogs.ICatalogSearchListWindowView>
    {
        /// <summary>
        /// Set once in the constructor from whether any recent brand resolved to a configured
        /// brand.
        /// </summary>
        private bool _isRecentBrandListVisible;
        private ObservableCollection<CatalogItemViewModel> _catalogs;
        private ObservableCollection<CatalogItemViewModel> _recentCatalogs;
        private ObservableCollection<CatalogItemViewModel> _comingSoonCatalogs;

        private readonly IDispatcherContext _dispatcherContext;

        public CatalogItemViewModel _selectedItem;
        /// <summary>
        /// When true, SaveCatalog picks the default brand if the user closes without choosing
        /// anything.
        /// </summary>
        private bool _forceDefaultBrand;
        private readonly IImageCacheService _imageCacheService; //Needed to produce brand images

        public string Title { get; set; }


        public ObservableCollection<CatalogItemViewModel> Catalogs
        {
            get { return _catalogs; }

            set
            {
                if (_catalogs == value) return;
                _catalogs = value;
                RaisePropertyChanged(nameof(Catalogs));
            }
        }

        public ObservableCollection<CatalogItemViewModel> RecentCatalogs
        {
            get { return _recentCatalogs; }
            set
            {
                if (_recentCatalogs == value) return;
                _recentCatalogs = value;
                RaisePropertyChanged(nameof(RecentCatalogs));
            }
        }

        public ObservableCollection<CatalogItemViewModel> ComingSoonCatalogs
        {
            get { return _comingSoonCatalogs; }
            set
            {
                if (_comingSoonCatalogs == value) return;
                _comingSoonCatalogs = value;
                RaisePropertyChanged(nameof(ComingSoonCatalogs));
            }
        }

        /// <summary>
        /// Computed on every read and never raised here, so the view only sees a new value when it
        /// re-reads the property.
        /// </summary>
        public bool IsComingSoonPartnerListVisible
        {
            get
            {
                //Images (Coming soon brand banners) needed
                return ComingSoonCatalogs.AnyOpt() && ComingSoonCatalogs.Any(cs => cs.BrandLogo != null);
            }
        }

        /// <summary>
        /// A new command is created on every get, and closing goes through the dispatcher so it
        /// runs on the view's thread.
        /// </summary>
        public ICommand EscCloseCommand
        {
            get
            {
                return new SimpleCommand(o =>
                {
                    _dispatcherContext.Invoke(() =>
                    {
                        ViewCore.Close();
                    });
                });
            }
        }
#region Get / Set Properties

        public bool IsRecentBrandListVisible
        {
            get { return _isRecentBrandListVisible; }
            set
            {
                _isRecentBrandListVisible = value;
                RaisePropertyChanged(nameof(IsRecentBrandListVisible));
            }
        }

        public CatalogItemViewModel SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                if (_selectedItem == value) return;
                _selectedItem = value;
                RaisePropertyChanged(nameof(SelectedItem));
            }
        }

        public bool IsWarningVisible { get; private set; }

        public bool SelectionHandled { get; set; }

        #endregion

        /// <summary>
        /// Throws InvalidOperationException when branding lists no brands. Items in the coming soon
        /// list are not subscribed to OnItemSelected, so they cannot trigger a selection.
        /// </summary>
        public CatalogSearchListPageViewModel(IContext context, View_Interfaces.Catalogs.ICatalogSearchListWindowView view, bool forceDefaultBrand, bool showWarning = false)
            : base(view)
        {
            IList<ClientBrandingItem> brands = new List<ClientBrandingItem>(ClientBranding.Instance.Brands);
            IList<string> comingSoon = ClientBranding.Instance.ComingSoonBrands;

            IsWarningVisible = showWarning;

            _imageCacheService = context.Get<IImageCacheService>();

            if (brands == null || !brands.Any())
            {
                throw new InvalidOperationException("No catalog provided for the Catalog search page");
            }

            Title = forceDefaultBrand
                ? Resource.Welcome
                : Resource.ChooseYourManufacturer;
            _forceDefaultBrand = forceDefaultBrand;

            _dispatcherContext = context.Get<IDispatcherContext>();

            var settings = AppLocalSettingsHandler.Default.GetRecentBrandUserSettings();
            // Only the first three saved entries are used, and they are counted before parsing, so
            // an entry that fails to parse still takes one of the three slots. A failed TryParse
            // leaves the default Brand value, which is then skipped below unless a configured
            // brand has that value.
            var recentBrandsEnum = settings
                .Take(3)
                .Select(p => { Brand value; Enum.TryParse(p, out value); return value; })
                .ToList();

            _recentCatalogs = new ObservableCollection<CatalogItemViewModel>();
            recentBrandsEnum.ForEach(p =>
            {
                var findConfig = brands.FirstOrDefault(r => r.Brand == p);
                if (findConfig != null)
                {
                    _recentCatalogs.Add(new BrandCatalogItemViewModel(findConfig, _imageCacheService));
                }
            });

            IsRecentBrandListVisible = _recentCatalogs.Any();

            _catalogs = new ObservableCollection<CatalogItemViewModel>(brands.Select(p => new BrandCatalogItemViewModel(p, _imageCacheService)));
            // The request entry is not a BrandCatalogItemViewModel, so the brand lookups filter it
            // out with OfType. Choosing it opens a publisher request email instead of selecting a
            // brand.
            _catalogs.Add(new RequestCatalogItemViewModel(_imageCacheService, Resource.RequestNewPublisher, null, true, StartPublisherRequest));

            _comingSoonCatalogs = new ObservableCollection<CatalogItemViewModel>();
            foreach (string cs in comingSoon)
            {
                _comingSoonCatalogs.Add(new ComingSoonItemViewModel(_imageCacheService, cs));
            }

            // Subscription happens after both collections are built. The second constructor later
            // reorders these same instances, so the handlers stay attached.
            foreach (var catalogItem in Catalogs)
            {
                catalogItem.OnItemSelected += item_OnItemSelected;
            }

            foreach (var recentCatalog in RecentCatalogs)
            {
                recentCatalog.OnItemSelected += item_OnItemSelected;
            }
        }

        /// <summary>
        /// Brand items not in userSelectableBrands get IsAvailable false. OrderByDescending is
        /// stable, so available items move first and keep their relative order, for example brands
        /// A, B, C with only C selectable become C, A, B.
        /// </summary>
        public CatalogSearchListPageViewModel(IContext context, View_Interfaces.Catalogs.ICatalogSearchListWindowView view, List<Brand> userSelectableBrands, bool showWarning = true)
            : this(context, view, false, showWarning)
        {
            _recentCatalogs.OfType<BrandCatalogItemViewModel>().ForEach(rc => { rc.IsAvailable = userSelectableBrands.Contains(rc.Brand); });
            _catalogs.OfType<BrandCatalogItemViewModel>().ForEach(c => { c.IsAvailable = userSelectableBrands.Contains(c.Brand); });
            _catalogs = new ObservableCollection<CatalogItemViewModel>(_catalogs.OrderByDescending(i => i.IsAvailable));
            _recentCatalogs = new ObservableCollection<CatalogItemViewModel>(_recentCatalogs.OrderByDescending(i => i.IsAvailable));
        }

        private void item_OnItemSelected(Brand brand)
        {
            // The all-brands list is checked before the recent list. Both must match the brand and
            // be flagged IsSelected, otherwise _selectedItem becomes null.
            _selectedItem = _catalogs.OfType<BrandCatalogItemViewModel>().FirstOrDefault(p => p.Brand == brand && p.IsSelected) ??
                            _recentCatalogs.OfType<BrandCatalogItemViewModel>().FirstOrDefault(p => p.Brand == brand && p.IsSelected);

            // Runs even when no item matched, so SelectionHandled is still set, but the dialog
            // only closes on a match.
            SaveCatalog();

            if (_selectedItem != null)
            {
                _dispatcherContext.Invoke(() =>
                {
                    ViewCore.Close();
                });
            }
        }

        public void ShowWindow()
        {
            AppAnalyticsSession.Instance.AnalyticsManager.TrackPageView(AnalyticsActivityName.ST_CatalogSearchListPageViewModel, null, null);
            // Analytics is tracked before the modal dialog is shown through the dispatcher.
            _dispatcherContext.Invoke(false, () => ViewCore.ShowDialog());
        }

        public void SaveCatalog()
        {
            //if there is nothing selected force default
            if (_selectedItem == null)
            {
                // The fallback applies only when no item in Catalogs is flagged selected and the
                // view model was created with forceDefaultBrand. The default brand is looked up in
                // Catalogs first, then in RecentCatalogs.
                if (Catalogs.All(p => !p.IsSelected) && _forceDefaultBrand)
                {
                    _selectedItem = Catalogs.OfType<BrandCatalogItemViewModel>().FirstOrDefault(p => p.Brand == ClientBranding.Instance.DefaultBrand) ??
                        RecentCatalogs.OfType<BrandCatalogItemViewModel>().FirstOrDefault(p => p.Brand == ClientBranding.Instance.DefaultBrand);
                }
            }

            //if true then set as recent + DefaultDecision
            if (_selectedItem is BrandCatalogItemViewModel)
            {
                var partner = _selectedItem as BrandCatalogItemViewModel;

                SaveBrandAsDefault(partner.Brand);

                // The delegate is copied to a local before the null check, so it cannot change
                // between the check and the call.
                var tmpOnSwitchBrand = ClientBranding.Instance.OnSwitchBrand;
                if (tmpOnSwitchBrand != null)
                    tmpOnSwitchBrand(partner.Brand);

                // Runs after the default brand is saved and switch listeners are notified.
                AppLocalSettingsHandler.Default.AddRecentBrandToUserSettings(partner.Brand.ToString());
            }

            // Set whether or not a brand was saved, so callers can tell this method ran.
            SelectionHandled = true;
        }

        private void StartPublisherRequest()
        {
            AppAnalyticsSession.Instance.AnalyticsManager.TrackEvent(AnalyticsActivityName.MM_CS_NewBrandRequest, AnalyticsActivityName.ST_CatalogSearchListPageViewModel);

            string body = Resource.RequestPublisherEmailBody;
            // Replaces the literal two-character sequence backslash-n in the resource text with an
            // encoded CR LF for the mailto body.
            string encodedEmailText = body.Replace("\\n", "%0D%0A"); //this is the correct new line encoding for email client

            ProcessMobile.Start(string.Format("{0}:{1}?subject={2}&body={3}",
                Uri.UriSchemeMailto, "info@vendor.example", Resource.NewPublisherRequest, encodedEmailText));
        }

        private void SaveBrandAsDefault(Brand brand)
        {
            // Brand.None is ignored. Any other brand is looked up in the configured brands and
            // passed on, which may be null if it is not configured.
            if (brand == Brand.None) { return; }

            ClientBranding.Instance.SetDefaultBrand(ClientBranding.Instance.Brands.FirstOrDefault(p => p.Brand == brand));
        }

        public void RefreshBrandLogos()
        {
            // Flattens all three lists and raises BrandLogo and HasNoImage for each item, with a
            // separate dispatcher call per item.
            new[] { Catalogs, RecentCatalogs, ComingSoonCatalogs }
                .SelectMany(c => c)
                .ForEach(c =>
                    _dispatcherContext.Invoke(() =>
                    {
                        c.RaisePropertyChanged(() => c.BrandLogo);
                        c.RaisePropertyChanged(() => c.HasNoImage);
                    }));
        }
    }
}
