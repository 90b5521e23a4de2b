/*
 * Holds process-wide brand state: the loaded brands, coming-soon brand names, the selected brand
 * and cached per-brand resources. Initialize fills the lists from the plugin manager and
 * configuration and may pick a selection. Assigning SelectedBrand raises change notifications and
 * then invokes OnSwitchBrand through the dispatcher. BrandUpdated is raised separately by
 * RaiseBrandUpdated, which UpdateActiveViewModel can make skip once.
 */
using MiviNor.Client.Infrastructure.AppSettings;
using MiviNor.Client.Infrastructure.Controllers;
using MiviNor.Client.ServicesInterface.Branding;
using MiviNor.Common.Core;
using MiviNor.Common.Core.Helpers;
using MiviNor.Enumerations.Data;
using MiviNor.Enumerations.Enum;
using MiviNor.Interface;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;

namespace MiviNor.Client.Infrastructure.Managers
{
    public class ClientBranding : NotifyObject
    {
        private readonly List<ClientBrandingItem> _brands;
        private readonly List<string> _comingSoonBrands;
        private bool _isBrandingUIEnabled = true;
        private ClientBrandingItem _selectedBrand;
        private readonly Dictionary<Brand, ClientBrandingResources> _brandingItemMap = new Dictionary<Brand, ClientBrandingResources>();
        private IBrandCatalogActions _catalogActions;
        public IBrandCatalogActions __catalogActions { get { return _catalogActions; } } 

        public List<string> ComingSoonBrandsAccessor 
        { 
            get { return _comingSoonBrands; }
            set 
            {
                // A null assignment is ignored; otherwise the same list object is kept and its
                // contents replaced, so holders of ComingSoonBrands see the new names.
                if (value == null)
                    return;
                _comingSoonBrands.Clear();
                _comingSoonBrands.AddRange(value);
            }
        } 
        private void UpdateBrand()
        {
            // Called right before UpdateBrand_, whose Invoke is the next dispatcher call made
            // here.
            ApplicationObjectsProvider.Instance.Get<IDispatcherContext>().DoNotInvokeNextCall();
            UpdateBrand_();
        }

        public Action<Brand> OnSwitchBrand { get; set; }

        public Action<Brand> BrandUpdated { get; set; }

        public Brand DefaultBrand
        {
            get { return Brand.Mc; }
        }

        public static ClientBranding Instance { get; private set; }

        /// <summary>
        /// Created once when the type loads; the public constructor can still build separate
        /// instances that the static members do not use.
        /// </summary>
        static ClientBranding()
        {
            Instance = new ClientBranding();
        }

        public bool IsBrandingUIEnabled
        {
            get { return _isBrandingUIEnabled; }
            set
            {
                if (_isBrandingUIEnabled != value)
                {
                    _isBrandingUIEnabled = value;
                    RaisePropertyChanged(nameof(IsBrandingUIEnabled));
                }
            }
        }

        public List<ClientBrandingItem> Brands { get { return _brands; } }

        public bool UpdateActiveViewModel { get; set; }

        public List<string> ComingSoonBrands { get { return _comingSoonBrands; } }

        public ClientBrandingItem SelectedBrand
        {
            get { return _selectedBrand; }
            set
            {
                // Compared by reference, so a different ClientBrandingItem for the same Brand
                // still counts as a change and switches the brand again.
                if (!ReferenceEquals(_selectedBrand, value))
                {
                    _selectedBrand = value;
                    RaisePropertyChanged(nameof(SelectedBrand));
                    RaisePropertyChanged<ClientBrandingResources>(() => ActiveResouces);
                    UpdateBrand();
                }
            }
        }

        public bool IsMultipleBrandsEnabled
        {
            get { return Brands.Count > 1; }
        }

        public ClientBrandingResources ActiveResouces
        {
            get { return _selectedBrand != null ? GetBrandingResources(_selectedBrand.Brand) : null; }
        }

        public ClientBranding()
        {
            _brands = new List<ClientBrandingItem>();
            _comingSoonBrands = new List<string>();
            UpdateActiveViewModel = true;
        }

