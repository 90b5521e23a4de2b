/*
 * Builds filter objects from a units-based filter description and its filter information, choosing
 * the concrete class from the select type, special type, property type and units. CreateFilter
 * dispatches to one of three builders, which construct the filter and, where values are available,
 * fill its selectable items through UpdateSelectableValues. CreateFilter then sets IsSelected from
 * IsActive. Copy duplicates a filter through a constructor that takes the filter itself.
 */
using MiviNor.Common.Core;
using MiviNor.DataContractsInterface.Filters;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Oav;
using MiviNor.Interface.ApplicationData;
using System;
using System.Collections.Generic;
using System.Linq;
// ReSharper disable PossibleInvalidOperationException

namespace MiviNor.Data
{
    /// <summary>
    /// The Filter factory overload used for the different operations and filter types
    /// </summary>
    public static class FilterFactory
    {
        #region Filter Creation
        
        /// <summary>
        /// Creates the Filter
        /// </summary>
        public static IFilterBase CreateFilter(IUnitsBasedFilter unitBaseFilter, IFilterInformation<IUnitsBasedFilter> filterInformation, Units compatibleUnit = Units.None)
        {
            IFilterBase newFilter = null;

            // Between gives a FilterDecimal, ShowCount a selectable decimal filter, and the
            // equality, list and bound types one of the string filters; any other select type
            // leaves the result null.
            switch (filterInformation.SelectType)
            {
                case FilterSelectType.Between:
                    newFilter = CreateDecimalFilter(unitBaseFilter, filterInformation);
                    break;
                case FilterSelectType.ShowCount:
                    newFilter = CreateSelectableDecimalFilter(unitBaseFilter, filterInformation);
                    break;
                case FilterSelectType.Equals:
                case FilterSelectType.InList:
                case FilterSelectType.LessThanOrEqual:
                case FilterSelectType.GreaterThanOrEqual:
                    newFilter = CreateStringFilter(unitBaseFilter, filterInformation);
                    break;

            }

            //Sets the selection from the filter information
            if (newFilter != null)
            {
                // Applied to every filter built here, so IsSelected matches IsActive whichever
                // constructor was used.
                newFilter.IsSelected = filterInformation.IsActive;
            }

            return newFilter;
        }

        private static IFilterBase CreateDecimalFilter(IUnitsBasedFilter unitBaseFilter, IFilterInformation<IUnitsBasedFilter> filterInformation)
        {
            // Built with null selectable values; only the low/high range and the current numeric
            // values are passed, and no items are filled in here.
            return new FilterDecimal(unitBaseFilter.Name, filterInformation.Operations, filterInformation.CurrentOperator, filterInformation.IsHidden, unitBaseFilter.FilterPropertyId
                                        , unitBaseFilter.LowValue
                                        , unitBaseFilter.HighValue
                                        , unitBaseFilter.CurrentValueInformation.DenullOpt().Select(cvi => cvi.NumericValue).ToList()
                                        , unitBaseFilter.Units, null
                                        , unitBaseFilter.ValuesInformationIsPartial
                                        , filterInformation.IsActive
                    );
        }

        /// <summary>
        /// Property types whose values get a FilterStringValueDescriptionPairs&lt;decimal&gt; with
        /// Units.None in CreateStringFilter, checked before the units test.
        /// </summary>
        private static readonly List<PropertyType> __numericPropertyTypes = new List<PropertyType>
        {
            PropertyType.Illustration, 
            PropertyType.Scaled, 
            PropertyType.Thickness
        };

        private static IFilterBase CreateSelectableDecimalFilter(IUnitsBasedFilter unitBaseFilter, IFilterInformation<IUnitsBasedFilter> filterInformation)
        {
            FilterDecimalSelectable newFilter;

            // Offering Equals switches to the multi-select class with a fixed operator list in
            // place of the source's operations; Dimensional properties show the approximate-equal
            // sign instead of "=".
            if (filterInformation.Operations.Contains(FilterSelectType.Equals.ToString()))
            {
                List<string> filterOperators;
                if (filterInformation.SpecialType.Equals(PropertySpecialType.Dimensional))
                {
                    filterOperators = new List<string> { "≈", "<=", ">=", "between" };
                }
                else
                {
                    filterOperators = new List<string> { "=", "<=", ">=", "between" };
                }

                newFilter = new FilterDecimalMultiSelectable(unitBaseFilter.Name, filterOperators, filterInformation.CurrentOperator, filterInformation.IsHidden, unitBaseFilter.FilterPropertyId
                        , unitBaseFilter.LowValue
                        , unitBaseFilter.HighValue
                        , unitBaseFilter.CurrentValueInformation.DenullOpt().Select(cvi => cvi.NumericValue).ToList()
                        , unitBaseFilter.Units, null
                        , unitBaseFilter.ValuesInformationIsPartial
                        , filterInformation.IsActive
                    );
            }
            else
            {
                // Without Equals the source's operations are passed through unchanged.
                newFilter = new FilterDecimalSelectable(unitBaseFilter.Name, filterInformation.Operations, filterInformation.CurrentOperator, filterInformation.IsHidden, unitBaseFilter.FilterPropertyId
                        , unitBaseFilter.LowValue
                        , unitBaseFilter.HighValue
                        , unitBaseFilter.CurrentValueInformation.DenullOpt().Select(cvi => cvi.NumericValue).ToList()
                        , unitBaseFilter.Units, null
                        , unitBaseFilter.ValuesInformationIsPartial
                        , filterInformation.IsActive
                    );
            }

            // Both classes are constructed with null items and get filled only when the source has
            // values, so a filter without ValuesInformation holds no items.
            if (unitBaseFilter.ValuesInformation != null)
            {
                newFilter.UpdateSelectableValues(unitBaseFilter);
            }

            return newFilter;
        }

