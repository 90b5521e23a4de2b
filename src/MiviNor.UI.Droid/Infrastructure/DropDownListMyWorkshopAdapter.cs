/*
 * Hierarchical drop-down adapter for workshop filter items. It shows each item's DisplayText
 * without an image and passes the full set of selected values to an optional callback after each
 * selection change.
 */
using System;
using System.Collections.Generic;
using MiviNor.Interface;

namespace MiviNor.UI.Droid.Infrastructure
{
    class DropDownListMyWorkshopAdapter : DropDownListHierarchicalAdapter<IMyWorkshopFilterInfo>
    {
        protected override string GetItemText(ISelectableObject<IMyWorkshopFilterInfo> item)
        {
            return item.ObjectData.DisplayText;
        }

        protected override bool ItemHasImage(ISelectableObject<IMyWorkshopFilterInfo> item)
        {
            return false;
        }

        protected override string GetItemImagePath(ISelectableObject<IMyWorkshopFilterInfo> item)
        {
            return null;
        }

        protected override string GetItemDisplayText(ISelectableObject<IMyWorkshopFilterInfo> item)
        {
            return item.ObjectData.DisplayText;
        }

        public Action<IEnumerable<ISelectableObject<IMyWorkshopFilterInfo>>> SetSelectedItemsFunc { get; set; }

		protected override void SetItemSelected(ISelectableObject<IMyWorkshopFilterInfo> item, bool value)
		{
		    base.SetItemSelected(item, value);
		    // The base logic clears related groups, children or the previous selection through
		    // this same virtual path, so one click can invoke the callback several times, with the
		    // last call carrying the final selection.
		    SetSelectedItemsFunc?.Invoke(GetSelectedValues());
		}
    }
}
