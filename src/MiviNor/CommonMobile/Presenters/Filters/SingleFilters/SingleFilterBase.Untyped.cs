/*
 * Adapts a filter view model into a single selectable filter for the mobile UI. It loads the
 * filter's selectable values into a cached task, tracks which values are selected and whether the
 * user changed the selection, and derives validity and Add/Refresh button visibility from that
 * state. The constructor calls the abstract DownloadSelectableValues, which overrides typically
 * route through DownloadSelectableValuesInternal. That method either builds the values at once or
 * leaves an unstarted task that GetSelectableValues starts on first use. Only string- and
 * decimal-typed selectable-value filters are understood.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using MiviNor.Interface;
using MiviNor.Client.Infrastructure.ViewModels.DataViewModels;
using MiviNor.CommonMobile.Helpers;
using MiviNor.Data;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Interface.ApplicationData;
using MiviNor.MobilePresenters.Models;

namespace MiviNor.CommonMobile.Presenters.Filters.SingleFilters
{
    /// <summary>
    /// Combobox-facing contract layered on the single-filter contract, with property-change
    /// notification for bindings.
    /// </summary>
    public interface IComboboxFilter : ISingleFilterBase, INotifyPropertyChanged
    {
        void SetSelection(ISelectable value, bool isSelected);

        void SetSelectedValues(IEnumerable<ISelectable> selectedValues);

        FilterSelectType FilterSelectType { get; }

        bool SupportsMultiselect { get; }
    }

    /// <summary>
    /// T fixes the concrete filter view model that Filter exposes to subclasses.
    /// </summary>
    public abstract class SingleFilterBase<T> : NotifyPropertyChangedBase,
        ISingleFilterBaseInternal where T : FilterBaseViewModel
    {
        bool _isSelectionChanged;
        protected readonly Brand _brand;
        protected Task<List<ISelectable>> _selectableValuesTask;
        protected List<ISelectable> _selectedValues;

        public SingleFilterBase(T filter, Brand brand)
        {
            _brand = brand;
            Filter = filter;
            Name = Filter.Name;
            // Overrides run before any derived constructor body, so they can rely only on _brand,
            // Filter and Name being set.
            DownloadSelectableValues();
        }

        public bool IsMandatory { get; set; }

        public bool SupportsImages
        {
            get;
            private set;
        }

        internal T Filter
        {
            get;
            private set;
        }

        public string Name { get; internal set; }

        /// <summary>
        /// A task that was created but not yet started counts as not filled, so callers that check
        /// this never block on loading.
        /// </summary>
        public bool SelectableValuesFilled => _selectableValuesTask != null && _selectableValuesTask.IsCompleted;

        protected abstract void DownloadSelectableValues();

        protected virtual void DownloadSelectableValuesInternal<T2>(
    ISelectableValuesProvider<IObjectDisplayInfo<T2>> filter)
        {
            FillSelectedValues(Filter.Filter);

            // When the provider says the values can be read now, they are built synchronously and
            // no background load is needed.
            if (filter.ShouldGetSelectableValues ?? false)
            {
                var result = UpdateSelectableValuesFromFilter(Filter.Filter);
                _selectableValuesTask = TaskHelper.FromResult(result);
                return;
            }

            // The task is deliberately left unstarted; GetSelectableValues starts it on first
            // access. A failure while loading is logged and produces an empty list, so the task
            // still completes normally.
            _selectableValuesTask = new Task<List<ISelectable>>(() =>
            {
                try
                {
                    Filter.LoadItemsCommand.Execute(null);
                    var selectableValues = filter.SelectableValues;
                    return UpdateSelectableValuesFromFilter(Filter.Filter);
                }
                catch (Exception ex)
                {
                    Logger.Log.Error("Error in DownloadSelectableValuesInternal {0}", ex);
                    return new List<ISelectable>();
                }
            });
        }

        public Func<ISelectableObject<IObjectDisplayInfo<String>>, Boolean> FilterPredicate { get; set; }


        protected virtual List<ISelectable> UpdateSelectableValuesFromFilter(IFilterBase filter)
        {
            FillSelectedValues(filter);

            var filterStringTyped = filter as FilterSelectableValues<IObjectDisplayInfo<String>>;
            var filterIntTyped = filter as FilterSelectableValues<IObjectDisplayInfo<Decimal>>;

            List<ISelectable> items = null;

            if (filterStringTyped != null)
            {
	            // FilterPredicate narrows only string-typed filters; decimal-typed values are
	            // never filtered.
	            var selectableItems = FilterPredicate != null
		            ? filterStringTyped.SelectableValues.Where(FilterPredicate)
		            : filterStringTyped.SelectableValues;

	            // Materialising once lets both the cast and the image check enumerate the same
	            // snapshot instead of rerunning the predicate query.
	            var selectableValues = selectableItems as
                    ISelectableObject<IObjectDisplayInfo<String>>[] ?? selectableItems.ToArray();
                items = selectableValues.Cast<ISelectable>().ToList();
                // Images are supported as soon as any one value has a nonzero ImageId.
                SupportsImages = selectableValues.Any(x => x.ObjectData.ImageId != 0);
            }
            else if (filterIntTyped != null)
            {
                items = filterIntTyped.SelectableValues.Cast<ISelectable>().ToList();
                SupportsImages = filterIntTyped.SelectableValues.Any(x => x.ObjectData.ImageId != 0);
            }

            // Reached when the filter is neither string- nor decimal-typed; inside the background
            // task this exception is caught and logged.
            if (items == null)
            {
                throw new InvalidOperationException(String.Format("Filter type '{0}' is not supported", filter.GetType()));
            }

            // Caching the finished list means later GetSelectableValues calls return these items
            // rather than reloading.
            _selectableValuesTask = TaskHelper.FromResult(items);
            return items;
        }

        public virtual void UpdateSelectedValues()
        {
            // Selected values are refreshed only after loading finishes, but the change flag is
            // reset in every case.
            if (SelectableValuesFilled)
            {
                FillSelectedValues(Filter.Filter);
            }

            IsSelectionChanged = false;
        }

        public FilterBaseViewModel BaseFilter => Filter;

        protected virtual void FillSelectedValues(IFilterBase filter)
        {
            var filterStringTyped = filter as FilterSelectableValues<IObjectDisplayInfo<String>>;
            var filterIntTyped = filter as FilterSelectableValues<IObjectDisplayInfo<Decimal>>;

            if (filterStringTyped != null)
            {
                _selectedValues = filterStringTyped.SelectedSelectableValues.Cast<ISelectable>().ToList();
                SupportsImages = filterStringTyped.SelectableValues.Any(x => x.ObjectData.ImageId != 0);
            }
            else if (filterIntTyped != null)
            {
                _selectedValues = filterIntTyped.SelectedSelectableValues.Cast<ISelectable>().ToList();
                // For a "between" operator only the first selected value is kept, e.g. selected
                // [10, 20] becomes [10].
                if (String.Equals(filterIntTyped.Operator, "between", StringComparison.OrdinalIgnoreCase) && _selectedValues.Count > 1)
                {
                    _selectedValues = _selectedValues.Take(1).ToList();
                }
                SupportsImages = filterIntTyped.SelectableValues.Any(x => x.ObjectData.ImageId != 0);
            }
        }

        public virtual System.Lazy<Task<List<ISelectable>>> GetSelectableValues()
        {
            // The Lazy defers starting the load until a caller reads Value. A task already started
            // or finished is returned as it is.
            return new System.Lazy<Task<List<ISelectable>>>(() =>
            {
                if (_selectableValuesTask.Status == TaskStatus.Created)
                {
                    _selectableValuesTask.Start();
                }

                return _selectableValuesTask;
            });
        }

        public virtual List<ISelectable> GetSelectedValues()
        {
            return _selectedValues;
        }

        protected virtual void SetSelectedValuesInternal(IEnumerable<ISelectable> selectedValues)
        {
        }

        /// <summary>
        /// Valid when a non-mandatory filter has an unsaved change, or when loading has finished
        /// and at least one value is selected. SelectableValuesFilled is evaluated first, so
        /// reading Result here does not block.
        /// </summary>
        public virtual bool IsStateValid =>
            (IsSelectionChanged && !IsMandatory) || (SelectableValuesFilled && GetSelectableValues().Value.Result.Any(x => x.IsSelected));

        //Add and Refresh buttons
        public virtual bool AddButtonVisible => IsSelectionChanged && !FilterActive && IsStateValid;

        /// <summary>
        /// Refresh applies to an already active filter and Add to an inactive one; both need a
        /// pending, valid change.
        /// </summary>
        public virtual bool RefreshButtonVisible => IsSelectionChanged && FilterActive && IsStateValid;

        public event Action ApplyFilters;

        public Units Units => Filter.Units;

        protected virtual void OnApplyFilters()
        {
            ApplyFilters?.Invoke();
        }

        protected virtual void SynchronizeSelectedValuesWithDALFilter()
        {
            if (SelectableValuesFilled)
            {
            }
        }

        public virtual void AddOrRefresh()
        {
            // The filter is enabled before ApplyFilters is raised, so handlers already see it as
            // enabled.
            Filter.IsEnabled = true;
            OnApplyFilters();
        }

        public void ComboBoxWasClosed()
        {
            // Closing the combobox applies the filter only when the view model reports an
            // available action.
            if (Filter.IsAnyActionAvailable)
            {
                AddOrRefresh();
            }
        }

        protected virtual bool IsSelectionChanged
        {
            get => _isSelectionChanged; set
            {
                // The setter raises no change notification; SelectionDidChanged notifies the
                // dependent button properties itself.
                if (value != _isSelectionChanged)
                {
                    _isSelectionChanged = value;
                }
            }

        }

        public bool FilterActive { get; set; }

        //Проброс изменения наружу
        protected void SelectionDidChanged()
        {
            // The flag is set before the notifications so bindings re-read visibility against the
            // new state.
            IsSelectionChanged = true;
            OnPropertyChanged(nameof(RefreshButtonVisible));
            OnPropertyChanged(nameof(AddButtonVisible));
        }
    }
}
