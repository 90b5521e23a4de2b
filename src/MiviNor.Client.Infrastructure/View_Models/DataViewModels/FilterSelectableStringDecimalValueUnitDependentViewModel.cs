/*
 * Mirrors another filter view model onto this one when units change. It copies the enabled flag
 * and requests a selectable-values refresh if none was requested yet. Under a lock, it rebuilds
 * the selectable values from the other filter, then converts the underlying unit-dependent filter
 * and finally copies the modified flag.
 */
using MiviNor.Client.Infrastructure.ViewModels.DataViewModels;
using MiviNor.Data;
using MiviNor.Enumerations.Constants;

namespace MiviNor.Client.Infrastructure.View_Models.DataViewModels
{
    public class FilterSelectableStringDecimalValueUnitDependentViewModel :
        FilterSelectableStringValuesViewModel,
        IFilterDecimalViewModel
    {
        public FilterSelectableStringDecimalValueUnitDependentViewModel(
            FilterStringDecimalValueUnitDependent<string> filterSelectableValues) : base(filterSelectableValues)
        {
        }

        public void UpdateFromOtherFilter(Units toUnits, FilterBaseViewModel otherFilter)
        {
            IsEnabled = otherFilter.IsEnabled;
            FilterStringDecimalValueUnitDependent<string> otherFilterT =
                otherFilter.Filter as FilterStringDecimalValueUnitDependent<string>;
            FilterStringDecimalValueUnitDependent<string> thisFilterT =
                Filter as FilterStringDecimalValueUnitDependent<string>;

            // If either filter is not the unit-dependent string type, only IsEnabled has been
            // copied and nothing else changes.
            if (otherFilterT == null || thisFilterT == null)
            {
                return;
            }

            ForceSelectableValuesUpdate();
            UpdateFiltersOnUnitChange(otherFilter);

            thisFilterT.UpdateFilterUnitChange(toUnits, otherFilterT);
            // Assigned after the conversion, so the final flag matches the other filter whatever
            // the conversion set.
            IsModified = otherFilter.IsModified;
        }

        private void ForceSelectableValuesUpdate()
        {
            // Only a null request becomes true, so an explicit false stays false and no rebuild
            // follows.
            if (ShouldGetSelectableValues != null)
            {
                return;
            }

            ShouldGetSelectableValues = true;
        }

        private void UpdateFiltersOnUnitChange(FilterBaseViewModel otherFilter)
        {
            // The check and reset happen inside the lock, so callers sharing it cannot both pass
            // the check and rebuild twice.
            lock (_selectableValuesLock)
            {
                if (ShouldGetSelectableValues.HasValue)
                {
                    if (ShouldGetSelectableValues.Value && SelectableValuesHaveToBeUpdated)
                    {
                        // Cleared before rebuilding, so one request yields one rebuild.
                        ShouldGetSelectableValues = false;
                        UpdateFilterSelectableValues(otherFilter.Filter);
                        FilterStringDecimalValueUnitDependent<string> filterT =
                            Filter as FilterStringDecimalValueUnitDependent<string>;
                        if (filterT != null)
                        {
                            // Values rebuilt from the other filter are marked as complete.
                            filterT.ValuesInformationIsPartial = false;
                        }
                    }
                }
            }
        }
    }
}
