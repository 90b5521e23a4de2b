/*
 * Builds the view model for a filter data object by testing the filter's runtime type against a
 * fixed sequence of data types and handing it, cast to the matched type, to a private helper that
 * calls that view model's constructor. No state is kept between calls, so each call returns a
 * fresh view model, or null when nothing matches.
 */
using MiviNor.Client.Infrastructure.View_Models.DataViewModels;
using MiviNor.Data;
using MiviNor.Interface.ApplicationData;

namespace MiviNor.Client.Infrastructure.ViewModels.DataViewModels
{
    /// <summary>
    /// Maps each filter data type to its view model. The first matching check wins, so the order of
    /// the checks decides the result.
    /// </summary>
    public static class FilterViewModelFactory
    {
        public static readonly string FilterEnabledString = "FilterEnabled";
        public static readonly string FiltersString = "Filters";

        public static FilterBaseViewModel CreateFilterViewModel(IFilterBase filter)
        {
            // FilterDecimal is tested first, so any filter of that type gets
            // FilterDecimalViewModel, whatever later checks it would also pass.
            var filterDecimalNonSelect = filter as FilterDecimal;
            if (filterDecimalNonSelect != null)
            {
                return CreateFilterDecimalViewModel(filterDecimalNonSelect);
            }
            // Checked before FilterDecimalSelectable, so a multi-selectable filter that is also a
            // FilterDecimalSelectable gets the multi-select view model, not the range one.
            if (filter is FilterDecimalMultiSelectable filterDecimalMultiSelectable && filterDecimalNonSelect == null)
            {
                // Yields FilterDecimalMultiSelectableViewModel; the selectable-values logic of
                // FilterDecimalSelectableViewModel subscribes to list changes only for this filter
                // type.
                return CreateFilterMultiSelectableDecimalValuesViewModel(filterDecimalMultiSelectable);
            }
            if (filter is FilterDecimalSelectable filterWithRange && filterDecimalNonSelect == null)
            {
                // The range view model's constructor also sets the first entry of Operations as
                // the operator when none is set, and shows the high bound only for a range
                // operator.
                return CreateFilterRangeViewModel(filterWithRange);
            }
            // The specialised types are checked before the generic value-description pairs, so a
            // filter matching both gets the specialised view model.
            if (filter is FilterStringValueDescriptionPairsWorkpieceMaterial selectableValuesWorkpieceMaterial)
            {
                return CreateFilterWorkpieceMaterialViewModel(selectableValuesWorkpieceMaterial);
            }
            if (filter is FilterStringDecimalValueUnitDependent<string> filterStringDecimalValueUnitDependent)
            {
                return CreateFilterStringDecimalValueUnitDependentViewModel(filterStringDecimalValueUnitDependent);
            }
            // Pairs typed on decimal and on string are separate checks, and each yields a view
            // model of the matching element type.
            if (filter is FilterStringValueDescriptionPairs<decimal> selectableValuesDecimal)
            {
                return CreateFilterSelectableDecimalValuesViewModel(selectableValuesDecimal);
            }
            if (filter is FilterStringValueDescriptionPairs<string> simpleSelectableValues)
            {
                return CreateFilterSelectableStringValuesViewModel(simpleSelectableValues);
            }

            // Unrecognised filter types yield null, so callers must handle it.
            return null;
        }

        private static FilterBaseViewModel CreateFilterSelectableStringValuesViewModel(FilterStringValueDescriptionPairs<string> filterSelectableValues)
        {
            return new FilterSelectableStringValuesViewModel(filterSelectableValues);
        }

        private static FilterBaseViewModel CreateFilterStringDecimalValueUnitDependentViewModel(FilterStringDecimalValueUnitDependent<string> filterSelectableValues)
        {
            return new FilterSelectableStringDecimalValueUnitDependentViewModel(filterSelectableValues);
        }

        private static FilterBaseViewModel CreateFilterSelectableDecimalValuesViewModel(FilterStringValueDescriptionPairs<decimal> filterSelectableValues)
        {
            return new FilterSelectableDecimalValuesViewModel(filterSelectableValues);
        }


        private static FilterBaseViewModel CreateFilterMultiSelectableDecimalValuesViewModel(FilterDecimalMultiSelectable filterSelectableValues)
        {
            return new FilterDecimalMultiSelectableViewModel(filterSelectableValues);
        }

        private static FilterBaseViewModel CreateFilterWorkpieceMaterialViewModel(FilterStringValueDescriptionPairsWorkpieceMaterial filterSelectableValues)
        {
            return new FilterWorkpieceMaterialViewModel(filterSelectableValues);
        }

        private static FilterBaseViewModel CreateFilterRangeViewModel(FilterDecimalSelectable filterDecimal)
        {
            // Construction applies the filter's Value and HighValue without setting IsModified, so
            // a new view model starts unmodified.
            return new FilterRangeViewModel(filterDecimal);
        }

        private static FilterBaseViewModel CreateFilterDecimalViewModel(FilterDecimal filterDecimalNonSelect)
        {
            // The non-selectable decimal filter is wrapped here, never in the selectable or range
            // view models.
            return new FilterDecimalViewModel(filterDecimalNonSelect);
        }
    }
}
