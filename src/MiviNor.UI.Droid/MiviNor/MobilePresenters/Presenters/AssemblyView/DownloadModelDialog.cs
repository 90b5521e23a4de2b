/*
 * Shows a dialog for browsing a tree of MenuItems and downloading one leaf entry. Show checks
 * write permission, then builds the dialog with a progress bar. When the menu task completes
 * successfully, OnMenuItemsLoad replaces the progress bar with a list backed by the current
 * _menuItems level. Tapping an entry with children descends one level, Back climbs to Parent, and
 * OK downloads the entry at _lastClickedPosition and dismisses the dialog. Dismissal clears
 * _dialog and _view, so a menu load that arrives late is ignored.
 */
using MiviNor.Common;
using MiviNor.CommonMobile.Presenters.AssemblyView.MenuItems;
using MiviNor.UI.Droid;
using Android.App;
using Android.Widget;
using System;
using System.Linq;
using System.Threading.Tasks;
using Android.Views;
using Android.Content;
using ClientLocalizableResources = MiviNor.Common.ClientLocalizableResources;

namespace MiviNor.MobilePresenters.Presenters.AssemblyView
{
    public class DownloadModelDialog
    {
        private View _view;
        private AlertDialog _dialog;
        private ListView _listView;
        private DownLoadModelDialogAdapter _adapter;
        private Activity _activity;
        /// <summary>
        /// Level currently shown; the adapter reads it through a closure, so reassigning it and
        /// calling NotifyDataSetChanged switches the list.
        /// </summary>
        private MenuItems _menuItems;
        /// <summary>
        /// Index within the current level that OK acts on; set to -1 after navigating between
        /// levels.
        /// </summary>
        private int _lastClickedPosition;

        public DownloadModelDialog(Activity activity)
        {
            _activity = activity;
        }

        public async void Show(Task<MenuItems> menuItems)
        {
            // Without write permission, only a toast is shown and no dialog is built.
            if (!await PermissionManager.AssertWritePermission(_activity))
            {
                Toast.MakeText(_activity, ClientLocalizableResources.Resource.DownloadError, ToastLength.Long).Show();
                return;
            }

            AlertDialog.Builder builder = new AlertDialog.Builder(_activity);

            _view = _activity.LayoutInflater.Inflate(Resource.Layout.DownloadModelListDialog, null);

            // The handlers passed here are empty; the real Back and OK handlers are attached to
            // the button views after the dialog is shown.
            builder.SetView(_view)
                .SetTitle(ClientLocalizableResources.Resource.DownloadModel)
                .SetPositiveButton(ClientLocalizableResources.Resource.OK, (o, arg) => { })
                .SetNegativeButton(ClientLocalizableResources.Resource.Cancel, (o, arg) => { })
                .SetNeutralButton(ClientLocalizableResources.Resource.ToolTipBack, (o, arg) => { });

            _dialog = builder.Create();
            // Clearing _view on dismiss makes OnMenuItemsLoad skip a load that finishes after the
            // dialog has closed.
            _dialog.DismissEvent += (s, e) => _view = null;
            _dialog.Show();

            // GetButton returns the buttons only once the dialog has been shown, so this must
            // follow Show. Both buttons start disabled until a selection or level change enables
            // them.
            var backButton = _dialog.GetButton((int) DialogButtonType.Neutral);
            backButton.Click += BackButtonClick;
            backButton.Enabled = false;

            var okButton = _dialog.GetButton((int) DialogButtonType.Positive);
            okButton.Click += OkButtonClick;
            okButton.Enabled = false;

            _dialog.DismissEvent += DialogOnDismiss;

            // The continuation runs only when the task completes successfully, so a faulted or
            // cancelled task leaves the progress bar showing. RunOnUiThread moves the view updates
            // onto the UI thread.
            menuItems.ContinueWith(task =>
            {
                _activity.RunOnUiThread(() => { OnMenuItemsLoad(task.Result); });
            }, TaskContinuationOptions.OnlyOnRanToCompletion);
        }

        /// <summary>
        /// Unhooks the handlers and drops the dialog and view, so a pending menu load finds nothing
        /// to update.
        /// </summary>
        private void DialogOnDismiss(object sender, EventArgs eventArgs)
        {
            _dialog.DismissEvent -= DialogOnDismiss;
            _dialog.GetButton((int)DialogButtonType.Neutral).Click -= BackButtonClick;
            _dialog.GetButton((int)DialogButtonType.Positive).Click -= OkButtonClick;
            _dialog = null;
            _view = null;
        }

