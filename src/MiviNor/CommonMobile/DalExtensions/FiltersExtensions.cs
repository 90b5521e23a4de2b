/*
 * Extension methods that read and rewrite the selection state of grouped product filters. Saved
 * FilterItem entries are applied back onto live filters, either in bulk or for one property. When
 * a filter exists in both metric and inch form, the selection is moved to whichever unit is
 * requested, picking the nearest selectable value or converting numbers. SvAdapter gives one view
 * over string, decimal and material selectable values, so the same loops work for every filter
 * kind. The remaining helpers ask the remote service for fresh values and counts, restore which
 * groups are expanded, and remove duplicate or empty filters and groups.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiviNor.Client.ServicesInterface.Remote;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.Common.Core.Helpers;
using MiviNor.Data;
using MiviNor.DataContracts;
using MiviNor.DataContractsInterface.Filters;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Pub;
using MiviNor.Interface;
using MiviNor.Interface.ApplicationData;
using MiviNor.WPFControls.Converters;
using MiviNor.Common.Helpers;

namespace MiviNor.CommonMobile.DalExtensions
{
    public static class FiltersExtensions
    {
        private static readonly MaterialDescriptionToShortDescriptionConverter _converter = new MaterialDescriptionToShortDescriptionConverter();

        /// <summary>
        /// Number of decimal places used whenever a FilterDecimal value is rounded here, both when
        /// restoring values and when converting units. With 5, a value of 1.2345678 becomes
        /// 1.23457. It is a mutable static, so a change affects every later call.
        /// </summary>
        public static int FilterDecimalRoundDigits = 5;

        /// <summary>
        /// Returns true when there is no value list at all, and false when the list exists but is
        /// empty. Otherwise it returns false only when at least one value is selected and the
        /// number selected equals the number of values. For example, 3 values with 3 selected gives
        /// false, and 3 values with 1 selected gives true.
        /// </summary>
        private static bool AreValuesLoaded<T>(this FilterSelectableValues<IObjectDisplayInfo<T>> filterValues)
        {
            if (filterValues?.SelectableValues == null)
            {
                return true;
            }
            if (!filterValues.SelectableValues.Any())
            {
                return false;
            }
            return !(filterValues.SelectedSelectableValues.Any() && filterValues.SelectableValues.Count == filterValues.SelectedSelectableValues.Count);
        }

        /// <summary>
        /// Dispatches to the generic check for string and decimal value filters and for the
        /// workpiece material filter. Any other filter type throws InvalidOperationException, so a
        /// caller must only pass these kinds.
        /// </summary>
        public static bool AreValuesLoaded(this IFilterBase filter)
        {
            switch (filter) 
            {
                case FilterSelectableValues<IObjectDisplayInfo<string>> filterString : return filterString.AreValuesLoaded();
                case FilterSelectableValues<IObjectDisplayInfo<decimal>> filterDec : return filterDec.AreValuesLoaded();
                case FilterStringValueDescriptionPairsWorkpieceMaterial filterMat : return filterMat.AreValuesLoaded();
                default :throw new InvalidOperationException($"filter type '{filter.GetType()}' is unknown");
            }
        }

        /// <summary>
        /// Decimal multi-select filters with the SelectOr operator return "=" as the operator, otherwise returns filter.Operator
        /// </summary>
        /// <param name="filter"></param>
        /// <returns></returns>
        public static string JsonOperator(this IFilterBase filter)
        {
            // Only a FilterDecimalMultiSelectable whose operator is the SelectOr name is rewritten
            // to "="; every other filter keeps its operator. For example, a multi-select filter
            // with operator "between" still returns "between".
            return filter is FilterDecimalMultiSelectable? filter.Operator == FilterSelectType.SelectOr.ToString() ? "=" : filter.Operator : filter.Operator;
        }

        /// <summary>
        /// Wraps exactly one selectable value of string, decimal or material type. Every member
        /// picks its source by checking which wrapped field is non-null, in that order. Setting
        /// IsSelected writes through to the wrapped object, so changes made through a new adapter
        /// stay on the filter.
        /// </summary>
        public class SvAdapter
        {
            private readonly ISelectableObject<IObjectDisplayInfo<string>> _selValString;
            private readonly ISelectableObject<IObjectDisplayInfo<decimal>> _selValDec;
            private readonly ISelectableObject<IObjectDisplayInfo<IMaterialInfo>> _selValMat;
            /// <summary>
            /// Used only for decimal values. It keeps at most five decimal places and drops
            /// trailing zeros, so 6.50 shows as "6.5" and 0.1234567 shows as "0.12346". It is
            /// replaced when the value carries its own DisplayFormat.
            /// </summary>
            private readonly string _displayFormat = "{0:0.#####}";

            public bool IsSelected
            {
                // Only one field is ever set by a constructor, so the getter's order and the
                // setter's different order reach the same object.
                get { return _selValString != null ? _selValString.IsSelected : _selValDec != null ? _selValDec.IsSelected : _selValMat.IsSelected; }
                set 
                {
                    if (_selValString != null) _selValString.IsSelected = value;
                    else if (_selValMat != null) _selValMat.IsSelected = value;
                    else _selValDec.IsSelected = value;
                }
            }

            /// <summary>
            /// A missing count on the wrapped data is reported as 0.
            /// </summary>
            public int Count => _selValString != null ? _selValString.ObjectData.Count ?? 0 : _selValDec != null ? _selValDec.ObjectData.Count ?? 0 :  _selValMat.ObjectData.Count ?? 0;

            /// <summary>
            /// Material values have no DisplayText here; their Description is shown instead.
            /// </summary>
            public string DisplayText => _selValString != null ? _selValString.ObjectData.DisplayText : _selValDec != null ? _selValDec.ObjectData.DisplayText : _selValMat.ObjectData.Value.Description;

            /// <summary>
            /// Material values always report image id 0.
            /// </summary>
            public int ImageId => _selValString != null ? _selValString.ObjectData.ImageId : _selValDec != null ? _selValDec.ObjectData.ImageId : 0;

            /// <summary>
            /// This is the string that saved filter state is compared against. Strings are returned
            /// as is, decimals are formatted with _displayFormat, and materials give their
            /// GroupName. A saved decimal must therefore be written in the same format to match.
            /// </summary>
            public string Value => _selValString != null ? _selValString.ObjectData.Value : _selValDec != null ? string.Format(_displayFormat, _selValDec.ObjectData.Value) : _selValMat.ObjectData.Value.GroupName;

            /// <summary>
            /// Null for string and material adapters. The nearest-value search treats such entries
            /// as never closest.
            /// </summary>
            public decimal? DecimalValue => _selValDec?.ObjectData.Value;

            public SvAdapter(ISelectableObject<IObjectDisplayInfo<string>> selectableValue)
            {
                _selValString = selectableValue ?? throw new ArgumentNullException(nameof(selectableValue));
            }

            public SvAdapter(ISelectableObject<IObjectDisplayInfo<decimal>> selectableValue)
            {
                _selValDec = selectableValue ?? throw new ArgumentNullException(nameof(selectableValue));
                // The display format is only taken over when the data is the concrete
                // ObjectDisplayInfo<decimal>; other implementations keep the default format.
                var info = selectableValue.ObjectData as ObjectDisplayInfo<decimal>;
                if (info != null)
                {
                    _displayFormat = info.DisplayFormat;
                }
            }

            public SvAdapter(ISelectableObject<IObjectDisplayInfo<IMaterialInfo>> selectableValue)
            {
                _selValMat = selectableValue ?? throw new ArgumentNullException(nameof(selectableValue));
            }
        }

        /// <summary>
        /// A lazy iterator, so nothing runs until it is enumerated, and each enumeration creates
        /// new adapters. The first provider type whose SelectableValues is non-null wins. If a
        /// provider type matches but has a null list, the later type checks still run, and a filter
        /// that matches none of them yields an empty sequence.
        /// </summary>
        public static IEnumerable<SvAdapter> GetSelectableValues(this IFilterBase filter)
        {
            if (filter is ISelectableValuesProvider<IObjectDisplayInfo<string>> filterString && filterString.SelectableValues != null)
            {
                foreach (var it in filterString.SelectableValues)
                {
                    yield return new SvAdapter(it);
                }
            }
            else if (filter is ISelectableValuesProvider<IObjectDisplayInfo<decimal>> filterDec && filterDec.SelectableValues != null)
            {
                foreach (var it in filterDec.SelectableValues)
                {
                    yield return new SvAdapter(it);
                }
            }
            else if (filter is ISelectableValuesProvider<IObjectDisplayInfo<IMaterialInfo>> filterMat && filterMat.SelectableValues != null)
            {
                foreach (var it in filterMat.SelectableValues)
                {
                    yield return new SvAdapter(it);
                }
            }
        }

        /// <summary>
        /// Asks the tool product service for values and counts of a single property under the given
        /// node, sending a new GroupedFilters built from the current filters. Units are fixed to
        /// None, and the other query arguments are left empty or None. Each returned filter is then
        /// merged into the existing filter with the same property id, if that filter accepts
        /// updated values.
        /// </summary>
        public static void RequestFilterValuesAndCounts(this IGroupedFilters filters, long? nodeId, PropId propertyId, IApplicationSettings applicationSettings, IMiviNorClient miviNorClient)
        {
            const Units units = Units.None;
            var modifiedFilters = miviNorClient.ToolProductServiceClient.GetFilterValuesAndCounts(
                applicationSettings,
                new GroupedFilters(filters, false, units),
                units,
                nodeId, 
                null, 
                null, 
                AssemblyItemGroup.None, 
                AssemblyToolItemSide.None, 
                null, 
                null, 
                new List<PropId> { propertyId }).UnitsBasedFilterList.ToList();

            modifiedFilters.ForEach(
                unitBasedFilter =>
                {
                    // Add selectable values to existing 
                    if (filters.FlatFilters.SingleOrDefault(existingFilter => existingFilter.FilterPropertyId == unitBasedFilter.FilterPropertyId) is IUpdatesSelectableValues updatesSelectableVals)
                    {
                        updatesSelectableVals.UpdateSelectableValues(unitBasedFilter);
                    }
                });
        }

        /// <summary>
        /// Finds the other-unit twin of a metric or inch filter. It locates the filter entry whose
        /// units-based list contains the given property id and returns the first sibling with a
        /// different id. It returns null for other units, when the filter is not found, or when it
        /// has no sibling.
        /// </summary>
        public static IFilterBase GetPartnerFilter(this IGroupedFilters gf, IFilterBase filter)
        {
            if (filter.Units != Units.Inch && filter.Units != Units.Metric)
            {
                return null;
            }
            foreach (var g in gf)
            {
                foreach (var fi in g.Filters)
                {
                    if (fi.UnitsBasedFilters.Any(f => f.FilterPropertyId == filter.FilterPropertyId))
                    {
                        return fi.UnitsBasedFilters.FirstOrDefault(f => f.FilterPropertyId != filter.FilterPropertyId);
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Serializable snapshot of one filter's state, keyed by PropertyId. Value holds one or
        /// more values as strings, and Value2 holds the upper bound of a range. Operation is "=",
        /// "~", "Ɍ" or "R" for ranges, or a comparison operator passed on unchanged.
        /// </summary>
        public class FilterItem
        {
            public FilterItem()
            {
            }
            public string Operation { get; set; }
            public PropId PropertyId { get; set; }
            public string[] Value { get; set; }
            public string Value2 { get; set; }
        }
        /// <summary>
        /// Restores a saved state onto every units-based filter. A filter with a saved item is
        /// selected and given its values; a filter without one is deselected. Afterwards, when a
        /// filter has both a metric and an inch decimal twin and only the twin in the other unit is
        /// selected, the selection is moved to the requested units. Nothing happens if either input
        /// is empty.
        /// </summary>
        public static void UpdateFiltersWithFilterItems(this IGroupedFilters filtersToBeUpdated, FilterItem[] filterStateSource, Units units)
        {
            if (filtersToBeUpdated.Any() && filterStateSource != null && filterStateSource.Any())
            {
                // ToDictionary throws ArgumentException if the saved state holds two items with
                // the same PropertyId.
                var fsDict = filterStateSource.ToDictionary(x => x.PropertyId, x => x);
                foreach (var grp in filtersToBeUpdated)
                {
                    foreach (var flt in grp.Filters)
                    {

                        // These two are collected while walking the units-based filters, so the
                        // unit move below can run once the whole filter has been processed.
                        FilterDecimalSelectable metricFilter = null;
                        FilterDecimalSelectable inchFilter = null;
                        foreach (var u in flt.UnitsBasedFilters)
                        {
                            var filterDec = u as FilterDecimalSelectable;
                            if (filterDec != null)
                            {
                                if (filterDec.Units == Units.Metric) metricFilter = filterDec;
                                if (filterDec.Units == Units.Inch) inchFilter = filterDec;
                            }

                            if (fsDict.ContainsKey(u.FilterPropertyId))
                            {
                                var fsFilter = fsDict[u.FilterPropertyId];
                                u.IsSelected = true;
                                u.AreValuesLoaded();

                                if (filterDec != null)
                                {
                                    // Every decimal filter needs at least one value. The first
                                    // value is parsed up front because the range and single-value
                                    // branches use it, and a parse failure is rethrown as
                                    // FormatException naming the filter id.
                                    if (!fsFilter.Value.Any())
                                    {
                                        throw new Exception($"No value for filter id={filterDec.FilterPropertyId}");
                                    }

                                    decimal valDec;
                                    try
                                    {
                                        valDec = fsFilter.Value[0].ToDecimal();
                                    }
                                    catch (Exception e)
                                    {
                                        throw new FormatException($"Cannot convert value {fsFilter.Value[0]} for filter id = {filterDec.FilterPropertyId} ", e);
                                    }

                                    // Only a multi-select decimal filter with "=" or "~" becomes
                                    // an OR selection over all saved values. Its values are
                                    // matched with a tolerance of 0.000001 rather than exact
                                    // equality, so a saved 6.5 selects a list value of 6.5000004.
                                    // Every value not matched is deselected.
                                    if (filterDec is FilterDecimalMultiSelectable multiSelFilterDec && (fsFilter.Operation == "=" || fsFilter.Operation == "~"))
                                    {
                                        List<decimal> valDecList;
                                        try
                                        {
                                            valDecList = fsFilter.Value.Select(v => v.ToDecimal()).ToList();
                                        }
                                        catch (Exception e)
                                        {
                                            throw new FormatException($"Cannot convert values {fsFilter.Value.Aggregate((s1, s2) => s1 + ", " + s2)} for filter id = {filterDec.FilterPropertyId} "
                                              , e);
                                        }

                                        filterDec.SetOperator(FilterSelectType.SelectOr.ToString());
                                        foreach (var selectableValue in multiSelFilterDec.SelectableValues)
                                        {
                                            selectableValue.IsSelected = valDecList.Any(v => Math.Abs(v - selectableValue.ObjectData.Value) < (decimal) 0.000001);
                                        }
                                    }
                                    // Proper range operator has form ~Ɍ6.5~ and old range operator is '6.0R7.0' for some reason..
                                    else if (fsFilter.Operation == "Ɍ" || fsFilter.Operation.ToUpper() == "R")
                                    {
                                        filterDec.SetOperator("between");
                                        filterDec.Value = valDec;
                                        try
                                        {
                                            filterDec.HighValue = fsFilter.Value2.ToDecimal();
                                        }
                                        catch (Exception e)
                                        {
                                            throw new FormatException($"Cannot convert high value {fsFilter.Value2} for filter id = {filterDec.FilterPropertyId} ", e);
                                        }
                                    }
                                    else
                                    {
                                        // "~" is stored on the filter as "≈"; every other operator
                                        // is passed to SetOperator unchanged.
                                        var op = fsFilter.Operation;
                                        if (op == "~")
                                        {
                                            op = "≈";
                                        }
                                        filterDec.SetOperator(op);
                                        filterDec.Value = valDec;
                                    }

                                    // A FilterDecimal always ends with the first saved value
                                    // rounded to FilterDecimalRoundDigits. In the range case this
                                    // replaces the low value that was just set; for example,
                                    // 6.1234567 becomes 6.12346.
                                    if (filterDec is FilterDecimal)
                                    {
                                        filterDec.Value = Math.Round(valDec, FilterDecimalRoundDigits);
                                    }
                                }
                                else
                                {
                                    // For insert sizes, a saved value is dropped when it starts
                                    // with another saved value and is longer. For example, ["12",
                                    // "1204"] becomes ["12"]. The pruned array replaces Value on
                                    // the caller's FilterItem.
                                    if (u.FilterPropertyId == PropId.InsertSize)
                                    {
                                        List<string> selectedValues = new List<string>();
                                        foreach (string sv in fsFilter.Value)
                                        {
                                            if (!fsFilter.Value.Any(x => sv.StartsWith(x) && sv.Length > x.Length))
                                                selectedValues.Add(sv);
                                        }

                                        fsFilter.Value = selectedValues.ToArray();
                                    }
                                    // Selection compares strings with SvAdapter.Value, so decimals
                                    // match only in the adapter's display format and materials
                                    // match on GroupName.
                                    foreach (var sv in u.GetSelectableValues())
                                    {
                                        sv.IsSelected = fsFilter.Value.Contains(sv.Value); // works for any type
                                    }
                                }
                            }
                            else
                            {
                                u.IsSelected = false;
                            }
                        }

                        if (metricFilter != null && inchFilter != null)
                        {
                            // The requested units are inch, but only the metric twin was restored.
                            // The inch twin takes the metric operator first, because
                            // UpdateFilterValueWithOppositeUnit checks the target's operator to
                            // decide whether to write Value and HighValue or rely on selections
                            // only.
                            if (units == Units.Inch && metricFilter.IsSelected && !inchFilter.IsSelected)
                            {
                                inchFilter.SetOperator(metricFilter.Operator);
                                if (metricFilter is FilterDecimalMultiSelectable)
                                {
                                    if (metricFilter.Operator == "=" || metricFilter.Operator == FilterSelectType.SelectOr.ToString())
                                    {
                                        // Inch selections are cleared first, so after the loop
                                        // only the inch values nearest to the selected metric
                                        // values are selected. The metric HighValue is passed
                                        // along as the upper bound each time.
                                        foreach (var v in inchFilter.SelectableValues) v.IsSelected = false;
                                        foreach (var s in metricFilter.SelectableValues.Where(sv => sv.IsSelected))
                                        {
                                            UpdateFilterValueWithOppositeUnit(inchFilter, s.ObjectData.Value, metricFilter.HighValue);
                                        }
                                    }
                                    else
                                    {
                                        UpdateFilterValueWithOppositeUnit(inchFilter, metricFilter.Value, metricFilter.HighValue);
                                        metricFilter.Value = null;
                                    }
                                }
                                else
                                {
                                    UpdateFilterValueWithOppositeUnit(inchFilter, metricFilter.Value, metricFilter.HighValue);
                                    metricFilter.Value = null;
                                }

                                // The selection ends on the requested unit only: the metric twin
                                // is deselected and its HighValue cleared, but its selectable
                                // values keep their IsSelected flags.
                                inchFilter.IsSelected = true;
                                metricFilter.IsSelected = false;
                                metricFilter.HighValue = null;
                            }

                            // This mirrors the inch case: when metric units are requested and only
                            // the inch twin was restored, the operator, values and selection are
                            // moved to the metric twin.
                            if (units == Units.Metric && inchFilter.IsSelected && !metricFilter.IsSelected)
                            {
                               metricFilter.SetOperator(inchFilter.Operator);
                               if (inchFilter is FilterDecimalMultiSelectable)
                               {
                                   if (inchFilter.Operator == "=" || inchFilter.Operator == FilterSelectType.SelectOr.ToString())
                                   {
                                       foreach (var v in metricFilter.SelectableValues) v.IsSelected = false;
                                       foreach (var s in inchFilter.SelectableValues.Where(sv => sv.IsSelected))
                                       {
                                           UpdateFilterValueWithOppositeUnit(metricFilter, s.ObjectData.Value, inchFilter.HighValue);
                                           metricFilter.IsSelected = false;
                                       }
                                   }
                                   else
                                   {
                                       UpdateFilterValueWithOppositeUnit(metricFilter, inchFilter.Value, inchFilter.HighValue);
                                       inchFilter.Value = null;
                                   }
                               }
                               else
                               {
                                   UpdateFilterValueWithOppositeUnit(metricFilter, inchFilter.Value, inchFilter.HighValue);
                                   inchFilter.Value = null;
                               }

                                metricFilter.IsSelected = true;
                                inchFilter.IsSelected = false;
                                inchFilter.HighValue = null;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Applies a value given in the other unit to this filter. A FilterDecimal converts the
        /// number directly, and the result is rounded to FilterDecimalRoundDigits. A selectable
        /// filter instead selects its own list value nearest to the input, measured in inches.
        /// Value and HighValue are written unless the filter is a multi-select using "=" or
        /// SelectOr, where the selection alone carries the state. The filter is marked selected
        /// whenever a first value was given.
        /// </summary>
        public static void UpdateFilterValueWithOppositeUnit(FilterDecimalSelectable decFlt, decimal? valueInOppositeUnits, decimal? value2InOppositeUnits)
        {
            var val1 = valueInOppositeUnits;
            var val2 = value2InOppositeUnits;

            // Also update to the other unit value
            decimal? otherValue, otherValue2;
            if (decFlt is FilterDecimal)
            {
                // The target's Units decide the direction: an inch target converts from
                // millimetres to inches, and any other target converts from inches to millimetres.
                otherValue = val1 != null ? decFlt.Units == Units.Inch ? Math.Round(UnitsHelper.ConvertFromMmToInc(val1.Value), FilterDecimalRoundDigits) : Math.Round(UnitsHelper.ConvertFromIncToMm(val1.Value), FilterDecimalRoundDigits) : (decimal?)null;
                otherValue2 = val2 != null ? decFlt.Units == Units.Inch ? Math.Round(UnitsHelper.ConvertFromMmToInc(val2.Value), FilterDecimalRoundDigits) : Math.Round(UnitsHelper.ConvertFromIncToMm(val2.Value), FilterDecimalRoundDigits) : (decimal?)null;
            }
            else
            {
                // The candidates are this filter's own selectable values. Selecting an adapter
                // marks the underlying value, and an empty list leaves both results null.
                var oppositeVals = GetSelectableValues(decFlt).ToList();
                otherValue = null;
                otherValue2 = null;

                if (val1 != null)
                {
                    // When the target is inch, the incoming value is metric and the candidates in
                    // decFlt are inch values. The reverse holds for a metric target.
                    var toInch = decFlt.Units == Units.Inch ? FindClosestToMetricValueFromInch(val1.Value, oppositeVals) : FindClosestToInchValueFromMetric(val1.Value, oppositeVals);
                    if (toInch != null)
                    {
                        toInch.IsSelected = true;
                        otherValue = toInch.DecimalValue;
                    }
                }
                if (val2 != null)
                {
                    var toInch2 = decFlt.Units == Units.Inch ? FindClosestToMetricValueFromInch(val2.Value, oppositeVals) : FindClosestToInchValueFromMetric(val2.Value, oppositeVals);
                    if (toInch2 != null)
                    {
                        toInch2.IsSelected = true;
                        otherValue2 = toInch2.DecimalValue;
                    }
                }
            }

            // For a range or comparison filter the converted numbers become Value and HighValue.
            // If no candidate was found they are set to null, so values left from an earlier state
            // do not survive.
            if (!(decFlt is FilterDecimalMultiSelectable) || (decFlt.Operator != "=" && decFlt.Operator != FilterSelectType.SelectOr.ToString()))
            {
                decFlt.Value = otherValue;
                decFlt.HighValue = otherValue2;
            }

            if (val1 != null)
            {
                decFlt.IsSelected = true;
            }
        }

        /// <summary>
        /// Restores the selection of a single property from saved items. If no item has the
        /// property's own id, the item of its metric or inch partner is used and its values are
        /// converted. When there is no partner, the fallback looks for an item whose PropertyId is
        /// PropId.None. It returns without changes when the filter or a matching item is missing.
        /// </summary>
        public static void UpdateFilterSelectionWithFilterItems(this IGroupedFilters gf, PropId propertyId, FilterItem[] filterItems)
        {
            var flt = gf.FlatFilters.FirstOrDefault(f => f.FilterPropertyId == propertyId);
            if (flt == null)
            {
                return;
            }
            var partner = gf.GetPartnerFilter(flt);
            var partnerPid = PropId.None;
            if (partner != null)
            {
                partnerPid = partner.FilterPropertyId;
            }
            bool hasUnitsConverted = false;
            var filterItem = filterItems.FirstOrDefault(fi => fi.PropertyId == propertyId);
            if (filterItem == null)
            {
                hasUnitsConverted = true;
                filterItem = filterItems.FirstOrDefault(fi => fi.PropertyId == partnerPid);

            }
            if (filterItem == null)
            {
                return;
            }
            // A non-decimal filter has each value selected by string match. The filter itself is
            // only ever set to selected here and is never cleared.
            if (!(flt is FilterDecimalSelectable decFlt))
            {
                foreach (var it in flt.GetSelectableValues())
                {
                    it.IsSelected = filterItem.Value.Contains(it.Value);
                    if (it.IsSelected) flt.IsSelected = true;
                }
            }
            else
            {
                // A decimal item without an operation leaves the filter unchanged, including its
                // current values.
                if (filterItem.Operation == null)
                {
                    return;
                }
                // The operator is set before converting because UpdateFilterValueWithOppositeUnit
                // reads it. Value and HighValue are cleared so no previous state remains, and
                // parse errors from ToDecimal reach the caller unwrapped.
                decFlt.SetOperator(filterItem.Operation);
                decFlt.Value = null;
                decFlt.HighValue = null;
                var valDecList = filterItem.Value.Select(v => v.ToDecimal()).ToList();
                decimal? valHigh = string.IsNullOrEmpty(filterItem.Value2) ? (decimal?)null : filterItem.Value2.ToDecimal();
                if (hasUnitsConverted)
                {
                    // Each converted value selects its nearest counterpart, and the same upper
                    // bound is passed on every call. For a range filter, each call overwrites
                    // Value and HighValue, so the last value wins.
                    foreach (var v in decFlt.GetSelectableValues()) v.IsSelected = false;
                    foreach(var dec in valDecList)
                    {
                        UpdateFilterValueWithOppositeUnit(decFlt, dec, valHigh);
                    }
                }
                else
                {
                    // Without conversion, matching uses exact decimal equality, unlike the
                    // tolerance used in the bulk restore. Value is set only when exactly one value
                    // was saved.
                    foreach (var selectableValue in decFlt.SelectableValues)
                    {
                        selectableValue.IsSelected = valDecList.Contains(selectableValue.ObjectData.Value);
                    }
                    if (valDecList.Count == 1)
                    {
                        decFlt.Value = valDecList[0];
                    }
                    decFlt.IsSelected = true;
                }

                // Proper range operator has form ~Ɍ6.5~ and old range operator is '6.0R7.0' for some reason..
                if (filterItem.Operation == "Ɍ" || filterItem.Operation.ToUpper() == "R")
                {
                    // The range operator is replaced after the values are applied. During
                    // conversion the raw operator was still in place, so the target's Value and
                    // HighValue were written.
                    decFlt.SetOperator("between");
                }
                // Rounding applies only to a FilterDecimal that ended up with a value; for
                // example, 0.1234567 becomes 0.12346.
                if (decFlt is FilterDecimal && decFlt.Value != null)
                {
                    decFlt.Value = Math.Round(decFlt.Value.Value, FilterDecimalRoundDigits);
                }

            }
        }


        /// <summary>
        /// Saved expanded or collapsed state of one filter group, matched by group name.
        /// </summary>
        public class FilterGroupExpandedState
        {
            public string Group { get; set; }

            public bool Exp { get; set; }
        }

        /// <summary>
        /// Each group takes the Exp flag of the first saved entry with the same name. Groups with
        /// no entry, or every group when the array is null, keep their current state.
        /// </summary>
        public static void UpdateFiltersGroupState(this IGroupedFilters filtersToBeUpdated, FilterGroupExpandedState[] groups)
        {
            foreach (var gr in filtersToBeUpdated)
            {
                if (groups != null)
                {
                    var gr_for_update = groups.FirstOrDefault(g => g.Group == gr.GroupName);
                    if (gr_for_update != null)
                    {
                        gr.IsExpanded = gr_for_update.Exp;
                    }
                }
            }
        }

        /// <summary>
        /// Removes filters with duplicate property id. If duplicates are found, lower priority ones are removed and
        /// empty groups are removed, too.
        /// </summary>
        /// <param name="gf">
        /// The filters to processs.
        /// </param>
        public static void RemoveDuplicates(this IGroupedFilters gf)
        {
            // Property ids are tracked across all groups, so an id seen in an earlier group or
            // filter takes priority over any later occurrence.
            var idsFound = new HashSet<PropId>();
            bool modified = false;
            foreach(var grp in gf)
            {
                foreach(var flt in grp.Filters)
                {
                    // Within one filter the list is walked from the end, so the last entry with a
                    // repeated id is kept and earlier ones are removed. Walking backward also
                    // keeps the indices of entries not yet visited valid after RemoveAt.
                    for(int i = flt.UnitsBasedFilters.Count - 1; i >= 0; i--)
                    {
                        var ubflt = flt.UnitsBasedFilters[i];
                        if (idsFound.Contains(ubflt.FilterPropertyId))
                        {
                            flt.UnitsBasedFilters.RemoveAt(i);
                            modified = true;
                        }
                        else
                        {
                            idsFound.Add(ubflt.FilterPropertyId);
                        }
                    }
                }
            }

            // The cleanup runs only when something was removed, because removal can leave filters
            // or groups empty.
            if(modified)
            {
                gf.RemoveEmptyGroups();
            }
        }

        /// <summary>
        /// Removes filter collections with no filters and groups with no filters after it. 
        /// </summary>
        /// <param name="gf">The filters to process.</param>
        public static void RemoveEmptyGroups(this IGroupedFilters gf)
        {
            // Filters with no units-based filters are dropped first, and then any group left with
            // no filters. Both loops run backward so RemoveAt does not shift entries still to be
            // visited.
            for (int i = gf.Count - 1; i >= 0; i--)
            {
                var fg = gf[i];
                for (int j = fg.Filters.Count - 1; j >= 0; j--)
                {
                    if (fg.Filters[j].UnitsBasedFilters.Count == 0)
                    {
                        fg.Filters.RemoveAt(j);
                    }
                }
                if (fg.Filters.Count == 0)
                {
                    gf.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Removes every units-based filter with the given id, across all filters and groups.
        /// Emptied filters and groups are removed in the same pass, and so are filters that were
        /// already empty.
        /// </summary>
        public static void RemoveFilter(this IGroupedFilters gf, PropId filterPropertyId)
        {
            for (int i = gf.Count - 1; i >= 0; i--)
            {
                var grp = gf[i];
                for (int j = grp.Filters.Count - 1; j >= 0; j--)
                {
                    var filter = grp.Filters[j].UnitsBasedFilters;
                    if (filter.Count > 0)
                    {
                        for (int x = filter.Count - 1; x >= 0; x--)
                        {
                            if (filter[x].FilterPropertyId == filterPropertyId)
                            {
                                filter.RemoveAt(x);
                            }
                        }
                    }
                    if (filter.Count == 0)
                    {
                        grp.Filters.RemoveAt(j);
                    }
                }
                if (grp.Filters.Count == 0)
                {
                    gf.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Returns the absolute difference in inches after converting the metric value. If either
        /// value is null it returns valueIfError. The search passes decimal.MaxValue, which is
        /// never below the starting best, so entries without a decimal value are never chosen.
        /// </summary>
        private static decimal DiffInInches(decimal? metricVal, decimal? inchVal, decimal valueIfError)
        {
            if (metricVal == null || inchVal == null)
            {
                return valueIfError;
            }
            return Math.Abs(UnitsHelper.ConvertFromMmToInc(metricVal.Value) - inchVal.Value);
        }

        /// <summary>
        /// Chooses the metric candidate closest to an inch value, with distance measured in inches.
        /// The strict comparison keeps the earlier candidate on a tie, and an empty sequence gives
        /// null.
        /// </summary>
        private static SvAdapter FindClosestToInchValueFromMetric(decimal inchVal, IEnumerable<SvAdapter> metricVals)
        {
            SvAdapter closest = null;
            decimal val = decimal.MaxValue;
            foreach (var v in metricVals)
            {
                if (DiffInInches(v.DecimalValue, inchVal, decimal.MaxValue) < val)
                {
                    closest = v;
                    val = DiffInInches(v.DecimalValue, inchVal, decimal.MaxValue);
                }
            }

            return closest;
        }

        /// <summary>
        /// Chooses the inch candidate closest to a metric value, with distance measured in inches.
        /// Ties keep the earlier candidate, and an empty sequence or all-null candidates give null.
        /// </summary>
        private static SvAdapter FindClosestToMetricValueFromInch(decimal metricVal, IEnumerable<SvAdapter> inchVals)
        {
            SvAdapter closest = null;
            decimal val = decimal.MaxValue;
            foreach (var v in inchVals)
            {
                if (DiffInInches(metricVal, v.DecimalValue, decimal.MaxValue) < val)
                {
                    closest = v;
                    val = DiffInInches(metricVal, v.DecimalValue, decimal.MaxValue);
                }
            }

            return closest;
        }
    }
}