        public void Initialize(IList<Brand> brandList, IBrandPluginManager catalogActions)
        {
            Brands.Clear();
            ComingSoonBrands.Clear();

            // Keeps the order of LoadedBrands and drops any listed brand the plugin manager has
            // not loaded; each kept brand gets its own ClientBrandingItem.
            Brands.AddRange(catalogActions.LoadedBrands.Where(brandList.Contains).Select(brand => new ClientBrandingItem(brand, catalogActions)));
            var csbString = ApplicationObjectsProvider.Instance.Get<IApplicationConfiguration>().AppIdentity.GetPrivateLabelSettingValue(ClientAppPrivateLabelSettingType.ComingSoonBrands);
            ComingSoonBrands.AddRange(csbString.SplitCsv());
            _catalogActions = catalogActions;
            if (Brands != null)
            {
                // With one brand it is selected outright. With several, the saved user default is
                // used only if it is among them; otherwise the previous selection stays.
                if (Brands.Count == 1)
                {
                    SelectedBrand = Brands[0];
                }
                else
                {
                    if (UserSettings.DefaultBrand != Brand.NoBrand)
                    {
                        if (Brands.Any(p => p.Brand == UserSettings.DefaultBrand))
                        {
                            SelectedBrand = Brands.First(p => p.Brand == UserSettings.DefaultBrand);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets the field directly, unlike the SelectedBrand setter. It raises only the
        /// SelectedBrand notification, not ActiveResouces, and does not call OnSwitchBrand. The
        /// choice is saved to user settings only when more than one brand is loaded.
        /// </summary>
        public void SetDefaultBrand(ClientBrandingItem brand)
        {
            _selectedBrand = brand;
            if (Brands != null && Brands.Count > 1)
            {
                UserSettings.DefaultBrand = _selectedBrand.Brand;
            }
            RaisePropertyChanged(nameof(SelectedBrand));
        }

        public void RaiseBrandUpdated()
        {
            // False acts as a one-shot skip: this call restores it to true and raises nothing, so
            // the next call notifies normally.
            if (!UpdateActiveViewModel)
            {
                UpdateActiveViewModel = true;
                return;
            }

            if (BrandUpdated != null && SelectedBrand != null)
                BrandUpdated(SelectedBrand.Brand);
        }

        private void UpdateBrand_()
        {
            var ctx = ApplicationObjectsProvider.Instance.Get<IDispatcherContext>();
            ctx.Invoke(() =>
            {
                if (OnSwitchBrand != null && SelectedBrand != null)
                {
                    var brand = SelectedBrand.Brand;
                    // NoBrand is replaced by DefaultBrand before handlers run, so OnSwitchBrand
                    // never receives NoBrand.
                    if (brand == Brand.NoBrand)
                        brand = DefaultBrand;

                    OnSwitchBrand(brand);
                }

            });
        }

        public ClientBrandingResources GetBrandingResources(Brand brand)
        {
            ClientBrandingResources brandingItem;
            // Resources are built lazily, once per brand, with the catalog actions present at that
            // moment; later Initialize calls do not rebuild cached entries.
            if (!_brandingItemMap.TryGetValue(brand, out brandingItem))
            {
                _brandingItemMap[brand] = new ClientBrandingResources(brand, _catalogActions);
            }
            return _brandingItemMap[brand];
        }

        public static bool CanAccessECommerce(Brand brand)
        {
            // False when the brand is not among the Brands of the shared Instance.
            var selectedBrand = Instance.Brands.FirstOrDefault(p => p.Brand == brand);
            return selectedBrand != null && selectedBrand.CanAccessECommerce;
        }

        public Dictionary<string, string> GetHeaderForBrands(IEnumerable<Brand> brands, List<string> propNames)
        {
            // Returns null when either input has no items, and also later when any property
            // disagrees across brands.
            if (!propNames.AnyOpt() || !brands.AnyOpt())
                return null;

            var dict = new Dictionary<string, string>();
            foreach (var propName in propNames.Where(n => !n.IsNullOrEmptyOrWhiteSpace()).Distinct())
            {
                // Reads each matching brand's string property by name; a missing property yields
                // null. For example, two brands with "A" and "A" give one distinct value and an
                // entry. "A" and "B", or no matching brands, give a count other than one, so the
                // whole result is null.
                var findValues = Brands.Where(b => brands.Contains(b.Brand)).Select(item => item.GetType().GetProperty(propName, typeof(string))?.GetValue(item, null)?.ToString()).Distinct();
                if (findValues.Count() != 1)
                    return null;

                dict.Add(propName, findValues.First());
            }

            return dict;
        }
    }
}
