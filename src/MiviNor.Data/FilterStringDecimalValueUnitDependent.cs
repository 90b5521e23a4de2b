using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using MiviNor.Common.Helpers;
using MiviNor.Enumerations.Constants;
using MiviNor.Interface;

namespace MiviNor.Data
{
    /// <summary>
    /// Selectable values that are numbers in the filter's units, so a selection can be carried over
    /// to the same filter in the other unit system.
    /// </summary>
    public class FilterStringDecimalValueUnitDependent<T> : FilterStringValueDescriptionPairs<T>
    {
        public FilterStringDecimalValueUnitDependent(string abstractPropertyName, PropId abstractPropertyId,
            IList<ISelectableObject<IObjectDisplayInfo<T>>> selectableStringValueDescriptionPairs, FilterSelectType selectType, bool valuesInformationIsPartial,
            bool isHidden, bool isSelected, Units units)
            : base(abstractPropertyName, abstractPropertyId, selectableStringValueDescriptionPairs, selectType, valuesInformationIsPartial, isHidden, isSelected, units)
        {
        }

        /// <summary>
        /// Each value selected in the other filter is converted to toUnits and the nearest value of
        /// this filter is selected; values that are not numbers are skipped.
        /// </summary>
        public void UpdateFilterUnitChange(Units toUnits, FilterStringDecimalValueUnitDependent<T> otherFilter)
        {
            UnselectAllSelectableValues();
            var values = SelectableValues.Select(sv => new { Item = sv, Number = ToDecimal(sv.ObjectData.Value) }).Where(v => v.Number.HasValue).ToList();
            foreach (var selected in otherFilter.SelectableValues.Where(sv => sv.IsSelected))
            {
                var number = ToDecimal(selected.ObjectData.Value);
                if (!number.HasValue || values.Count == 0) continue;
                var converted = toUnits == Units.Metric ? UnitsHelper.ConvertFromIncToMm(number.Value) : UnitsHelper.ConvertFromMmToInc(number.Value);
                values.OrderBy(v => Math.Abs(v.Number.Value - converted)).First().Item.IsSelected = true;
            }
            IsSelected = otherFilter.IsSelected;
        }

        private static decimal? ToDecimal(T value)
        {
            return decimal.TryParse(Convert.ToString(value, CultureInfo.InvariantCulture), NumberStyles.Number, CultureInfo.InvariantCulture, out var number)
                ? number
                : (decimal?)null;
        }
    }
}
