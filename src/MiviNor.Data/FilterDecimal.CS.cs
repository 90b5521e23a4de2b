/*
 * A decimal filter that keeps all its state in FilterDecimalSelectable, adds a text form of its
 * value and property range, and converts another filter's value between inch and mm.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using MiviNor.Common.Core.Helpers;
using MiviNor.Common.Helpers;
using MiviNor.Enumerations.Constants;
using MiviNor.Interface;

namespace MiviNor.Data
{
    /// <summary>
    /// Represents a decimal value filter used in SelectionPage
    /// </summary>
    public class FilterDecimal : FilterDecimalSelectable
    {
        public FilterDecimal(string name, IList<string> operators, string currentOperator, bool isHidden, PropId id, decimal valueRangeLow, decimal valueRangeHigh, IList<decimal?> currentValue, Units units, BindingList<ISelectableObject<IObjectDisplayInfo<decimal>>> selectableValues, bool valuesInformationIsPartial, bool isSelected)
            : base(name, operators, currentOperator, isHidden, id, valueRangeLow, valueRangeHigh, currentValue, units, selectableValues, valuesInformationIsPartial, isSelected)
        {
        }

        public override string ToString()
        {
            // Example: Value 5 with PropertyString "[X]" gives "5 between [X,L] and [X,H]"; a
            // filter with no value gives an empty string.
            return Value.HasValue ? string.Format(CultureInfo.InvariantCulture, "{0} between [{1},L] and [{1},H]", Value, PropertyString.Trim('[', ']')) : string.Empty;
        }

        public decimal? UpdateFilterOnUnitChange(Units toUnits, FilterDecimal otherFilterDecimal)
        {
            // The value read here is otherFilterDecimal's, not this filter's; a missing value, or
            // a target of FactoryDefault or Undefined, gives null.
            if (!otherFilterDecimal.Value.HasValue) return null;
            var multiplicator = otherFilterDecimal.Value.Value;
            if(Units.FactoryDefault==toUnits || toUnits==Units.Undefined)
            return null;

            // Metric converts inch to mm and any other target converts mm to inch, each rounded to
            // 5 decimal places.
            return toUnits == Units.Metric ?  Math.Round(UnitsHelper.ConvertFromIncToMm(multiplicator), 5) : Math.Round(UnitsHelper.ConvertFromMmToInc(multiplicator),5);
        }
    }
}