        /// <summary>
        /// Hides the progress bar, shows the list, and attaches an adapter that reads the current
        /// _menuItems on every call.
        /// </summary>
        private void OnMenuItemsLoad(MenuItems menuItems)
        {
            if (_dialog == null || _view == null)
            {
                return;
            }
            _menuItems = menuItems;
            _listView = _view.FindViewById<ListView>(Resource.Id.OptionListView);
            _view.FindViewById<ProgressBar>(Resource.Id.ProgressBar).Visibility = ViewStates.Gone;
            _listView.Visibility = ViewStates.Visible;
            _listView.ItemClick += ListViewOnItemClick;
            _adapter = new DownLoadModelDialogAdapter(_activity.LayoutInflater, () => _menuItems);
            _listView.Adapter = _adapter;
            _adapter.NotifyDataSetChanged();
        }

        /// <summary>
        /// Records pos as the OK target. OK is enabled only when pos indexes a childless entry of
        /// the current level, and Back only when that level has a Parent. For example, pos -1 after
        /// descending disables OK and enables Back.
        /// </summary>
        private void UpdateButtonStates(int pos)
        {
            _lastClickedPosition = pos;
            Button okButton = _dialog.GetButton((int) DialogButtonType.Positive);
            Button backButton = _dialog.GetButton((int) DialogButtonType.Neutral);

            if (_menuItems == null)
            {
                okButton.Enabled = false;
                backButton.Enabled = false;
                return;
            }

            if (pos < 0 || _menuItems.Items == null || pos >= _menuItems.Items.Count())
            {
                okButton.Enabled = false;
            }
            else
            {
                MenuItemWrapper mi = _menuItems.Items.ElementAt(pos);
                okButton.Enabled = !mi.HasChildren;
            }

            backButton.Enabled = (_menuItems.Parent != null);
        }

        /// <summary>
        /// Tapping a leaf selects it. Tapping an entry with children makes its Children the current
        /// level, refreshes the list, and clears the checked row with -1, so OK has no target.
        /// </summary>
        private void ListViewOnItemClick(object sender, AdapterView.ItemClickEventArgs ea)
        {
            _listView.SetItemChecked(ea.Position, true);
            int actualIndex = ea.Position;
            int itemCount = _menuItems.Items.Count();
            // An out-of-range position only updates the buttons, which disables OK.
            if (actualIndex < 0 || actualIndex >= itemCount)
            {
                UpdateButtonStates(actualIndex);
                return;
            }

            var menuItem = _menuItems.Items.ElementAt(ea.Position);
            if (menuItem.HasChildren)
            {
                _menuItems = menuItem.Children;
                _adapter.NotifyDataSetChanged();
                actualIndex = -1;
                _listView.SetItemChecked(actualIndex, true);
            }
            UpdateButtonStates(actualIndex);
        }

        private void OkButtonClick(object sender, EventArgs eventArgs)
        {
            int pos = _lastClickedPosition;
            // Uses the last recorded position, which is -1 after any navigation, so OK does
            // nothing until a leaf is tapped.
            if (pos < 0 || pos >= _menuItems.Items.Count())
            {
                return;
            }

            var menuItem = _menuItems.Items.ElementAt(pos);
            menuItem.Download();
            _dialog.Dismiss();
        }

        private void BackButtonClick(object sender, EventArgs eventArgs)
        {
            // Before the menu loads, or at the top level, Back only resets the buttons.
            if (_menuItems == null || _menuItems.Parent == null)
            {
                UpdateButtonStates(-1);
                return;
            }
            // Climbs one level, refreshes the list and clears the selection.
            _menuItems = _menuItems.Parent;
            _adapter.NotifyDataSetChanged();
            _listView.SetItemChecked(-1, true);
            UpdateButtonStates(-1);
        }

        /// <summary>
        /// Lists whatever level the getData callback currently returns and keeps no copy, so the
        /// level switches only after NotifyDataSetChanged.
        /// </summary>
        private class DownLoadModelDialogAdapter : BaseAdapter
        {
            private readonly Func<MenuItems> _getData;
            private LayoutInflater _layoutInflater;

            public DownLoadModelDialogAdapter(LayoutInflater inflater, Func<MenuItems> getData)
            {
                _getData = getData;
                _layoutInflater = inflater;
            }

            public override Java.Lang.Object GetItem(int position)
            {
                return new Java.Lang.Integer(position);
            }

            public override long GetItemId(int position)
            {
                return position;
            }

            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                if (convertView == null)
                {
                    convertView = _layoutInflater.Inflate(Resource.Layout.DownloadModelListItem, parent, false);
                }

                var items = _getData();
                (convertView as TextView).Text = items.Items.ElementAt(position).Text;
                return convertView;
            }

            public override int Count
            {
                get
                {
                    // Reports 0 rows while getData yields null.
                    if (_getData != null && _getData() != null)
                    {
                        return _getData().Items.Count();
                    }

                    return 0;
                }
            }
        }
    }
}
