/*
 * Wraps a filter view model and exposes its selectable and selected values to the UI. The
 * constructor calls DownloadSelectableValues, which sets _selectableValuesTask either to a
 * finished task built from the values already on the filter or to an unstarted loading task.
 * GetSelectableValues starts that task lazily on first use. FillSelectedValues caches the selected
 * values in _selectedValues. A selection change sets IsSelectionChanged, which together with
 * IsStateValid and FilterActive decides whether the add or the refresh button shows. AddOrRefresh
 * enables the filter and raises ApplyFilters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MiviNor.Enumerations.Constants;
using MiviNor.Client.Infrastructure.ViewModels.DataViewModels;
using MiviNor.CommonMobile.Helpers;
using MiviNor.Data;
using MiviNor.Enumerations.Enum;
using MiviNor.Interface;
using MiviNor.Interface.ApplicationData;
using MiviNor.MobilePresenters.Models;

namespace MiviNor.CommonMobile.Presenters.Filters.SingleFilters
{
    public abstract class SingleFilterBase<T,TVal> : NotifyPropertyChangedBase,ISingleFilterBaseInternal,ISingleFilterBase<TVal>
        where T : FilterBaseViewModel
    {
        protected readonly Brand _brand;
        public bool IsMandatory { get; set; }
        public bool SupportsImages {
            get; private set;
        }
        internal T Filter { get; private set;}
        /// <summary>
        /// Null until DownloadSelectableValues runs. It may hold a task still in the Created state,
        /// which only GetSelectableValues starts.
        /// </summary>
        protected Task<List<ISelectableObject<IObjectDisplayInfo<TVal>>>> _selectableValuesTask;
        public string Name { get; internal set; }
        /// <summary>
        /// False while the load task is unstarted or still running.
        /// </summary>
        public bool SelectableValuesFilled { get { return _selectableValuesTask != null && _selectableValuesTask.IsCompleted; } }



        /// <summary>
        /// Selected values are filled first, so they exist before any loading. When
        /// ShouldGetSelectableValues is null or false, the values already on the filter are used
        /// synchronously as a completed task.
        /// </summary>
        protected virtual void DownloadSelectableValuesInternal(ISelectableValuesProvider<IObjectDisplayInfo<TVal>> filter) {
            FillSelectedValues(Filter.Filter);

            if (filter.ShouldGetSelectableValues == null || filter.ShouldGetSelectableValues == false)
            {
                var toRet = UpdateSelectableValuesFromFilter(Filter.Filter);
                _selectableValuesTask = TaskHelper.FromResult(toRet);
                return;
            }
            
            // Created but not started, so the load command runs only when GetSelectableValues
            // first starts this task. Any exception is logged and yields an empty list instead of
            // a faulted task.
            _selectableValuesTask = new Task<List<ISelectableObject<IObjectDisplayInfo<TVal>>>>(() => {
                try {
                    Filter.LoadItemsCommand.Execute(null);
                    var selectableValues = filter.SelectableValues; // Firing getter for both sets of selectable values
                    // This call also replaces _selectableValuesTask with a completed task that
                    // holds the same list.
                    return UpdateSelectableValuesFromFilter(Filter.Filter);
                }
                catch (Exception e) {
                    Logger.Log.Error("Error in DownloadSelectableValuesInternal {0}", e);
                    return new List<ISelectableObject<IObjectDisplayInfo<TVal>>>();
                }
            });
        }


        public Func<ISelectableObject<IObjectDisplayInfo<string>>, bool> FilterPredicate { get; set; }
        /// <summary>
        /// Handles string and decimal selectable filters, and any other filter type throws. Only
        /// the string branch applies FilterPredicate, which defaults to accepting every value. Both
        /// branches set SupportsImages when any value has a nonzero ImageId and store the list as a
        /// completed _selectableValuesTask.
        /// </summary>
        protected virtual List<ISelectableObject<IObjectDisplayInfo<TVal>>> UpdateSelectableValuesFromFilter(IFilterBase filter) {
            FillSelectedValues(filter);
            if (filter is FilterSelectableValues<IObjectDisplayInfo<string>>) {
                var selectableValues = (filter as FilterSelectableValues<IObjectDisplayInfo<string>>).SelectableValues;
                var predicate = FilterPredicate ?? (x => true);
                var selectableValuesEnumerable = selectableValues.Where(predicate).ToArray();
                // Cast throws InvalidCastException for any element that cannot be converted to the
                // TVal element type.
                var selectableValuesFiltered = selectableValuesEnumerable.Cast<ISelectableObject<IObjectDisplayInfo<TVal>>>().ToList();
                SupportsImages = selectableValuesEnumerable.Any(x => x.ObjectData.ImageId != 0);
                _selectableValuesTask = TaskHelper.FromResult(selectableValuesFiltered);
                return selectableValuesFiltered;
            }
            if (filter is FilterSelectableValues<IObjectDisplayInfo<decimal>>) {
                var selectableValuesFiltered = (filter as FilterSelectableValues<IObjectDisplayInfo<decimal>>).SelectableValues.Cast<ISelectableObject<IObjectDisplayInfo<TVal>>>().ToList();
                SupportsImages = (filter as FilterSelectableValues<IObjectDisplayInfo<decimal>>).SelectableValues.Any(x => x.ObjectData.ImageId != 0);
                _selectableValuesTask = TaskHelper.FromResult(selectableValuesFiltered);
                return selectableValuesFiltered;
            }
            throw new InvalidOperationException(string.Format("Filter type '{0}' is not supported", filter.GetType()));
        }

        public virtual void UpdateSelectedValues() {
            // The selection is refreshed only once values have loaded, but the changed flag is
            // cleared either way.
            if (SelectableValuesFilled) {
                FillSelectedValues(Filter.Filter);
            }
            IsSelectionChanged = false;
        }

        public FilterBaseViewModel BaseFilter => Filter;

        /// <summary>
        /// Only string and decimal selectable filters are read; for any other type, _selectedValues
        /// keeps its previous value.
        /// </summary>
        protected virtual void FillSelectedValues(IFilterBase filter) {
            if (filter is FilterSelectableValues<IObjectDisplayInfo<string>>) {
                _selectedValues = ((FilterSelectableValues<IObjectDisplayInfo<string>>)filter).SelectedSelectableValues.Cast<ISelectableObject<IObjectDisplayInfo<TVal>>>().ToList();
                SupportsImages = ((FilterSelectableValues<IObjectDisplayInfo<string>>)filter).SelectableValues.Any(x => x.ObjectData.ImageId != 0);
                return;
            }
            if (filter is FilterSelectableValues<IObjectDisplayInfo<decimal>>) {
                _selectedValues = ((FilterSelectableValues<IObjectDisplayInfo<decimal>>)filter).SelectedSelectableValues.Cast<ISelectableObject<IObjectDisplayInfo<TVal>>>().ToList();
                // With a "between" operator, matched case-insensitively, only the first selected
                // decimal is kept: selections 10 and 20 become just 10.
                if (string.Equals(((FilterBase)filter).Operator, "between", StringComparison.OrdinalIgnoreCase) && _selectedValues.Count > 1) {
                    _selectedValues = _selectedValues.Take(1).ToList();
                }
                SupportsImages = ((FilterSelectableValues<IObjectDisplayInfo<decimal>>)filter).SelectableValues.Any(x => x.ObjectData.ImageId != 0);
            }
        }

        /// <summary>
        /// Each call returns a new Lazy, but all of them share _selectableValuesTask. The field is
        /// read when Value is taken, and only a task still in Created is started, so a running or
        /// finished task is never restarted.
        /// </summary>
        public virtual Lazy<Task<List<ISelectableObject<IObjectDisplayInfo<TVal>>>>> GetSelectableValues() {
            return new Lazy<Task<List<ISelectableObject<IObjectDisplayInfo<TVal>>>>>(() => {
                if (_selectableValuesTask.Status == TaskStatus.Created) {
                    _selectableValuesTask.Start();
                }
                return this._selectableValuesTask;
            });
        }

        protected List < ISelectableObject < IObjectDisplayInfo < TVal >>> _selectedValues;
        /// <summary>
        /// Returns the cached list itself, which a later FillSelectedValues call may replace. It is
        /// null if no fill has matched a filter type.
        /// </summary>
        public virtual List<ISelectableObject<IObjectDisplayInfo<TVal>>> GetSelectedValues() {
            return _selectedValues;
        }


        protected virtual void SetSelectedValuesInternal(IEnumerable<ISelectableObject<IObjectDisplayInfo<TVal>>> selectedValues) {
        }

        /// <summary>
        /// DownloadSelectableValues dispatches to the override from here, before the derived
        /// constructor body has set its own state.
        /// </summary>
        public SingleFilterBase(T filter, Brand brand) {
            _brand = brand;
            Filter = filter;
            Name = Filter.Name;
            DownloadSelectableValues();
        }

        #region Filter logic
       
        protected abstract void DownloadSelectableValues();

        /// <summary>
        /// With no pending change, or for a mandatory filter, the state is valid only if the loaded choices have at least one
        /// selected item. Reading .Result on a finished task does not block.
        /// </summary>
        public virtual bool IsStateValid {
            get {
                // A mandatory filter with a pending change and nothing selected is invalid. A
                // non-mandatory filter with a pending change skips the check and is valid.
                if (!IsSelectionChanged || IsMandatory) {
                    if (SelectableValuesFilled){
                        return GetSelectableValues().Value.Result.Any(x => x.IsSelected);
                    }
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Add shows for a changed, valid filter that is not yet active, and Refresh for the same
        /// case once FilterActive is true, so at most one of them is visible.
        /// </summary>
        public virtual bool AddButtonVisible { get { return IsSelectionChanged && FilterActive == false && IsStateValid; } }

        public virtual bool RefreshButtonVisible { get { return IsSelectionChanged && FilterActive && IsStateValid; } }

        public Units Units => Filter.Units;

        public event Action ApplyFilters;

        protected virtual void OnApplyFilters() {
            if (ApplyFilters != null) {
                ApplyFilters();
            }
        }

        protected virtual void SynchronizeSelectedValuesWithDALFilter() {
            var tmp = SelectableValuesFilled;
        }

        public virtual void AddOrRefresh() {
            Filter.IsEnabled = true;
            OnApplyFilters();
        }

        public void ComboBoxWasClosed() {
            // Closing the combo box applies the filter only when the view model reports an
            // available action.
            if (Filter.IsAnyActionAvailable) {
                AddOrRefresh();
            }
        }

        bool  _isSelectionChanged;
        protected virtual bool IsSelectionChanged {
            get { return _isSelectionChanged;}
            set {
                if (value != _isSelectionChanged) {
                    _isSelectionChanged = value;
                }
            }
        }
        #endregion
        public bool FilterActive { get; set; }
        /// <summary>
        /// The IsSelectionChanged setter raises no notification, so both button-visibility
        /// properties are announced here.
        /// </summary>
        protected void SelectionDidChanged() {
            IsSelectionChanged = true;
            OnPropertyChanged("RefreshButtonVisible");
            OnPropertyChanged("AddButtonVisible");
        }
    }
}
