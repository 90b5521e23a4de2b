using System.Collections.Generic;
using System.ComponentModel;
using MiviNor.Enumerations.Constants;
using MiviNor.Interface;

namespace MiviNor.Data
{
    /// <summary>
    /// Numeric filter offered with an equality operator, where several values of the list can be
    /// picked at once.
    /// </summary>
    public class FilterDecimalMultiSelectable : FilterDecimalSelectable
    {
        public FilterDecimalMultiSelectable(string name, IList<string> operators, string currentOperator, bool isHidden, PropId id, decimal valueRangeLow,
            decimal valueRangeHigh, IList<decimal?> currentValue, Units units, BindingList<ISelectableObject<IObjectDisplayInfo<decimal>>> selectableValues,
            bool valuesInformationIsPartial, bool isSelected)
            : base(name, operators, currentOperator, isHidden, id, valueRangeLow, valueRangeHigh, currentValue, units, selectableValues,
                valuesInformationIsPartial, isSelected)
        {
        }
    }
}
