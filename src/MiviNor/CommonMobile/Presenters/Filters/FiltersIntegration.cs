/*
 * Adapts a filters presenter into a side-panel tab: it lazily builds a filter model for a tool
 * assembly, shows a badge counting active filters and switches measurement units. Both
 * constructors copy the filter list, brand and page settings from a tree node. They then call
 * UpdateFilters, which creates the lazy task and starts it early only when saved filters exist and
 * the page allows filters. Badge stays null until that task finishes. FiltersShown is backed by a
 * static field, so all instances share one value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.CommonMobile.Helpers;
using MiviNor.CommonMobile.Presenters.Filters.ActiveFilters;
using MiviNor.CommonMobile.Presenters.Filters.SingleFilters;
using MiviNor.CommonMobile.Presenters.ProductView;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Interface;
using MiviNor.Interface.ApplicationData;
using MiviNor.MobilePresenters.Models;

namespace MiviNor.CommonMobile.Presenters.Filters
{
    public class FiltersIntegration : NotifyPropertyChangedBase, IFiltersIntegration, ISidePanelTabMobileViewModel
    {
        private readonly FiltersPresenter _filtersPresenter;
        private readonly ISession _session;
        private readonly IToolAssembly _toolAssembly;
        private bool _isRootPage;
        private Brand _brand;

        public string Title { get; set; } = Resource.Filters;
        public string Icon { get; set; } = Consts.GetDesktopIconPath("filtergray.png");
        public IGroupedFilters FilterList { get; set; }

        private static bool _filtersShown;
        public CancellationTokenSource FiltersLoadingCancellationToken { get; private set; }

        public FiltersIntegration(FiltersPresenter filtersPresenter, ISession session, IToolAssembly toolAssembly, IReplacementItemSourceInfo treeNode)
        {
            _filtersPresenter = filtersPresenter;
            _session = session;
            _toolAssembly = toolAssembly;
            FiltersAvailable = true;
            _isRootPage = false;
            _brand = treeNode.ReplacingAssemblyToolItemId.Brand;
            FilterList = treeNode.Filters;
            FiltersLoadingCancellationToken = new CancellationTokenSource();
            UpdateFilters();
        }

        public FiltersIntegration(FiltersPresenter filtersPresenter, ISession session, IToolAssembly toolAssembly, IToolsSourceInfo treeNode)
        {
            _filtersPresenter = filtersPresenter;
            _session = session;
            _toolAssembly = toolAssembly;
            FilterList = treeNode.FilterList;
            _isRootPage = treeNode.IsRootPage;
            FiltersAvailable = treeNode.CanEditFilters;
            _brand = treeNode.Brand;
            FiltersLoadingCancellationToken = new CancellationTokenSource();
            UpdateFilters();
        }

        private void UpdateFilters()
        {
            // The model is built only when Filters.Value is first read. The token source made in
            // each constructor is captured here, so it must be assigned before this call.
            Filters = new Lazy<Task<FiltersPresenter.Model>>(() => this._filtersPresenter.CreateModelAsync(this._toolAssembly, this.FiltersLoadingCancellationToken.Token));
            // Loading starts early only when filters are selected and the page is not a root page
            // or the brand's branding entry allows root-page filters. A brand with no entry counts
            // as not allowed. The continuation raises a Badge change so the view reads the count
            // after loading.
            if ((!_isRootPage || (ClientBranding.Instance.Brands
                                     .FirstOrDefault(x => x.Brand == _brand)?.CanShowFiltersOnRootPage).GetValueOrDefault())
                && FilterList?.SelectedFilters?.Any() == true)
                Filters.Value.ContinueWith(t => OnPropertyChanged(nameof(Badge)));
        }


        /// <summary>
        /// Any preference other than Imperial maps to Metric.
        /// </summary>
        public Units ActiveUnits =>
            _session.Info.User.Preferences.FilterUnit == Units.Imperial ? Units.Imperial : Units.Metric;

        public FiltersPresenter.Model SwitchUnits(Units units)
        {
        
            // This is read before Value, because reading Value creates and starts the task.
            var wasComputed = Filters.IsValueCreated;
        
            // Blocks until the model is loaded.
            var filters = Filters.Value.WaitForResult();
            if (!wasComputed)
            {
                // Raised only when this call started the load, since no continuation from
                // UpdateFilters exists in that case.
                OnPropertyChanged(nameof(Badge));
        
            }
            filters.SwitchUnits(units);
            return filters;
        }

        public bool FiltersAvailable { get; }

        public bool FiltersShown 
        { 
            get
            {
                return _filtersShown;
            }
            set
            {
                _filtersShown = value;
            }
        }

        public Lazy<Task<FiltersPresenter.Model>> Filters { get; private set; }

        public string Badge
        {
            get
            {
                // Returns null instead of blocking while the model is not created or is still
                // loading.
                if (!Filters.IsValueCreated || !Filters.Value.IsCompleted)
                    return null;
                var activeFilters = Filters.Value.Result?.ActiveFilters;
                if (activeFilters == null || activeFilters.Count == 0 || !Filters.Value.Result.Groups.Any() || !FiltersAvailable)
                    return null;

                // Counts above nine are capped, so 12 active filters give "9⁺" and 3 give "3".
                return activeFilters.Count <= 9 ? activeFilters.Count.ToString() : "9⁺";
            }
            // Assignments are ignored, and the value is always computed from the loaded model.
            set { }
        }
    }
}
