/*
 * Base for filters whose value is picked from a list of selectable objects held in a BindingList,
 * with the selection kept on each item's IsSelected flag. Subclasses rebuild that list in
 * UpdateSelectableValues. GetSelectedValues turns the selected items into one comma-joined text.
 * The query form, with invariant numbers and quoted strings, feeds SelectedValues, and the display
 * form feeds SelectedDisplayValues and Label. ToString joins the base text with an operator chosen
 * from SelectType and from whether that text holds a comma.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using MiviNor.Common.Core;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.Filters;
using MiviNor.Enumerations.Constants;
using MiviNor.Interface;
using MiviNor.Interface.ApplicationData;

namespace MiviNor.Data
{
    public abstract class FilterSelectableValues<T> : FilterBase, ISelectableValuesProvider<T>, IUpdatesSelectableValues
    {
        public bool ShowTextInsideColoredRectangle { get; protected set; }

        public virtual object SelectedValues => GetSelectedValues(true);

        public object SelectedDisplayValues => GetSelectedValues(false);

        public override string Operator => SelectType.ToString();

        /// <summary>
        /// SelectedDisplayValues is typed object, so Join receives a one-element array. When
        /// nothing is selected, that element is null and the label becomes "Name: ".
        /// </summary>
        public override string Label => $@"{Name}: {string.Join(@", ", SelectedDisplayValues)}";

        public FilterSelectType SelectType { get; private set; }

        /// <summary>
        /// ToString reads this instead of SelectedValues, so subclasses can supply their own query
        /// text.
        /// </summary>
        protected virtual object SelectedFilterValues => SelectedValues;

        protected FilterSelectableValues(string name, PropId id, IList<ISelectableObject<T>> selectableValues, Units units, FilterSelectType selectType,
            bool valuesInformationIsPartial, bool isHidden, IList<string> operators, bool isSelected, int? imageId = null, string toolTip = null)
            : base(name, isHidden, operators, id, units, isSelected, imageId, toolTip)
        {
            // A BindingList passed in is reused as is, and any other list is wrapped, not copied.
            // A null argument gives an empty list.
            SelectableValues = selectableValues as BindingList<ISelectableObject<T>> ?? new BindingList<ISelectableObject<T>>(selectableValues ?? new List<ISelectableObject<T>>());
            SelectType = selectType;
            ValuesInformationIsPartial = valuesInformationIsPartial;
        }

        #region ISelectableValuesProvider
        public BindingList<ISelectableObject<T>> SelectableValues { get; protected set; }

        public abstract void UpdateSelectableValues(IUnitsBasedFilter unitBaseFilter);

        /// <summary>
        /// Only items whose data is IObjectDisplayInfo&lt;string&gt; with a non-zero ImageId count.
        /// Decimal and material items never make this true.
        /// </summary>
        public bool HasImages
        {
            get
            {
                if (SelectableValues != null)
                    return SelectableValues.Select(current => current.ObjectData as IObjectDisplayInfo<string>).Any(info => info != null && info.ImageId != 0);
                else
                    return false;
            }
        }

        public List<ISelectableObject<T>> SelectedSelectableValues
        {
            // Returns a new list each call, so adding to or removing from it leaves
            // SelectableValues unchanged.
            get
            {
                if (SelectableValues != null)
                    return new List<ISelectableObject<T>>(SelectableValues.Where(item => item.IsSelected).ToList());
                else
                    return new List<ISelectableObject<T>>();
            }
        }

        /// <summary>
        /// Unselects all selected values on this filter
        /// </summary>
        public void CleanupSelection()
        {
            // Unlike UnselectAllSelectableValues, this leaves IsNullableSelected as it was.
            SelectableValues.Where(selectableValue => selectableValue.IsSelected).ToList()
                .ForEach(selectedValue => selectedValue.IsSelected = false);
        }

        #endregion

        #region ISelectableValuesViewModel

        /// <summary>
        /// Always null in this class.
        /// </summary>
        public BindingList<ISelectableObject<IObjectDisplayInfo<string>>> LoadingValues => null;
        public bool? ShouldGetSelectableValues { get; set; }

        public bool ValuesInformationIsPartial { get; set; }

        #endregion

        public override string ToString()
        {
            var selectedValues = SelectedFilterValues;

            if (selectedValues == null) return string.Empty;

            // A Single or Multi selection with no comma in its text renders as "= value", for
            // example "{base} = 'Red'".
            if ((SelectType == FilterSelectType.Single || SelectType == FilterSelectType.Multi) && !selectedValues.ToString().Contains(','))
                return $@"{base.ToString()} {@"="} {selectedValues}";

            string text;
            // A comma is taken to mean several values, giving "in (…)", or "in all (…)" for
            // MultiUnion. A single value whose own text contains a comma lands here as well.
            if (selectedValues.ToString().Contains(','))
            {
                text = SelectType == FilterSelectType.MultiUnion ? "in all" : "in";
            }
            else
            {
                // For other select types with one value, the first entry of Operations is the
                // operator.
                text = Operations[0];
            }

            return $"{base.ToString()} {text} ({selectedValues})";
        }

        public override object Clone()
        {
            // The copy is shallow, so the clone shares the same SelectableValues list and items,
            // and a selection change shows in both.
            return MemberwiseClone();
        }

        public void UnselectAllSelectableValues()
        {
            foreach (var value in SelectableValues.Where(value => value.IsSelected))
            {
                value.IsSelected = false;
                // Also clears the nullable selection, which CleanupSelection does not.
                value.IsNullableSelected = false;
            }
        }

        /// <summary>
        /// Returns null when nothing is selected. Decimal items give their invariant number in
        /// query form, or their Description (falling back to DisplayText) in display form. String
        /// items always give Description, and material items give their value's Description. Items
        /// of any other data type add nothing. By default, repeated texts are dropped.
        /// </summary>
        private string GetSelectedValues(bool forQueryString = false, bool allowDuplicates=false)
        {
            if (!SelectableValues.Any(selectableValue => selectableValue.IsSelected)) return null;
            var escapedValues = SelectableValues.OfType<ISelectableObject<IObjectDisplayInfo<decimal>>>()
                .Where(sv => sv.IsSelected).Select(sv => forQueryString ? sv.ObjectData.Value.ToString(CultureInfo.InvariantCulture) : sv.ObjectData.Description ?? sv.ObjectData.DisplayText)
                .Concat(
                    SelectableValues.OfType<ISelectableObject<IObjectDisplayInfo<string>>>().
                        Where(sv => sv.IsSelected).
                        Select(sv => sv.ObjectData.Description))
                .Concat(
                SelectableValues.OfType<ISelectableObject<IObjectDisplayInfo<IMaterialInfo>>>().
                    Where(sv => sv.IsSelected).
                    Select(sv => sv.ObjectData.Value.Description)
                );
            if (!allowDuplicates)
            {
                escapedValues = escapedValues.Distinct().ToList();
            }
            // Quotes are added only in query form and only when the list holds string items, and
            // then they wrap every value, decimals included. For example, Red and Blue become
            // "'Red', 'Blue'".
            var p = forQueryString && SelectableValues.OfType<ISelectableObject<IObjectDisplayInfo<string>>>().Any() ? "'" : "";
            var formatString = p + "{0}" + p;
            // For the "Between" operator, only the first value is returned, unquoted.
            if (Operator.Equals("Between"))
            {
                return escapedValues.FirstOrDefault();
            }
            return string.Join(", ", escapedValues.Select(d=> $"{string.Format(formatString, d)}"));
        }
    }
}
