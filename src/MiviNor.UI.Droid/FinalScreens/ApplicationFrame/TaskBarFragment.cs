/*
 * Shows the task panel's visible buttons in a list and acts on taps. The Model setter subscribes
 * to the model's RedrawButtons event, which rebuilds the list on the UI thread through Update;
 * clearing the model in OnDestroy unsubscribes. A tap runs the command of a plain button, or opens
 * a PopupTaskWindow with the button's submenu beside the row. The checked rows are then synced
 * with each button's selection state. View teardown disposes the adapter, the list view and the
 * popup.
 */
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.OS;
using Android.Widget;
using Android.Views;
using MiviNor.CommonMobile.Presenters.TaskPanel;
using MiviNor.UI.Droid.Infrastructure;
using AdapterView = Android.Widget.AdapterView;
using Rectangle = Android.Graphics.Rect;

namespace MiviNor.UI.Droid.FinalScreens.ApplicationFrame
{
    internal class TaskBarFragment :  FragmentBase, AdapterView.IOnItemClickListener
    {
        private ListView _listView;
        private const string Expandable = "expandable";
        private const string Text = "text";
        private const string ImageId = "image_id";
        private TaskBarAdapter _adapter;
        private TaskPanelViewModel _model;
        /// <summary>
        /// The most recent submenu popup; it is replaced on each submenu tap and disposed with the
        /// view.
        /// </summary>
        protected PopupTaskWindow PopupWindow;

        public TaskBarFragment(TaskPanelViewModel model)
        {
            Model = model;
        }

        /// <summary>
        /// Setting the model moves the RedrawButtons subscription from the old model to the new
        /// one, so only the current model drives redraws, and assigning null just unsubscribes.
        /// </summary>
        private TaskPanelViewModel Model
        {
            get { return _model; }
            set
            {
                if (_model != null)
                {
                    _model.RedrawButtons -= OnRedrawButtons;
                }

                _model = value;

                if (_model != null)
                {
                    _model.RedrawButtons += OnRedrawButtons;
                }
            }
        }

        public override void OnAttach(Activity activity)
        {
            base.OnAttach(activity);
            // The model must come from the constructor; attaching without one throws.
            if (Model == null)
                throw new System.InvalidOperationException("Can not attact a fragment without a model!");
        }

        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);
            // Update needs _listView, which can only be found here once the view exists.
            _listView = View.FindViewById<ListView>(Resource.Id.taskbarList);
            _listView.OnItemClickListener = this;
            Update();
        }

        void OnRedrawButtons()
        {
            // The event may fire off the UI thread, so the rebuild is marshalled onto it, and it
            // is skipped unless IsAlive returns true.
            if (IsAlive())
                Activity.RunOnUiThread(Update);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return inflater.Inflate(Resource.Layout.task_bar, container, attachToRoot: false);
        }

        public override void OnDestroyView()
        {
            // The click listener is cleared before the list view is disposed, so the list no
            // longer refers back to this fragment.
            DisposeObject(ref _adapter);
            if (_listView != null)
            {
                _listView.OnItemClickListener = null;
            }
            DisposeObject(ref _listView);
            DisposeObject(ref PopupWindow);
            base.OnDestroyView();
        }

        public override void OnDestroy()
        {
            // Clearing the model unsubscribes from RedrawButtons.
            Model = null;
            base.OnDestroy();
        }

        private void Update()
        {
            // List positions count only visible buttons, so an index into Model.Buttons is
            // translated: with buttons A (hidden), B, C and ScrollToButtonIndex 2, C is at list
            // position 1, and a hidden target gives -1.
            List<TaskPanelButtonViewModel> buttons = Model.Buttons.Where(x => x.IsVisible).ToList();
            var selectedPosition = buttons.FindIndex(x => x.IsSelected);
            var buttonToScrollTo = Model.ScrollToButtonIndex >= 0 ? buttons.IndexOf(Model.Buttons[Model.ScrollToButtonIndex]) : -1;

            // The adapter is created once and reused; later calls only replace its items.
            if (_adapter == null)
            {
                _adapter = new TaskBarAdapter();
                _adapter.Items = buttons;
                _listView.Adapter = _adapter;
            }
            _adapter.Items = buttons;
            _adapter.FlashButtonIndex = buttonToScrollTo;
            _adapter.NotifyDataSetChanged();
            // The selected button's row is checked, and the list scrolls to the flash target if
            // there is one, otherwise to the selection.
            _listView.SetItemChecked(selectedPosition, true);
            _listView.SmoothScrollToPosition(buttonToScrollTo >= 0 ? buttonToScrollTo : selectedPosition);

            // The scroll request is consumed by resetting it to -1, so the next redraw neither
            // flashes nor scrolls to it again.
            if (Model.ScrollToButtonIndex >= 0)
                Model.ScrollToButtonIndex = -1;
        }

        /// <summary>
        /// Opens the submenu to the right of the tapped row at 2.5 times the row's width, for
        /// example 400 px for a 160 px row.
        /// </summary>
        private void ShowPopupWindow(TaskPanelButtonViewModel btn, View view)
        {
            PopupWindow = new PopupTaskWindow(Activity);
            PopupWindow.Init((int) (view.Width*2.5), /*height*/ ViewGroup.LayoutParams.WrapContent, btn.SubmenuItems, /*isTaskBar*/ true);

            var rect = new Rectangle();
            view.RootView.GetLocalVisibleRect(rect);
            var position = new int[2];
            view.GetLocationInWindow(position);
            var height = PopupWindow.GetDesiredHeight();
            // If the popup fits below the row's top, it is aligned with that top; if it fits on
            // screen, it is moved up to end at the visible bottom; otherwise it starts at the
            // window top. For example, with the row at y 900, height 300 and bottom 1000, the
            // offset is -rowHeight+1000-900-300.
            if (position[1] + height < rect.Bottom)
            {
                PopupWindow.ShowAsDropDown(view, view.Width, -view.Height);
            }
            else if (height < rect.Bottom)
            {
                PopupWindow.ShowAsDropDown(view, view.Width, -view.Height + rect.Bottom - position[1] - height);
            }
            else
            {
                PopupWindow.ShowAsDropDown(view, view.Width, -view.Height - position[1]);
            }
        }

        public void OnItemClick(AdapterView parent, View view, int position, long id)
        {
            // The position maps into the visible buttons, matching the order of the adapter's
            // list.
            var btn = Model.Buttons.Where(b => b.IsVisible).ElementAt(position);
            if (!btn.HasSubmenu)
                btn.ExecuteCommand();
            else
                ShowPopupWindow(btn, view);

            // Checked states are reapplied from each visible button's IsSelected, so the checked
            // rows follow the model rather than the tap.
            var itemId = 0;
            foreach (var button in Model.Buttons.Where(b => b.IsVisible))
            {
                _listView.SetItemChecked(itemId, button.IsSelected);
                itemId++;
            }
        }
    }
}
