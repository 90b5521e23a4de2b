/*
 * Drives a material drop-down whose rows are the first subgroup of each selectable material the
 * workpiece helper returns for a brand, and wires an advanced selection dialog in as the base
 * adapter's extra action. The constructor resolves the brand, sets the initial selection, keeps
 * its own copy of the unflattened list and builds the flat row list from it. The dialog either
 * selects a matching existing row, or appends a new material to the kept list and rebuilds the
 * rows from it. In both cases it refreshes both adapters and reports the selection.
 */
using System.Collections.Generic;
using System.Linq;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.Material;
using MiviNor.Data;
using MiviNor.Enumerations;
using MiviNor.Interface;
using MiviNor.CommonMobile.Helpers;
using Enum = MiviNor.Enumerations.Enum;

namespace MiviNor.UI.Droid.Infrastructure
{
    class DropDownListMaterialFeatureAdapter : DropDownListMaterialAdapterBase<IMaterialInfo>
    {
        /// <summary>
        /// Brand used to build the rows; when the caller passes Unknown it holds the client's
        /// selected brand instead.
        /// </summary>
        readonly Enum.Brand _materialBrand;
        /// <summary>
        /// New list holding the same item objects as the caller's list, so appending here leaves
        /// the caller's list unchanged, but changing IsSelected on an item also changes it for the
        /// caller.
        /// </summary>
        readonly List<ISelectableObject<IMaterialInfo>> _values;

		public DropDownListMaterialFeatureAdapter(List<ISelectableObject<IMaterialInfo>> values, ISelectableObject<IMaterialInfo> selected, Enum.Brand materialBrand = Enum.Brand.Unknown)
		{
			// Unknown means "use whatever brand the client is currently branded as".
			if (materialBrand == Enum.Brand.Unknown)
			{
				materialBrand = ClientBranding.Instance.SelectedBrand.Brand;
			}
			_materialBrand = materialBrand;
            AdvancedAction = ShowMaterialSelectionDialog;
            // Without an explicit selection, the helper picks a default from the unflattened
            // values.
            SelectedValue = selected ?? MobileMaterialHelper.GetDefaultSelection(values);

			var adjusted = WorkpieceMaterialHelper.GetSelectableMaterials(values, materialBrand).ToList();
			_values = new List<ISelectableObject<IMaterialInfo>>(values);
			// Each entry is replaced by its first subgroup, so every entry the helper returns must
			// have at least one subgroup.
			adjusted = adjusted.Select(x => x.SubGroups[0]).ToList();
			foreach (var value in adjusted)
			{
				// Clearing the parent makes each subgroup a top-level row with no group to expand.
				value.ParentObject = null;
			}
			AllValues = adjusted;
		}

		protected override string GetItemText(ISelectableObject<IMaterialInfo> item)
		{
            // Items without an Id show their Description; others show "Standard - Name", for
            // example "EN - S235".
            if (!item.ObjectData.Id.HasValue)
            {
                return item.ObjectData.Description;
            }

			return item.ObjectData.Standard + " - " + item.ObjectData.Name;
        }

		protected override string GetItemMaterialCode(ISelectableObject<IMaterialInfo> item)
		{
			return item.ObjectData.GroupName;
		}
		/// <summary>
		/// Feature rows never show a count.
		/// </summary>
		protected override string GetItemCount(ISelectableObject<IMaterialInfo> item)
		{
			return null;
		}

        /// <summary>
        /// Runs as the advanced action without being awaited, so selection results reach listeners
        /// only through OnSelectionMade at the end.
        /// </summary>
        async void ShowMaterialSelectionDialog()
        {
            var brand = _materialBrand == Enum.Brand.Unknown ? ClientBranding.Instance.SelectedBrand.Brand : _materialBrand;
            var material = await WorkpieceMaterialHelper.RequestAdvancedMaterialDescriptionFromUser(IsRootSelectable, brand, _values.Select(x => x.ObjectData.GroupName));
            // A cancelled dialog, or one that returns no material, leaves the selection unchanged.
            if (material?.Material == null)
            {
                return;
            }

            string formatString = "{0} - {1}";
            // Because && binds tighter than ||, a row matches in one of two ways: its group equals
            // the material group and the text equals its description or "group - description", or,
            // with no group check, its "group - description" equals "MaterialGroupText -
            // MaterialName". For example, group "P" and description "Steel" match the text "P -
            // Steel".
            var targetItem = AllValues.FirstOrDefault(item => item.ObjectData.GroupName == material.Material.MaterialGroup
                                                              && (item.ObjectData.Description == material.Text
                                                                  || string.Format(formatString, item.ObjectData.GroupName, item.ObjectData.Description) ==
                                                                  material.Text)
                                                              ||
                                                              string.Format(formatString, item.ObjectData.GroupName, item.ObjectData.Description) ==
                                                              string.Format(formatString, material.MaterialGroupText, material.MaterialName));

            if (targetItem == null)
            {
                // The new entry's description is MaterialName when MaterialId is positive, and
                // otherwise the material's own Description.
                var newVal = new SelectableObject<IMaterialInfo>(new MaterialInfo(material.MaterialGroupText,
                    material.MaterialId > 0 ? material.MaterialName : material.Material.Description, material.MaterialId,
                    material.MaterialStandard, material.MaterialName, material.MaterialBrand), selected: true);
                AllValues.Clear();
                // Clearing every kept item first leaves the new entry as the only selected one.
                _values.ForEach(item => item.IsSelected = false);
                _values.Add(newVal);
                brand = _materialBrand == Enum.Brand.Unknown ? ClientBranding.Instance.SelectedBrand.Brand : _materialBrand;
                // Unlike the constructor, this rebuild does not clear ParentObject, so the expand
                // check below can open the new entry's group.
                var adjusted = WorkpieceMaterialHelper.GetSelectableMaterials(_values, brand);
                AllValues = adjusted.Select(x => x.SubGroups[0]).ToList();
                // Registers the new entry with the base selection handler, so later toggles of it
                // are tracked.
                newVal.PropertyChanged += SelectableObjectSelectedChanged;
                UpdateFilter(true);
                SelectedValue = newVal;
            }
            else
            {
                // Marks only the matched row as selected.
                AllValues.ForEach(item => item.IsSelected = item == targetItem);
                SelectedValue = targetItem;
            }

            if (SelectedValue?.ParentObject != null && !GroupIsExpanded(SelectedValue.ParentObject))
            {
                ToggleExpanded(SelectedValue.ParentObject);
            }
            SelectedValue.IsSelected = true;

            NotifyDataSetChanged();
            // Both the list and the combined spinner view are refreshed before the selection is
            // reported.
            CombinedAdapter.NotifyDataSetChanged();
            OnSelectionMade(true);
        }
    }
}
