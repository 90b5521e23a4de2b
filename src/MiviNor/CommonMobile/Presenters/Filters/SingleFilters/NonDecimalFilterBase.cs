/*
 * Selection-list filters whose values are display infos of TVal, plus a string-typed subclass.
 * Changing a value's selection marks a pending change and flags the filter view model as modified.
 * AddOrRefresh first synchronizes the selected values and then lets the base class enable and
 * apply the filter.
 */
using System.Collections.Generic;
using MiviNor.Client.Infrastructure.ViewModels.DataViewModels;
using MiviNor.Interface;
using Enum = MiviNor.Enumerations.Enum;

namespace MiviNor.CommonMobile.Presenters.Filters.SingleFilters
{
    public class NonDecimalFilterBase : NonDecimalFilterBase<string>
    {
        public NonDecimalFilterBase(FilterSelectableStringValuesViewModel filter, Enum.Brand brand) : base(filter, brand) {}
    }

    public class NonDecimalFilterBase<TVal> : SingleFilterBase<FilterSelectableValuesViewModel<IObjectDisplayInfo<TVal>>, TVal> {
        public void SetSelection(ISelectableObject<IObjectDisplayInfo<TVal>> value, bool isSelected) {
            // True only when the new state differs from the current one: current false and new
            // true gives true == true, a change. Setting the same state again raises no
            // notifications.
            var hasChanged = !value.IsSelected == isSelected;
            value.IsSelected = isSelected;
            if (hasChanged) {
                SelectionDidChanged();
                Filter.IsModifiedPublic = true;
            }
        }

        public void SetSelectedValues(IEnumerable<ISelectableObject<IObjectDisplayInfo<TVal>>> selectedValues) {
            SetSelectedValuesInternal(selectedValues);   
        }

        /// <summary>
        /// Runs from the base constructor, so it runs before any derived constructor body, such as
        /// the one that sets SupportsMultiselect.
        /// </summary>
        protected override void DownloadSelectableValues() {
            DownloadSelectableValuesInternal(Filter);
        }

        public override void AddOrRefresh() {
            SynchronizeSelectedValuesWithDALFilter();
            base.AddOrRefresh();
        }

        public NonDecimalFilterBase(FilterSelectableValuesViewModel<IObjectDisplayInfo<TVal>> filter, Enum.Brand brand) : base(filter, brand) { }
    }
}
