using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Media;
using System.Xml.Linq;
using MiviNor.Client.ImageResources;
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

        public bool SupportsOwnBusyIndicator => false;

        public string WaitMessage => Resource.LoadingData;

        /// <summary>
        /// Rebuilds the groups from the filters of the current tools source.
        /// </summary>
        public void Update()
        {
            var filterList = CurrentToolsSourceInfo?.FilterList;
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

        public XElement GetXml()
        {
            return new XElement("Filters",
                new XElement("Unit", Unit),
                (ActiveFilters ?? new List<FilterBaseViewModel>()).Select(filter => filter.GetXml()));
        }
    }
}