        private static IFilterBase CreateStringFilter(IUnitsBasedFilter unitBaseFilter, IFilterInformation<IUnitsBasedFilter> filterInformation)
        {
            // Without values a visible filter is not built and CreateFilter returns null; a hidden
            // one is still built.
            if (unitBaseFilter.ValuesInformation == null && !filterInformation.IsHidden)
                return null;
            // Only Unknown and WorkpieceMaterialControl are handled; any other special type,
            // Dimensional included, throws.
            switch (filterInformation.SpecialType)
            {
                case PropertySpecialType.Unknown:
                    // Order matters: the numeric property types win over the units test, so such a
                    // property gets a decimal filter with Units.None even when it has length
                    // units.
                    if (__numericPropertyTypes.Contains(unitBaseFilter.PropertyType))
                    {
                        var newFilter = new FilterStringValueDescriptionPairs<decimal>(unitBaseFilter.Name,
                            unitBaseFilter.FilterPropertyId, null, filterInformation.SelectType, unitBaseFilter.ValuesInformationIsPartial,
                            filterInformation.IsHidden, filterInformation.IsActive, Units.None);
                        newFilter.UpdateSelectableValues(unitBaseFilter);
                        return newFilter;
                    }
                    else if (unitBaseFilter.Units != Units.None &&
                              unitBaseFilter.Units != Units.Piece)
                    {
                        var newFilter = new FilterStringDecimalValueUnitDependent<string>(unitBaseFilter.Name,
                            unitBaseFilter.FilterPropertyId, null, filterInformation.SelectType, unitBaseFilter.ValuesInformationIsPartial, 
                            filterInformation.IsHidden, filterInformation.IsActive, unitBaseFilter.Units);
                        newFilter.UpdateSelectableValues(unitBaseFilter);
                        return newFilter;
                    }
                    
                    // Properties with Units None or Piece fall through to a plain string filter
                    // that also carries the image id and tooltip.
                    var stringFilter = new FilterStringValueDescriptionPairs<string>(unitBaseFilter.Name,
                        unitBaseFilter.FilterPropertyId, null, filterInformation.SelectType, unitBaseFilter.ValuesInformationIsPartial, 
                        filterInformation.IsHidden, filterInformation.IsActive,
                         unitBaseFilter.Units,
                        unitBaseFilter.ImageId, unitBaseFilter.ToolTip);
                    stringFilter.UpdateSelectableValues(unitBaseFilter);
                    return stringFilter;
                case PropertySpecialType.WorkpieceMaterialControl:
                    var filterWpm = new FilterStringValueDescriptionPairsWorkpieceMaterial(unitBaseFilter.Name,
                        unitBaseFilter.FilterPropertyId, null, filterInformation.SelectType, unitBaseFilter.ValuesInformationIsPartial, 
                        filterInformation.IsHidden, filterInformation.IsActive);
                    filterWpm.UpdateSelectableValues(unitBaseFilter);
                    return filterWpm;
                default:
                    throw new ArgumentOutOfRangeException(nameof(PropertySpecialType));
            }
        }

        #endregion Filter Creation

        /// <summary>
        /// Copy all the items by invoking a constructor overloaded to take an "IFilter" in.
        /// </summary>
        public static IFilterBase Copy(IFilterBase filter)
        {
            // Needs a public constructor on the filter's runtime type that accepts that filter,
            // otherwise Activator throws MissingMethodException; a null filter throws at GetType.
            return Activator.CreateInstance(filter.GetType(), filter) as IFilterBase;
        }
    }
}
