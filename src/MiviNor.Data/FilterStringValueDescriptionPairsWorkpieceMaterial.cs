/*
 * Adapts a generic string/description filter to workpiece materials. UpdateSelectableValues
 * rebuilds the selectable list from a units-based filter's ValuesInformation: each entry's string
 * value, description, standard material id and standard go into a MaterialInfo. Entries that match
 * the filter's current values are flagged. SelectedFilterValues and CurrentValueInformation then
 * read the selected entries back, the first as a quoted comma-separated string and the second as
 * property value records.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;
using MiviNor.Common.Core;

namespace MiviNor.Data
{
	#region Data objects

	#region FilterStringValueDescriptionPairs

	public class FilterStringValueDescriptionPairsWorkpieceMaterial : FilterStringValueDescriptionPairs<MiviNor.Interface.IMaterialInfo>
	{
		public FilterStringValueDescriptionPairsWorkpieceMaterial(string abstractPropertyName, MiviNor.Enumerations.Constants.PropId abstractPropertyId, IList<MiviNor.Interface.ISelectableObject<MiviNor.Interface.IObjectDisplayInfo<MiviNor.Interface.IMaterialInfo>>> selectableStringValueDescriptionPairs, MiviNor.Enumerations.Constants.FilterSelectType selectType, bool valuesInformationIsPartial, bool isHidden, bool isSelected)
			: base(abstractPropertyName, abstractPropertyId, selectableStringValueDescriptionPairs, selectType, valuesInformationIsPartial, isHidden, isSelected, MiviNor.Enumerations.Constants.Units.None)
		{
		}

		protected override object SelectedFilterValues
		{
			// Yields null when nothing is selected. Otherwise it takes the distinct selected
			// MaterialInfo objects and wraps each GroupName in single quotes, doubling any quotes
			// inside it, then joins them with ", ". For example, groups O'Hara and P give
			// "'O''Hara', 'P'". A null GroupName formats as ''.
			get { return SelectableValues.Any(selectableValue => selectableValue.IsSelected) ? string.Join(", ", SelectableValues.Where(selectableValue => selectableValue.IsSelected).Select(sv => sv.ObjectData.Value).Distinct().Select(v => string.Format(System.Globalization.CultureInfo.InvariantCulture, "\'{0}\'", v.GroupName?.Replace("'", "''")))) : null; }
		}

		public override void UpdateSelectableValues(DataContractsInterface.Filters.IUnitsBasedFilter unitBaseFilter)
		{
			SelectableValues = new BindingList<MiviNor.Interface.ISelectableObject<MiviNor.Interface.IObjectDisplayInfo<MiviNor.Interface.IMaterialInfo>>>(unitBaseFilter.ValuesInformation.DenullOpt().Select(abstractProperty =>
			{
				int imageId = 0;
				// imageId stays 0 when Images is null or has no Small entry.
				abstractProperty.Images?.TryGetValue(MiviNor.Enumerations.Pub.ImageSize.Small, out imageId);
				// Entries without a string value fall back to their numeric value, formatted with
				// the invariant culture so 4.5 always becomes "4.5".
				var stringValue = abstractProperty.StringValue ?? string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}", abstractProperty.NumericValue);
				var description = abstractProperty.Description;
				// A current value matches only if its string value is non-null and equal, and its
				// description is equal too; the result becomes the second SelectableObject
				// argument.
				var isModified = unitBaseFilter.CurrentValueInformation.AnyOpt(cvi => cvi.StringValue != null && cvi.StringValue == stringValue && cvi.Description == description);
				var v = new MaterialInfo(stringValue, description, abstractProperty.StandardMaterialId, abstractProperty.MaterialStandard);
				// The tool count is carried only when SupportsToolCounts is set; otherwise null is
				// passed.
				int? pc = SupportsToolCounts ? (int?) abstractProperty.DistinctToolItemCount : null;
				return (MiviNor.Interface.ISelectableObject<MiviNor.Interface.IObjectDisplayInfo<MiviNor.Interface.IMaterialInfo>>) new SelectableObject<MiviNor.Interface.IObjectDisplayInfo<MiviNor.Interface.IMaterialInfo>>(new ObjectDisplayInfo<MiviNor.Interface.IMaterialInfo>(v, description, imageId, pc, "{0}"), isModified);
			}).ToList());
			// After the rebuild, every value is unselected unless this filter is selected or
			// hidden.
			if (!IsSelected && !IsHidden) UnselectAllSelectableValues();
		}

		/// <summary>
		/// Emits one record per selected entry. Each record holds its GroupName and description,
		/// its small image id, zero for both tool holder ids, and the material id and standard.
		/// </summary>
		public override IList<MiviNor.DataContractsInterface.IPropertyValueInformationBase> CurrentValueInformation => SelectableValues.Where(selectableValue => selectableValue.IsSelected).Select(selectableValue => (MiviNor.DataContractsInterface.IPropertyValueInformationBase) new DataContracts.PropertyValueInformation(new PropertyValueInformationBase(null, selectableValue.ObjectData.Value.GroupName, selectableValue.ObjectData.Value.Description,
			#region Images

			new Dictionary<MiviNor.Enumerations.Pub.ImageSize, int>
			{
				{ MiviNor.Enumerations.Pub.ImageSize.Small, selectableValue.ObjectData.ImageId },
			}

			#endregion

			),
			#region ToolHolderId

			0,

			#endregion

			#region ToolHolderStandardId

			0,

			#endregion

			#region MaterialId

			selectableValue.ObjectData.Value.Id,

			#endregion

			#region MaterialStandard

			selectableValue.ObjectData.Value.Standard
			#endregion

			)).ToList();
	}

	#endregion
	#endregion
}
