/*
 * Drives a material filter drop-down over display-info items, showing each item's display text,
 * material group name and optional count. Every value given to AllValues is flattened to the first
 * subgroup of each entry, with parents detached, before the base class stores it. Selected values
 * come from that list once it exists, and before that from the initial selection or the single
 * selected value.
 */
using System.Collections.Generic;
using System.Linq;
using MiviNor.Client.Infrastructure.Material;
using MiviNor.Interface;

namespace MiviNor.UI.Droid.Infrastructure
{
    class DropDownListMaterialFilterAdapter : DropDownListMaterialAdapterBase<IObjectDisplayInfo<IMaterialInfo>>
    {
        protected override string GetItemText(ISelectableObject<IObjectDisplayInfo<IMaterialInfo>> item)
        {
            return item.ObjectData.DisplayText;
        }

        protected override string GetItemMaterialCode(ISelectableObject<IObjectDisplayInfo<IMaterialInfo>> item)
        {
            return item.ObjectData.Value.GroupName;
        }

        protected override string GetItemCount(ISelectableObject<IObjectDisplayInfo<IMaterialInfo>> item)
        {
            // A missing count gives null, so no count text is shown.
            return item.ObjectData.Count?.ToString();
        }

		/// <summary>
		/// Sources are tried in order: AllValues if set, else InitialSelectedValues, else
		/// SelectedValue.
		/// </summary>
		public override IEnumerable<ISelectableObject<IObjectDisplayInfo<IMaterialInfo>>> GetSelectedValues()
		{
            if (AllValues != null)
            {
                foreach (var item in AllValues)
                {
                    if (item.IsSelected)
                    {
                        // A selected child whose parent is also selected is skipped, so a selected
                        // group is reported once rather than with each of its members.
                        if (item.ParentObject == null || !item.ParentObject.IsSelected)
                        {
                            yield return item;
                        }
                    }
                }
            }
            else if (InitialSelectedValues != null)
            {
                foreach (var item in InitialSelectedValues)
                {
                    yield return item;
                }
            }
            else if (SelectedValue != null)
            {
                yield return SelectedValue;
            }
        }

		public override List<ISelectableObject<IObjectDisplayInfo<IMaterialInfo>>> AllValues
		{
			set
			{
				// Null is passed to the base unchanged.
				if (value != null)
				{
                    // Each entry must have at least one subgroup; its first one becomes the row.
                    value = value.Select(x => x.SubGroups[0]).ToList();
                    foreach (var item in value)
                    {
                        item.ParentObject = null;
                    }
                }

				base.AllValues = value;
			}
		}
    }
}
