/*
 * Lists machining feature items in a hierarchical drop-down, using Caption as both the item text
 * and the display text. It reports an image whenever ImageId is non-zero, yet returns no image
 * path. The two actions drive DropDownHelper's Select all and Deselect all buttons, which appear
 * only when the matching action is set.
 */
using System;
using MiviNor.Interface;

namespace MiviNor.UI.Droid.Infrastructure
{
	public class DropDownListMultiSelectFeatureAdapter : DropDownListHierarchicalAdapter<IMachiningFeatureEnumItem>
    {
        protected override string GetItemText(ISelectableObject<IMachiningFeatureEnumItem> item)
        {
            return item.ObjectData.Caption;
        }

        protected override bool ItemHasImage(ISelectableObject<IMachiningFeatureEnumItem> item)
        {
            return item.ObjectData.ImageId != 0;
        }

        protected override string GetItemImagePath(ISelectableObject<IMachiningFeatureEnumItem> item)
        {
            return null;
        }

        protected override string GetItemDisplayText(ISelectableObject<IMachiningFeatureEnumItem> item)
        {
            return item.ObjectData.Caption;
        }

        public Action OnSelectAll { get; set; }

        public Action OnDeselectAll { get; set; }

        public override bool ShowsApplyButton => false;
    }
}
