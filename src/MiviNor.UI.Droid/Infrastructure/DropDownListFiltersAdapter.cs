/*
 * Binds filter entries to the hierarchical drop-down list. Each entry wraps display info that
 * supplies the text, an optional count, and an image id. The image id is resolved to a path for
 * the currently selected brand.
 */
using System;
using Android.Graphics.Drawables;

using MiviNor.CommonMobile.Interfaces;
using MiviNor.Client.Infrastructure.Managers;

namespace MiviNor.UI.Droid.Infrastructure
{
    public class DropDownListFiltersAdapter<T> : DropDownListHierarchicalAdapter<Interface.IObjectDisplayInfo<T>>
    {
        protected override string GetItemText(Interface.ISelectableObject<Interface.IObjectDisplayInfo<T>> item)
        {
            if (item == null)
            {
                return null;
            }
            return item.ObjectData.DisplayText;
        }

        protected override string GetItemImagePath(Interface.ISelectableObject<Interface.IObjectDisplayInfo<T>> item)
        {
            // A null item, or one with no image, asks for image id 0.
            var imageId = item?.ObjectData.ImageId ?? 0;
            return ImagePathProvider.Instance.GetImagePath(imageId, ClientBranding.Instance.SelectedBrand.Brand);
        }

        protected override string GetItemDisplayText(Interface.ISelectableObject<Interface.IObjectDisplayInfo<T>> item)
        {
            var data = item.ObjectData;
            var val = GetItemText(item).Replace("\n","");
            // Line breaks are stripped and a count is appended when it is present. For example,
            // "Gold\n" with a count of 3 becomes "Gold  (3)".
            return data.Count.HasValue ? string.Format("{0}  ({1})", val, data.Count) : val;
        }

        protected override bool ItemHasImage(Interface.ISelectableObject<Interface.IObjectDisplayInfo<T>> item)
        {
            if (item == null)
            {
                return false;
            }
            // Only a positive image id counts as having an image.
            return item.ObjectData.ImageId > 0;
        }
    }
}
