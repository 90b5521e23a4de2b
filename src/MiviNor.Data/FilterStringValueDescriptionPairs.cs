/*
 * A selectable-values filter whose items pair a value of type T, decimal or string, with a
 * description and image. UpdateSelectableValues rebuilds the items from a units-based filter's
 * ValuesInformation and marks as selected those that match its CurrentValueInformation.
 * CurrentValueInformation goes the other way, turning the selected items back into
 * PropertyValueInformationBase records. SelectedFilterValues supplies the query text that the
 * inherited ToString prints.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using MiviNor.Common.Core;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.Filters;
using MiviNor.Enumerations.Constants;
using MiviNor.Interface;

namespace MiviNor.Data
{
    public class FilterStringValueDescriptionPairs<T> : FilterSelectableValues<IObjectDisplayInfo<T>>
    {
        /// <summary>
        /// Uses the distinct selected values. Decimals are written unquoted and invariant, and
        /// other values are single-quoted with inner quotes doubled. For example, O'Neil and Smith
        /// give "'O''Neil', 'Smith'". When nothing is selected the result is null, so ToString
        /// returns an empty string.
        /// </summary>
        protected override object SelectedFilterValues =>
            SelectableValues.Any(selectableValue => selectableValue.IsSelected)
                ? string.Join(", ", SelectableValues.Where(selectableValue => selectableValue.IsSelected).
                    Select(sv => sv.ObjectData.Value).Distinct().Select(v => string.Format(CultureInfo.InvariantCulture, typeof(T) == typeof(decimal) ? @"{0}" : "'{0}'", typeof(T) == typeof(decimal) ? (object)v : v?.ToString().Replace("'", "''"))))
                : null;

        public override IList<IPropertyValueInformationBase> CurrentValueInformation
        {
            get
            {
                // String items come first, then decimal items, and each record carries one image
                // entry at the 16x16 size. An item type other than string or decimal matches
                // neither branch, so the list is empty. A new list is built on every read.
                return SelectableValues.Where(selectableValue => selectableValue.IsSelected)
                    .OfType<ISelectableObject<IObjectDisplayInfo<string>>>().Select(sv => new
                        {
                            NumericValue = default(decimal?),
                            StringValue = sv.ObjectData.Value,
                            Description = sv.ObjectData.Description,
                            ImageId = sv.ObjectData.ImageId
                        })
                    .Concat(SelectableValues.Where(selectableValue => selectableValue.IsSelected)
                    .OfType<ISelectableObject<IObjectDisplayInfo<decimal>>>().Select(sv => new { NumericValue = (decimal?)sv.ObjectData.Value, StringValue = default(string), Description = sv.ObjectData.Description, ImageId = sv.ObjectData.ImageId }))
                    .Select(
                        objectData =>
                        (IPropertyValueInformationBase)new PropertyValueInformationBase(objectData.NumericValue,
                            objectData.StringValue, objectData.Description, new Dictionary<Enumerations.Pub.ImageSize, int>() { { Enumerations.Pub.ImageSize.Unit16x16, objectData.ImageId } }))
                    .ToList();
            }
        }

        /// <summary>
        /// Passes null as the operator list to the base constructor.
        /// </summary>
        public FilterStringValueDescriptionPairs(string abstractPropertyName, PropId abstractPropertyId,
            IList<ISelectableObject<IObjectDisplayInfo<T>>> selectableStringValueDescriptionPairs, FilterSelectType selectType,bool valuesInformationIsPartial,
            bool isHidden,
            bool isSelected,
            Units units = Units.Unknown, int? imageId = null,
            string toolTip = null
            )
            : base(abstractPropertyName, abstractPropertyId, selectableStringValueDescriptionPairs, units, selectType,valuesInformationIsPartial,
                isHidden,
           null,isSelected, imageId, toolTip: toolTip)
        {

        }

        public override void UpdateSelectableValues(IUnitsBasedFilter unitBaseFilter)
        {
            SelectableValues =
                new BindingList<ISelectableObject<IObjectDisplayInfo<T>>>(unitBaseFilter.ValuesInformation.DenullOpt()
                    .Select(
                        abstractProperty =>
                        {
                            var i = 0;
                            // When Images is null or has no 16x16 entry, i stays 0, so the item
                            // counts as having no image.
                            abstractProperty.Images?.TryGetValue(Enumerations.Pub.ImageSize.Unit16x16, out i);
                            // A missing string value falls back to the numeric value in invariant
                            // form, for example 2.5 becomes "2.5".
                            var stringValue = abstractProperty.StringValue ??
                                              string.Format(CultureInfo.InvariantCulture, "{0}",
                                                  abstractProperty.NumericValue);
                            var description = abstractProperty.Description;
                            // An item is selected when a current value matches its number, its
                            // string, or the composite "value⁞description". For example, "A1" with
                            // description "Steel" matches "A1⁞Steel".
                            var isSelected = unitBaseFilter.CurrentValueInformation != null &&
                                             unitBaseFilter.CurrentValueInformation.Any(cvi =>
                                             (cvi.NumericValue.HasValue && cvi.NumericValue == abstractProperty.NumericValue) ||
                                             (cvi.StringValue != null && (cvi.StringValue == stringValue ||
                                                                          cvi.StringValue == string.Format("{0}{1}{2}", stringValue, "⁞", description))));
                            // When T is decimal, NumericValue.Value is read, so every value then
                            // needs a number or the cast throws. The tool count is attached only
                            // when SupportsToolCounts is true.
                            return (ISelectableObject<IObjectDisplayInfo<T>>)new SelectableObject<IObjectDisplayInfo<T>>(
                                new ObjectDisplayInfo<T>((T)(typeof(T) == typeof(decimal) ? (object)abstractProperty.NumericValue.Value : stringValue),
                                description, i,
                                SupportsToolCounts ? abstractProperty.DistinctToolItemCount : (int?)null), isSelected);
                        }
                    ).ToList());
            // After the rebuild, a filter that is neither selected nor hidden has every match
            // cleared, so restored selections survive only on selected or hidden filters.
            if (!IsSelected && !IsHidden) UnselectAllSelectableValues();
        }
    }
}
