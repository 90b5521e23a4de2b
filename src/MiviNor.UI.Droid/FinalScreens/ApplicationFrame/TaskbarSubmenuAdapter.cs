/*
 * Builds the rows of a submenu popup from TaskPanelSubmenuItem entries, using the taskbar row
 * layout or the general popup row layout according to the flag given at construction. Each row
 * shows the item's icon, title and optional subtitle, applies the item's optional image margin and
 * size to the icon, and is disabled as a whole when the item is disabled. A null item list is
 * treated as empty.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Nfc;
using Android.Views;
using Android.Widget;
using MiviNor.CommonMobile.Presenters.TaskPanel;
using MiviNor.UI.Droid.Infrastructure;

namespace MiviNor.UI.Droid.FinalScreens.ApplicationFrame
{
    internal class TaskbarSubmenuAdapter : BaseAdapter
    {
        private readonly IList<TaskPanelSubmenuItem> _items;
        private readonly bool _isTaskBar;

        public TaskbarSubmenuAdapter(IList<TaskPanelSubmenuItem> items, bool isTaskBar)
        {
            _isTaskBar = isTaskBar;
            _items = items ?? new List<TaskPanelSubmenuItem>();
        }

        public override Java.Lang.Object GetItem(int position)
        {
            return null;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            if (convertView == null)
            {
                // Both row layouts must contain the icon, headerTitleText and subTitleText views,
                // since those ids are looked up below.
                convertView = Android.Views.LayoutInflater.From(parent.Context).Inflate(_isTaskBar ? Resource.Layout.taskbar_submenu_list_item : Resource.Layout.popup_menu_item, parent, /*dummy*/ false);
            }

            var item = _items[position];
            var image = convertView.FindViewById<ImageViewEx>(Resource.Id.icon);
            image.SetUrlDrawable(item.Image, item.ImageSize);

            // Margin and size are applied only when the item sets them; otherwise the values from
            // the layout stay.
            if (item.ImageMargin != null)
                SetImageMargins(image, item);

            if (item.ImageSize != null)
                SetImageSize(image, item);

            convertView.FindViewById<TextView>(Resource.Id.headerTitleText).Text = item.Title;
            var subTitle = convertView.FindViewById<TextView>(Resource.Id.subTitleText);
            subTitle.Text = item.SubTitle;
            // A null or empty subtitle collapses its view, so no blank line appears under the
            // title.
            subTitle.Visibility = string.IsNullOrEmpty(item.SubTitle) ? ViewStates.Gone : ViewStates.Visible;

            (convertView as ViewGroup).SetViewEnabled(!item.Disabled);
            return convertView;
        }

        public override int Count => _items.Count;

        private void SetImageMargins(Android.Widget.ImageView image, TaskPanelSubmenuItem item)
        {
            // One margin value is used on every side except the right, which is at least 5 dp in
            // pixels; for example, a margin of 2 where 5 dp is 10 px gives 2, 2, 10, 2.
            var layoutParams = (ViewGroup.MarginLayoutParams)image.LayoutParameters;

            var imageMargin = item.ImageMargin ?? layoutParams.LeftMargin;
            layoutParams.SetMargins(imageMargin, imageMargin, Math.Max(imageMargin, 5f.DpToPx()), imageMargin);
        }

        private void SetImageSize(Android.Widget.ImageView image, TaskPanelSubmenuItem item)
        {
            // Each dimension falls back to the current layout value when the item's size does not
            // provide it.
            image.LayoutParameters.Width = item.ImageSize?.Width ?? image.LayoutParameters.Width;
            image.LayoutParameters.Height = item.ImageSize?.Height ?? image.LayoutParameters.Height;
        }
    }
}
