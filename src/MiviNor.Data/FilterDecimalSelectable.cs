/*
 * Models a numeric filter whose values are either picked from a list of selectable items or
 * entered as a single value or a low/high pair, depending on the current operator.
 * OperatorIsSelectable is the switch: when true, CurrentValueInformation, Label and ToString defer
 * to the selected items or the base class, otherwise they use Value and HighValue.
 * UpdateSelectableValues rebuilds the item list and the range from an IUnitsBasedFilter.
 * UpdateFromOtherFilter carries the operator and the matching item over from another instance,
 * converting between inch and millimetre when the item lists differ in length.
 * GetDecimalDisplayFormat supplies the composite format string used for each item and for the
 * label.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using MiviNor.Common.Core;
using MiviNor.Common.Core.Helpers;
using MiviNor.Common.Helpers;
using MiviNor.DataContractsInterface.Filters;
using MiviNor.Enumerations.Constants;
using MiviNor.Interface;
using MiviNor.Interface.ApplicationData;

namespace MiviNor.Data
{
	public class FilterDecimalSelectable : FilterSelectableValues<IObjectDisplayInfo<decimal>>
	{
        #region Fields

        /// <summary>
        /// Backing store for Operator; in this class it is written only through SetOperator, so a
        /// derived override of SetOperator controls what Operator reports.
        /// </summary>
        protected string _operator;
        
        #endregion Fields

        #region Properties

        /// <summary>
        /// Operator as captured at construction or copied by UpdateFromOtherFilter; Label prints
        /// this one rather than Operator, so a later SetOperator call leaves the label's operator
        /// unchanged.
        /// </summary>
        public string OriginalOperator { get; set; }

		public decimal RangeMaxValue { get; set; }

		public decimal RangeMinValue { get; set; }

		public decimal? Value { get; set; }

		public decimal? HighValue { get; set; }

        public override string Operator => _operator;

	    public override IList<DataContractsInterface.IPropertyValueInformationBase> CurrentValueInformation
	    {
	        get
	        {
	            // Selectable operators report only the selected items, each with its image id
	            // stored under the Medium size; the anonymous type just stages the fields before
	            // they become PropertyValueInformationBase.
	            if (OperatorIsSelectable)
	            {
	                return SelectableValues.Where(selectableValue => selectableValue.IsSelected).OfType<ISelectableObject<IObjectDisplayInfo<decimal>>>().Select(sv =>
		            new
		            {
		                NumericValue = (decimal?) sv.ObjectData.Value,
		                StringValue = (string) null,
		                Description = sv.ObjectData.Description,
		                ImageId = sv.ObjectData.ImageId
		            }).Select(objectData => new PropertyValueInformationBase(objectData.NumericValue, objectData.StringValue, objectData.Description, new Dictionary<Enumerations.Pub.ImageSize, int>()
		            {
		                { Enumerations.Pub.ImageSize.Medium, objectData.ImageId }
		            }) as DataContractsInterface.IPropertyValueInformationBase).ToList();
	            }
	            // Typed-in mode returns null when Value is unset, ignoring HighValue even if it is
	            // set; otherwise it returns one entry, or two in low-high order when HighValue is
	            // present.
	            IList<DataContractsInterface.IPropertyValueInformationBase> listValueInformation = null;
	            if (Value.HasValue)
	            {
	                listValueInformation = new List<DataContractsInterface.IPropertyValueInformationBase>()
	                {
	                    new PropertyValueInformationBase(Value, null, null, null)
	                };
	                if (HighValue.HasValue)
	                {
	                    listValueInformation.Add(new PropertyValueInformationBase(HighValue, null, null, null));
	                }
	            }
	            return listValueInformation;
	        }
	    }

	    public override string Label
	    {
	        get
	        {
	            if (OperatorIsSelectable)
	            {
	                return base.Label;
	            }
	            // A null Value picks its digits as if it were 0 and prints as an empty string.
	            // Example: units Millimeter and Value 12.5 give "{0:F2}", so a non-range label
	            // ends in 12.50.
	            var valueFormat = GetDecimalDisplayFormat(Value.GetValueOrDefault(), Units);
	            if (!OperatorStringHelper.IsRangeOperator(OriginalOperator))
	            {
	                return string.Format("{0} {1} {2}", Name, OperatorStringHelper.ConvertOperatorStringToSymbol(OriginalOperator), string.Format(valueFormat, Value));
	            }
	            // Range operators print OriginalOperator as written, not as a symbol, and the high
	            // value gets its own digit count; inch values 1 and 2.5 with OriginalOperator
	            // between print as "between 1.000 and 2.500" after the name.
	            var highValueFormat = GetDecimalDisplayFormat(HighValue.GetValueOrDefault(), Units);
	            return string.Format("{0} {1} {2}{3}", Name, OriginalOperator, string.Format(valueFormat, Value), string.Format(" and {0}", string.Format(highValueFormat, HighValue)));
	        }
	    }

	    /// <summary>
	    /// Plain string equality, so case and exact spelling matter; enum names and the
	    /// equal/approx-equal operator strings all count. Being virtual, derived filters can change
	    /// which operators switch to item selection.
	    /// </summary>
	    protected virtual bool OperatorIsSelectable => Operator == FilterSelectType.Equals.ToString() || Operator == OperatorStringHelper.EqualOperatorString || Operator == OperatorStringHelper.ApproxEqualOperatorString ||
	                                                     Operator == FilterSelectType.InList.ToString() ||
	                                                     Operator == FilterSelectType.LessThanOrEqual.ToString() ||
	                                                     Operator == FilterSelectType.GreaterThanOrEqual.ToString();

	    #endregion Properties

	    #region Constructors

	    public FilterDecimalSelectable(string name, IList<string> operators, string currentOperator, bool isHidden, PropId id, decimal valueRangeLow,
	        decimal valueRangeHigh, IList<decimal?> currentValue, Units units, BindingList<ISelectableObject<IObjectDisplayInfo<decimal>>> selectableValues,
	        bool valuesInformationIsPartial, bool isSelected)
		    : base(name, id, selectableValues, units, FilterSelectType.Equals, valuesInformationIsPartial, isHidden, operators,
		        isSelected)
		{
		    // The operator falls back from currentOperator to the first offered operator; with
		    // neither, Operator stays null.
		    if (!string.IsNullOrWhiteSpace(currentOperator))
		    {
		        SetOperator(currentOperator);
		    }
		    else if (operators != null && operators.Count > 0)
		    {
		        SetOperator(operators[0]);
		    }

            // Only a selected filter takes its stored values: the first becomes Value, the second
            // HighValue, and any further entries are ignored.
            if (currentValue.AnyOpt() && isSelected)
            {
                Value = currentValue[0];
                if (currentValue.Count > 1)
                {
                    HighValue = currentValue[1];
                }
            }

            // Set after SetOperator, so it records whatever a virtual override of SetOperator left
            // in Operator.
            OriginalOperator = Operator;
			RangeMinValue = valueRangeLow;
			RangeMaxValue = valueRangeHigh;
		}
        #endregion Constructors

        #region Methods
        public ISelectableObject<IObjectDisplayInfo<decimal>> FindClosestObjectToValue(decimal selectedValue)
        {
            // Aggregate keeps the item nearest to selectedValue, the later one on a tie because
            // the comparison is strict; FirstOrDefault then returns the first item holding that
            // value. Example: values 2, 5, 9 and selectedValue 6 give distances 4, 1, 3, so the
            // item with 5 is returned. An empty list returns null without running Aggregate.
            return SelectableValues.FirstOrDefault(valueSelectable => valueSelectable.ObjectData.Value == SelectableValues.Aggregate((x, y) =>
                       Math.Abs(x.ObjectData.Value - selectedValue) < Math.Abs(y.ObjectData.Value - selectedValue)
                           ? x
                           : y).ObjectData.Value);
        }

        public virtual ISelectableObject<IObjectDisplayInfo<decimal>> UpdateFromOtherFilter(Units toUnits, FilterDecimalSelectable otherFilterDecimal, bool updateHighValue = false)
        {
            SetOperator(otherFilterDecimal.Operator);
            OriginalOperator = otherFilterDecimal.OriginalOperator;
            // Index, in the other filter's list, of the item equal to its HighValue or Value; a
            // null target matches nothing and gives -1.
            var valueFoundIndex = otherFilterDecimal.SelectableValues.ToList().FindIndex(
                valueSelectable => valueSelectable.ObjectData.Value == (updateHighValue ? otherFilterDecimal.HighValue : otherFilterDecimal.Value));
            // Lists of different length cannot be matched by position, so the value is converted
            // between inch and millimetre (skipped when this filter's Units is Piece or None) and
            // the nearest own item is returned; any toUnits other than Millimeter is treated as
            // inch.
            if (SelectableValues.Count != otherFilterDecimal.SelectableValues.Count && -1 != valueFoundIndex)
            {
                var oldValue = otherFilterDecimal.SelectableValues.ElementAt(valueFoundIndex).ObjectData.Value;
                if (Units != Units.Piece && Units != Units.None)
                {
                    oldValue = toUnits == Units.Millimeter
                        ? UnitsHelper.ConvertFromIncToMm(oldValue)
                        : UnitsHelper.ConvertFromMmToInc(oldValue);
                }
                return FindClosestObjectToValue(oldValue);
            }
            else if (valueFoundIndex == -1)
            {
                return null;
            }
            // Same-length lists are matched by position: the item at the other filter's index is
            // returned without comparing values.
            return SelectableValues.ElementAt(valueFoundIndex);
        }

	    public override string ToString()
	    {
	        if (!Value.HasValue)
	        {
	            return string.Empty;
	        }
	        // Selectable operators defer to the base text; otherwise property, operator and values
	        // are written with invariant culture, adding the high value only for a range operator
	        // with HighValue set.
	        return OperatorIsSelectable ? base.ToString() : string.Format(CultureInfo.InvariantCulture, "{0} {1} {2} {3}", PropertyString, Operator, Value,
	            OperatorStringHelper.IsRangeOperator(Operator) && HighValue.HasValue ? " and " + HighValue.Value.ToString(CultureInfo.InvariantCulture) : null);
	    }

	    #endregion Methods

		#region public methods

		public virtual void SetOperator(string selectedOperator)
		{
			_operator = selectedOperator;
		}
        
		public static string GetDecimalFormat(Units units)
		{
			// Inch allows six fractional digits and other units five, with trailing zeros dropped.
			return units == Units.Inch ? "{0:0.######}" : "{0:0.#####}";
		}

        public static string GetDecimalDisplayFormat(decimal value, Units units)
        {
            var decimalFormat = GetDecimalFormat(units);
            // Piece and None return that trimming format unchanged, so 3 prints as 3 with no
            // forced decimals.
            if (units == Units.Piece ||
                units == Units.None)
            {
                return decimalFormat;
            }

            // Formatting and the separator lookup both use the current culture, so the fractional
            // digits are counted consistently. Inch gets at least 3 digits and Millimeter at least
            // 2: 0.25 in becomes "{0:F3}" (0.250), 12.5 mm "{0:F2}" (12.50), and 1.234567 in keeps
            // "{0:F6}".
            var decimalString = string.Format(decimalFormat, value);
            var indexOfDecimal = decimalString.IndexOf(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator, StringComparison.Ordinal);
            var decimalLen = decimalString.Substring(indexOfDecimal + 1).Length;
            if (units == Units.Inch)
            {
                if (decimalLen < 3 || indexOfDecimal == -1)
                {
                    decimalLen = 3;
                }
            }

            if (units == Units.Millimeter)
            {
                if (decimalLen < 2 || indexOfDecimal == -1)
                {
                    decimalLen = 2;
                }
            }

            return "{0:F" + decimalLen + "}";
        }

        public override object Clone()
        {
            // Shallow copy: reference members such as SelectableValues and its items are shared
            // with the clone.
            return MemberwiseClone();
        }

        public override void UpdateSelectableValues(IUnitsBasedFilter unitBaseFilter)
        {
            // Replaces the item list rather than editing it; each new item is selected when some
            // current value of the source has the same numeric value.
            SelectableValues = new BindingList<ISelectableObject<IObjectDisplayInfo<decimal>>>(unitBaseFilter.ValuesInformation.DenullOpt().Select(
                                abstractProperty =>
                                {
                                    var imageId = 0;
                                    // imageId stays 0 when Images is null or has no Medium entry.
                                    abstractProperty.Images?.TryGetValue(Enumerations.Pub.ImageSize.Medium, out imageId);
                                    var isSelected = unitBaseFilter.CurrentValueInformation != null && unitBaseFilter.CurrentValueInformation.Any(cvi => cvi.NumericValue.HasValue && cvi.NumericValue == abstractProperty.NumericValue);
                                    // A missing numeric value becomes 0 in the item.
                                    var clonedProperty = abstractProperty.NumericValue.HasValue ? abstractProperty.NumericValue.Value : decimal.Zero;
                                    // The image id is passed in the slot named toolItemCount,
                                    // while the tool count is filled only when SupportsToolCounts.
                                    int toolItemCount = imageId;
                                    int? toolCount = null;
                                    if (SupportsToolCounts)
                                    {
                                        toolCount = abstractProperty.ToolItemCount;
                                    }

                                    return (ISelectableObject<IObjectDisplayInfo<decimal>>)new SelectableObject<IObjectDisplayInfo<decimal>>(new ObjectDisplayInfo<decimal>(
                                                clonedProperty, null, toolItemCount, toolCount,
                                                GetDecimalDisplayFormat(abstractProperty.NumericValue.GetValueOrDefault(),
                                                    unitBaseFilter.Units)),
                                            isSelected);
                                }).ToList());
            RangeMaxValue = unitBaseFilter.HighValue;
            RangeMinValue = unitBaseFilter.LowValue;
            // The selections computed above survive only for an active or hidden filter; otherwise
            // all are cleared.
            if (!IsSelected && !IsHidden)
            {
                UnselectAllSelectableValues();
            }
        }

		#endregion public methods
	}
}
