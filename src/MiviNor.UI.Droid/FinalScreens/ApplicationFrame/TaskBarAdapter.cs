/*
 * Supplies the rows of the task bar list from the list of button view models that the owning
 * fragment assigns to Items. Each row shows the button's title and icon, a marker when the button
 * has a submenu, and a background taken from the theme: the flash background for the row at
 * FlashButtonIndex and the normal one otherwise. Whenever a row's background is a
 * TransitionDrawable, a 500 ms transition is posted to that row and the flash index is reset to
 * -1, so later binds use the normal background.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Widget;
using Java.Lang;
using MiviNor.CommonMobile.Presenters.TaskPanel;
using MiviNor.UI.Droid.Infrastructure;

namespace MiviNor.UI.Droid.FinalScreens.ApplicationFrame
{
    internal class TaskBarAdapter : BaseAdapter
    {
        /// <summary>
        /// List position of the row to flash, or -1 for none; the fragment sets it, and it is
        /// cleared once a transition starts.
        /// </summary>
        private int _flashButton;
        private Android.Views.LayoutInflater _inflater;
        private int _normalDrawableId;
        private int _flashDrawableId;
        /// <summary>
        /// Top padding of the first inflated row, reapplied to the top and bottom of every row
        /// because setting a background resource can change a view's padding.
        /// </summary>
        private int _verticalPadding;

        public List<TaskPanelButtonViewModel> Items { get; set; }

        public int FlashButtonIndex
        {
            get { return _flashButton; }
            set { _flashButton = value; }
        }

        /// <summary>
        /// Rows are built from Items directly in GetView, so no item object is exposed.
        /// </summary>
        public override Object GetItem(int position)
        {
            return null;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override Android.Views.View GetView(int position, Android.Views.View convertView, Android.Views.ViewGroup parent)
        {
            if (_inflater == null)
            {
                _inflater = Android.Views.LayoutInflater.From(parent.Context);
            }

            // Theme attributes are resolved only once, on the first bind; 0 means they have not
            // been read yet, and a missing attribute yields -1.
            if (_normalDrawableId == 0)
            {
                var attrs = parent.Context.Theme.ObtainStyledAttributes(new[] { MiviNor.UI.Droid.Resource.Attribute.task_bar_button_bg, MiviNor.UI.Droid.Resource.Attribute.task_bar_button_bg_flash });
                _normalDrawableId = attrs.GetResourceId(0, -1);
                _flashDrawableId = attrs.GetResourceId(1, -1);
            }

            if (convertView == null)
            {
                convertView = _inflater.Inflate(MiviNor.UI.Droid.Resource.Layout.taskbar_button, parent, /*dummy*/ false);
                // Padding is captured from the freshly inflated layout before any background is
                // set on it.
                _verticalPadding = convertView.PaddingTop;
            }

            TaskPanelButtonViewModel cButton = Items[position];
            convertView.FindViewById<TextView>(Android.Resource.Id.Text1).Text = cButton.Title;
            convertView.FindViewById<ImageViewEx>(Android.Resource.Id.Icon1).SetUrlDrawable(cButton.Image);
            convertView.FindViewById(Android.Resource.Id.Icon2).Visibility = cButton.HasSubmenu ? Android.Views.ViewStates.Visible : Android.Views.ViewStates.Gone;
            // Every bind reassigns the background, so a recycled row that had flashed goes back to
            // the normal background.
            convertView.SetBackgroundResource(position == _flashButton ? _flashDrawableId : _normalDrawableId);
            convertView.SetPadding(0, _verticalPadding, 0, _verticalPadding);

            var layerDrawable = convertView.Background as TransitionDrawable;

            if (layerDrawable != null)
            {
                // Posted so that the transition starts once the row is processed by its message
                // queue rather than during binding.
                convertView.Post(() =>
                {
                    layerDrawable.StartTransition(500);
                    _flashButton = -1;
                });
            }
            return convertView;
        }

        public override int Count
        {
            // Zero rows until Items is assigned.
            get { return Items != null ? Items.Count : 0; }
        }
    }
}
