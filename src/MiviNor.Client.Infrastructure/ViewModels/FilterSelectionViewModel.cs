using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Media;
using System.Xml.Linq;
using MiviNor.Client.ImageResources;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Data;
using MiviNor.Client.Infrastructure.Factories;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.View;
using MiviNor.Client.Infrastructure.View_Models.Workbench;
using MiviNor.Client.Infrastructure.ViewModels.DataViewModels;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Common.Core;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.ViewModels
{
    /// <summary>
    /// Side panel tab with the filters of the catalog page being shown. The filters live on the
    /// current tools source; this tab shows them grouped, in the chosen units.
    /// </summary>
    public class FilterSelectionViewModel : SidePanelTabViewModel, ISupportsDataUpdate, IUISerializer
    {
        private readonly IApplicationContext _context;
        private readonly Action<Exception> _exceptionHandler;
        private IList<FiltersGroupViewModel> _filters;
        private Units _unit;
        private string _quickSearchText;
        private bool _isQuickSearchExpanded;
        private SimpleCommand _addOrUpdateFilterCommand;
        private SimpleCommand _removeFilterCommand;
        private SimpleCommand _clearFiltersCommand;
        private SimpleCommand _quickSearchCommand;

        public FilterSelectionViewModel(IApplicationContext context, Action<Exception> exceptionHandler)
        {
            _context = context;
            _exceptionHandler = exceptionHandler;
            _unit = CurrentToolsSourceInfo?.FilterList?.Unit ?? Units.Metric;
        }

        /// <summary>
        /// The tools source of the current assembly page, or null when the page shows no tools.
        /// </summary>
        public static IToolsSourceInfo CurrentToolsSourceInfo =>
            ApplicationObjectsProvider.Instance.Get<IApplicationContext>()?.GetCurrentAssembly()?.Pointer as IToolsSourceInfo;

        public static bool AreThereAnyActiveFilters =>
            CurrentToolsSourceInfo?.FilterList?.SelectedFilters.AnyOpt() ?? false;

        public override string TabHeader => Resource.Filters;

        public override ImageSource Image => StaticImageResource.FilterGrayIcon;

        public override bool IsVisible => CurrentToolsSourceInfo?.CanEditFilters ?? false;

        public IList<FiltersGroupViewModel> Filters
        {
            get { return _filters; }
            private set { SetProperty(ref _filters, value); }
        }

        /// <summary>
        /// The filters, in the current units, that have a value chosen.
        /// </summary>
        public IList<FilterBaseViewModel> ActiveFilters =>
            Filters?.SelectMany(group => group.Items).Where(filter => filter.Filter.IsSelected).ToList();

        public bool ShowEldatixAsteriskRemark => CurrentToolsSourceInfo?.Brand == Brand.Eldatix;

        public Units Unit
        {
            get { return _unit; }
            set
            {
                if (!SetProperty(ref _unit, value))
                    return;
                var filterList = CurrentToolsSourceInfo?.FilterList;
                if (filterList != null)
                    filterList.Unit = value;
                if (Filters != null)
                    foreach (var group in Filters)
                        group.Units = value;
                RaisePropertyChanged(nameof(ActiveFilters));
            }
        }

        public string QuickSearchText
        {
            get { return _quickSearchText; }
            set { SetProperty(ref _quickSearchText, value); }
        }

        public bool IsQuickSearchExpanded
        {
            get { return _isQuickSearchExpanded; }
            set { SetProperty(ref _isQuickSearchExpanded, value); }
        }

        /// <summary>The filter view model given has already taken the new choice; it is selected and the filters are applied again.</summary>
        public SimpleCommand AddOrUpdateFilterCommand => _addOrUpdateFilterCommand ?? (_addOrUpdateFilterCommand = new SimpleCommand(o =>
        {
            ((FilterBaseViewModel)o).IsEnabled = true;
            ApplyFilters();
        }));

        /// <summary>Deselects the filter view model given and applies the filters again.</summary>
        public SimpleCommand RemoveFilterCommand => _removeFilterCommand ?? (_removeFilterCommand = new SimpleCommand(o =>
        {
            ((FilterBaseViewModel)o).Filter.IsSelected = false;
            ApplyFilters();
        }));

        public SimpleCommand ClearFiltersCommand => _clearFiltersCommand ?? (_clearFiltersCommand = new SimpleCommand(o =>
        {
            QuickSearchText = null;
            ClearFilters(o);
            ApplyFilters();
        }));

        public SimpleCommand QuickSearchCommand => _quickSearchCommand ?? (_quickSearchCommand = new SimpleCommand(o => ApplyFilters()));

        public bool SupportsOwnBusyIndicator => false;

        public string WaitMessage => Resource.LoadingData;

        /// <summary>
        /// Rebuilds the groups from the filters of the current tools source.
        /// </summary>
        public void Update()
        {
            // The current assembly's CurrentFilters: the source's own list, else the one fetched for it.
            var filterList = CurrentToolsSourceInfo == null ? null : _context.GetCurrentAssembly().CurrentFilters;
            var filters = DataToViewModelFactory.CreateGroupedFilterListsViewModel(filterList);
            if (filters != null)
                foreach (var group in filters)
                    group.Units = Unit;
            Filters = filters;
            RaisePropertyChanged(nameof(ActiveFilters));
            RaisePropertyChanged(nameof(IsVisible));
        }

        public bool UpdateData(out object messageViewModel, CancellationTokenSource cancellationTokenSource = null)
        {
            messageViewModel = null;
            try
            {
                Update();
                return true;
            }
            catch (Exception exception)
            {
                if (_exceptionHandler == null)
                    throw;
                _exceptionHandler(exception);
                return false;
            }
        }

        public override void RefreshData()
        {
            Update();
        }

        /// <summary>
        /// Clears the choice on every filter of the current tools source.
        /// </summary>
        public void ClearFilters(object parameter)
        {
            CurrentToolsSourceInfo?.FilterList?.ClearSelectionOnAllFilter();
            Update();
        }

        /// <summary>
        /// Blank quick-search text is written as null; then the current assembly refreshes its
        /// tools with the filters.
        /// </summary>
        private void ApplyFilters()
        {
            var assembly = _context.GetCurrentAssembly();
            if (assembly == null)
                return;
            assembly.CurrentFilters.QuickSearchString = QuickSearchText.IsNullOrEmptyOrWhiteSpace() ? null : QuickSearchText;
            assembly.ApplyFilters();
            Update();
        }

        public XElement GetXml()
        {
            return new XElement("Filters",
                new XElement("Unit", Unit),
                (ActiveFilters ?? new List<FilterBaseViewModel>()).Select(filter => filter.GetXml()));
        }
    }
}
