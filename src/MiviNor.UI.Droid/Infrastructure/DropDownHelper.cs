/*
 * Shows an IDropDownAdapter's list as a floating dialog placed next to an anchor view. Drop is the
 * entry point: when the adapter is not ready, it covers the anchor with a small wait dialog and
 * calls LoadAndRun. When loading completes, it posts back through the anchor to dismiss that
 * dialog and call Drop again. Once the adapter is ready, the list dialog is created on first use
 * and reused afterwards. SetupAdapterDialog fills it for the current adapter, and
 * ShowAdapterDialog sizes, positions and shows it. Selections, top buttons and dismissals close it
 * and raise SimpleItemSelected or DropDownClosed.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views;
using Android.Widget;
using MiviNor.Common;
using System.Linq;

namespace MiviNor.UI.Droid.Infrastructure
{
    public class DropDownHelper: Java.Lang.Object, View.IOnTouchListener, IDialogInterfaceOnDismissListener
    {
        /// <summary>
        /// Covers the anchor while the adapter loads; it is disposed and cleared after loading so
        /// that Drop's retry takes the ready path.
        /// </summary>
        private Dialog _waitDialog;
        private Dialog _adapterDialog;
        /// <summary>
        /// Its SelectionMade event is subscribed only through the Adapter setter.
        /// </summary>
        private IDropDownAdapter _dropDownListAdapter;
        /// <summary>
        /// Root of the list dialog; ShowAdapterDialog adds its padding to the dialog size.
        /// </summary>
        private ViewGroup _windowFrame;
        private ListView _listView;
        private EditText _editText;
        private ViewGroup _editFrame;
        private Button _applyBtn;
        private Button _selectBtn;
        private Button _deselectBtn;
        /// <summary>
        /// Children beyond the first three are top buttons that SetupAdapterDialog adds, and
        /// removes again on the next setup.
        /// </summary>
        private ViewGroup _buttonFrame;

        /// <summary>
        /// Builds a title-less dialog with a transparent background that cancels on an outside
        /// touch; ShowWaitDialog sizes it to the anchor each time it is shown.
        /// </summary>
        private void CreateWaitDialog(Context ctx)
        {
            var waitDialog = new Dialog(ctx);
            waitDialog.RequestWindowFeature((int) WindowFeatures.NoTitle);
            waitDialog.SetContentView(LayoutInflater.From(ctx).Inflate(Resource.Layout.D_DropDownWait, null));
            waitDialog.SetCanceledOnTouchOutside(true);
            waitDialog.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
            waitDialog.Window.SetWindowAnimations(Resource.Style.dropdown_fade_animation);
            _waitDialog = waitDialog;
        }

        /// <summary>
        /// Places the wait dialog exactly over the anchor. The anchor's screen position is made
        /// relative to the origin of the screen bounds, and the size is copied from the anchor. For
        /// example, an anchor at screen (120, 300) with bounds starting at (0, 24) gives X 120 and
        /// Y 276.
        /// </summary>
        private void ShowWaitDialog(View anchor)
        {
            var screenBounds = anchor.GetScreenBounds();

            var locationInWindow = new int[2];
            anchor.GetLocationOnScreen(locationInWindow);
            locationInWindow[0] -= screenBounds.Left;
            locationInWindow[1] -= screenBounds.Top;

            var args = _waitDialog.Window.Attributes;
            // Left|Top gravity makes X and Y offsets from the top-left corner rather than from the
            // center.
            args.Gravity = GravityFlags.Left | GravityFlags.Top;
            args.X = locationInWindow[0];
            args.Y = locationInWindow[1];
            args.Width = anchor.Width;
            args.Height = anchor.Height;
            args.DimAmount = 0.2f;

            _waitDialog.Show();
        }

        /// <summary>
        /// Builds the list dialog once and caches its child views in fields for SetupAdapterDialog.
        /// The dismiss listener is this helper, so every way the dialog closes ends in
        /// DropDownClosed.
        /// </summary>
        private void CreateAdapterDialog(Context ctx)
        {
            var dlg = new Dialog(ctx);
            dlg.RequestWindowFeature((int)WindowFeatures.NoTitle);
            var rootView = LayoutInflater.From(ctx).Inflate(Resource.Layout.D_DropDown, null);
            rootView.Focusable = true;
            rootView.FocusableInTouchMode = true;
            _listView = rootView.FindViewById<ListView>(Resource.Id.dropdownlist);
            _buttonFrame = rootView.FindViewById<ViewGroup>(Resource.Id.buttonFrame);
            _applyBtn = rootView.FindViewById<Button>(Resource.Id.b_dd_apply);
            _applyBtn.Text = MiviNor.Common.ClientLocalizableResources.Resource.ApplyFilter;
            // Apply only dismisses the dialog; the dismissal itself raises DropDownClosed through
            // OnDismiss.
            _applyBtn.Click += (sender, args) => dlg.Dismiss();
            _selectBtn = rootView.FindViewById<Button>(Resource.Id.b_dd_select);
            _selectBtn.Text = MiviNor.Common.ClientLocalizableResources.Resource.SelectAll;
            _selectBtn.Click += SelectBtnOnClick;
            _deselectBtn = rootView.FindViewById<Button>(Resource.Id.b_dd_deselect);
            _deselectBtn.Text = MiviNor.Common.ClientLocalizableResources.Resource.DeselectAll;
            _deselectBtn.Click += DeselectBtnOnClick;
            _editFrame = rootView.FindViewById<ViewGroup>(Resource.Id.editFrame);
            _editText = rootView.FindViewById<EditText>(Resource.Id.dd_edit_text);
            // Every edit is pushed into the adapter's FilterString when an adapter is set.
            _editText.TextChanged += (s, e) =>
            {
                if (_dropDownListAdapter != null)
                {
                    _dropDownListAdapter.FilterString = _editText.Text;
                }

                var windowPos = new int[2];
                _editText.GetLocationInWindow(windowPos);
                var screenPos = new int[2];
                _editText.GetLocationOnScreen(screenPos);
            };

            // The clear button beside the edit box closes the whole drop-down through Hide.
            rootView.FindViewById<ImageButton>(Resource.Id.dd_edit_clear).Click += (s, a) => Hide();

            // Null if the inflated root is not a ViewGroup.
            _windowFrame = rootView as ViewGroup;

            dlg.SetContentView(rootView);
            dlg.SetCanceledOnTouchOutside(true);
            dlg.SetOnDismissListener(this);

            dlg.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
            dlg.Window.Attributes.DimAmount = 0.2f;

            _adapterDialog = dlg;
        }

        /// <summary>
        /// Binds the current adapter to the list and fits the edit box and button row to it, doing
        /// nothing unless the adapter reports IsReady. The edit and button frames are measured here
        /// so that ShowAdapterDialog can read their measured sizes.
        /// </summary>
        private void SetupAdapterDialog()
        {
            if (_dropDownListAdapter?.IsReady == true)
            {
                _listView.Adapter = (IListAdapter)_dropDownListAdapter;
                var da = _dropDownListAdapter as DropDownListSimpleAdapter;
                // Single-choice adapters get their selected row checked, and ShowAdapterDialog
                // later scrolls to it via CheckedItemPosition.
                if (da != null)
                {
                    _listView.SetItemChecked(da.SelectedIndex, true);
                }

                var dai = _dropDownListAdapter as IDropDownListAdapterBase;
                if (dai != null && !dai.SupportsMultiselect && !dai.ShowsEditbox)
                {
                    _listView.SetItemChecked(dai.SelectedIndex, true);
                }

                _listView.Visibility = ViewStates.Visible;
                _editFrame.Visibility = _dropDownListAdapter.ShowsEditbox ? ViewStates.Visible : ViewStates.Gone;
                if (LargeEditBox)
                {
                    _editText.SetTextSize(ComplexUnitType.Sp, 16f);
                }
                if (_dropDownListAdapter.ShowsEditbox)
                {
                    // A simple adapter reopens with its current filter text. For other adapters,
                    // setting Text to empty fires TextChanged, so FilterString is reset to empty
                    // as well.
                    if (_dropDownListAdapter is DropDownListSimpleAdapter)
                    {
                        _editText.Hint = "";
                        _editText.Text = _dropDownListAdapter.FilterString;
                    }
                    else
                    {
                        _editText.Hint = MiviNor.Common.ClientLocalizableResources.Resource.QuickSearchText;
                        _editText.Text = "";
                    }
                    // Measuring with an unspecified spec gives the frame's natural size, which
                    // ShowAdapterDialog adds to the dialog height and width.
                    _editFrame.Measure(_unspecSpec, _unspecSpec);
                }

                // Removes the top buttons left over from a previous setup and unhooks their click
                // handler before each removal, so that only the first three children remain.
                while (_buttonFrame.ChildCount > 3)
                {
                    var lastButton = (Button)_buttonFrame.GetChildAt(_buttonFrame.ChildCount - 1);
                    lastButton.Click -= TopButtonOnClick;
                    _buttonFrame.RemoveView(lastButton);
                }

                var fa = _dropDownListAdapter as DropDownListMultiSelectFeatureAdapter;

                // Apply shows only when the adapter asks for it; Select all and Deselect all show
                // only for the multi-select feature adapter, and only when the matching callback
                // is set.
                _applyBtn.Visibility = dai?.ShowsApplyButton == true ? ViewStates.Visible : ViewStates.Gone;
                _selectBtn.Visibility = fa?.OnSelectAll != null? ViewStates.Visible : ViewStates.Gone;
                _deselectBtn.Visibility = fa?.OnDeselectAll != null ? ViewStates.Visible : ViewStates.Gone;
                if (_dropDownListAdapter.TopButtons?.Count > 0)
                {
                    _buttonFrame.Visibility = ViewStates.Visible;
                    // The theme's selectable-item background becomes each new button's background;
                    // the typed array is recycled after the loop.
                    var typedArray = _buttonFrame.Context.Theme.ObtainStyledAttributes(new[] { Resource.Attribute.selectableItemBackground });
                    foreach (var label in _dropDownListAdapter.TopButtons.Keys)
                    {
                        var button = new Button(_buttonFrame.Context);
                        button.Background = typedArray.GetDrawable(0);
                        var paddingHor = ViewHelper.DpToPx(15);
                        button.SetPadding(paddingHor, button.PaddingTop, paddingHor, button.PaddingBottom);
                        button.SetMinimumHeight(ViewHelper.DpToPx(30));
                        button.SetMinHeight(ViewHelper.DpToPx(30));
                        button.SetTextSize(ComplexUnitType.Sp, 16f);
                        // TopButtonOnClick finds the command by looking up button.Text in
                        // TopButtons, so the label must match its key.
                        button.Text = label;
                        button.Click += TopButtonOnClick;
                        _buttonFrame.AddView(button, new ViewGroup.MarginLayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent) { RightMargin = ViewHelper.DpToPx(3) });
                    }
                    typedArray.Recycle();
                }
                // The row is hidden only when none of the three fixed buttons is visible and there
                // are no top buttons.
                _buttonFrame.Visibility = 
                    _applyBtn.Visibility != ViewStates.Visible && 
                    _selectBtn.Visibility != ViewStates.Visible && 
                    _deselectBtn.Visibility != ViewStates.Visible &&
                    !(_dropDownListAdapter.TopButtons?.Count > 0)
                        ? ViewStates.Gone : ViewStates.Visible;
                // Measured only when visible, matching ShowAdapterDialog, which reads the
                // measurement only for a visible frame.
                if (_buttonFrame.Visibility == ViewStates.Visible)
                {
                    _buttonFrame.Measure(_unspecSpec, _unspecSpec);
                }            
            }
        }

        /// <summary>
        /// An unspecified measure spec lets a view report its natural size without a parent limit.
        /// </summary>
        private readonly int _unspecSpec = View.MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified);

        /// <summary>
        /// When set, the keyboard is requested visible, and after showing, the edit box takes focus
        /// with the caret at the end.
        /// </summary>
        public bool FocusEditboxFirst { get; set; }

        /// <summary>
        /// Applied during setup as a 16sp edit text size.
        /// </summary>
        public bool LargeEditBox { get; set; }

        public bool Focusable { get; set; }

        public DropDownHelper()
        {
            Focusable = true;
        }

        /// <summary>
        /// Computes the list dialog's size and position relative to the anchor, then shows it. The
        /// adapter's desired list size grows by the visible edit and button frames and the root
        /// padding, and is widened to at least the anchor's width. It is then capped at the smaller
        /// of the screen height minus two margins or 600dp, and at 70% of the screen width.
        /// </summary>
        private void ShowAdapterDialog(View anchor)
        {

            var dialogSize = _dropDownListAdapter.GetDesiredSize(_listView);
            
            // A desired size under 10 px in either direction makes the method return without
            // showing anything.
            if (dialogSize.Width < 10 || dialogSize.Height < 10)
            {
                return;
            }

            if (_editFrame.Visibility == ViewStates.Visible)
            {
                dialogSize.Height += _editFrame.MeasuredHeight + (_editFrame.LayoutParameters as ViewGroup.MarginLayoutParams)?.BottomMargin ?? 0;
                dialogSize.Width = Math.Max(dialogSize.Width, _editFrame.MeasuredWidth);
            }

            if (_buttonFrame.Visibility == ViewStates.Visible)
            {
                dialogSize.Height += _buttonFrame.MeasuredHeight;
                dialogSize.Width = Math.Max(dialogSize.Width, _buttonFrame.MeasuredWidth);
            }

            dialogSize.Height += _windowFrame.PaddingTop + _windowFrame.PaddingBottom;
            dialogSize.Width += _windowFrame.PaddingLeft + _windowFrame.PaddingRight;

            // The drop-down is at least as wide as its anchor, unless the 70% cap below cuts it.
            dialogSize.Width = Math.Max(dialogSize.Width, anchor.Width);

            var screenMargin = ViewHelper.DpToPx(5);

            var windowRect = anchor.GetWindowBounds();
            var screenRect = anchor.GetScreenBounds();

            var locationInWindow = new int[2];
            anchor.GetLocationInWindow(locationInWindow);
            var locationInScreen = new int[2];
            anchor.GetLocationOnScreen(locationInScreen);

            // Positions are made relative to the origin of the window and screen bounds, and both
            // rectangles are shifted to start at 0,0, so all later math uses coordinates local to
            // the bounds.
            locationInWindow[0] -= windowRect.Left;
            locationInWindow[1] -= windowRect.Top;

            locationInScreen[0] -= screenRect.Left;
            locationInScreen[1] -= screenRect.Top;

            windowRect.Offset(-windowRect.Left, -windowRect.Top);
            screenRect.Offset(-screenRect.Left, -screenRect.Top);

            var minLeft = screenMargin;
            var maxRight = screenRect.Width() - screenMargin;
            var minTop = screenMargin;
            var maxBottom = screenRect.Height() - screenMargin;

            // With hypothetical values of 10 px for two margins and 1650 px for 600dp, a 2000 px
            // tall bounds gives a cap of min(1990, 1650) = 1650.
            var maxDropDownHeight = Math.Min(screenRect.Height() - screenMargin * 2, ViewHelper.DpToPx(600));
            var maxDropdownWidth = (int)(screenRect.Width() * 0.7);

            dialogSize.Height = Math.Min(dialogSize.Height, maxDropDownHeight);
            dialogSize.Width = Math.Min(dialogSize.Width, maxDropdownWidth);

            // fitsRight tests the dialog left-aligned with the anchor against the right limit;
            // fitsLeft tests it right-aligned with the anchor's right edge against the left limit.
            var fitsRight = locationInScreen[0] + dialogSize.Width < maxRight;
            var fitsLeft = locationInScreen[0] + anchor.Width - dialogSize.Width > minLeft;
            var fitsBelow = false;
            var fitsAbove = false;

            // A side is chosen only when the dialog is at least as tall as the anchor. It goes
            // below if it fits from the anchor's top down to maxBottom. Otherwise it goes above if
            // half of it fits under the anchor's middle and all of it fits up from the anchor's
            // bottom. Otherwise the lower or upper quarter of the screen decides, and if neither
            // applies it is centered. Example: maxBottom 1990, anchor at 1500 and 100 tall, dialog
            // 800 tall: 800 < 490 fails, but 400 < 440 and 800 < 1590 both hold, so it opens
            // above.
            if (dialogSize.Height >= anchor.Height)
            {
                if (dialogSize.Height < maxBottom - locationInScreen[1])
                {
                    fitsBelow = true;
                }
                else if ((dialogSize.Height/2) < maxBottom - locationInScreen[1] - anchor.Height/2)
                {
                    if (dialogSize.Height < locationInScreen[1]+anchor.Height - minTop)
                    {
                        fitsAbove = true;
                    }
                }
                else if (locationInScreen[1] > screenRect.Height()*0.75)
                {
                    fitsAbove = true;
                }
                else if (locationInScreen[1] < screenRect.Height() * 0.25)
                {
                    fitsBelow = true;
                }
            }

            // This is the anchor's top in screen terms, assuming the window is centered vertically
            // in the screen bounds. The fit tests above use locationInScreen, but placement uses
            // this value.
            var locationInScreenVerticalCenter = (screenRect.Height() - windowRect.Height()) / 2 + locationInWindow[1];
            var targetWindowCenter = Math.Min((screenRect.Height() - windowRect.Height()) / 2, screenRect.Height() / 4);
            // The top edge sits at the anchor's top when opening below, is aligned to the anchor's
            // bottom when opening above, and is otherwise centered on the anchor, one pixel higher
            // in each case. It is then clamped to minTop, and last to maxBottom, which wins if
            // both clamps apply.
            var dialogFrameY = locationInScreenVerticalCenter - 1 + (fitsBelow ? 0 : fitsAbove ? anchor.Height - dialogSize.Height : (anchor.Height - dialogSize.Height) / 2);
            if (dialogFrameY < minTop)
            {
                dialogFrameY = minTop;
            }

            if (dialogFrameY + dialogSize.Height > maxBottom)
            {
                dialogFrameY = maxBottom - dialogSize.Height;
            }
            
            // When the window is shorter than the screen, dh is the smaller of that half
            // difference, a quarter of the screen, and the free vertical space. Otherwise it is
            // the part of the dialog reaching below the screen's middle, capped by the room above
            // the dialog.
            var dh = targetWindowCenter > 0 ? Math.Min(targetWindowCenter, maxBottom - minTop - dialogSize.Height) : Math.Min(dialogFrameY - minTop, Math.Max(0, dialogFrameY + dialogSize.Height - (int)(screenRect.Height() * 0.5f)));


            var args = _adapterDialog.Window.Attributes;
            // The dialog is left-aligned with the anchor if it fits to the right, right-aligned
            // with the anchor if it fits to the left, and otherwise pinned against the right
            // limit.
            args.X = fitsRight ? locationInScreen[0] 
                : fitsLeft ? locationInScreen[0] + anchor.Width - dialogSize.Width 
                : maxRight - dialogSize.Width;
            args.Height = dialogSize.Height;
            args.Width = dialogSize.Width;
            args.SoftInputMode = SoftInput.AdjustPan | (FocusEditboxFirst ? SoftInput.StateAlwaysVisible : SoftInput.StateUnchanged);
            args.Gravity = GravityFlags.Left | GravityFlags.Top;
            // dh becomes a fraction of twice its size, and Y is reduced by the same amount: dh 100
            // on a 2000 px bounds gives VerticalMargin 0.1 and Y reduced by 200 px.
            args.VerticalMargin = dh / 0.5f / screenRect.Height();
            args.Y = dialogFrameY - (int)(args.VerticalMargin * screenRect.Height());
            // The animation matches the chosen side, and a centered dialog fades in.
            args.WindowAnimations = fitsBelow ? Resource.Style.dropdown_from_top_animation : fitsAbove ? Resource.Style.dropdown_from_bottom_animation : Resource.Style.dropdown_fade_animation;

            _adapterDialog.Show();

            if (FocusEditboxFirst)
            {
                // Posted to run after Show returns, moving focus to the edit box and the caret to
                // the end of its text.
                _editText.Post(() =>
                {
                    _editText.RequestFocus();
                    _editText.SetSelection(_editText.Text.Length);
                });
            }

            // Scrolls to the row checked in SetupAdapterDialog.
            _listView.SetSelection(_listView.CheckedItemPosition);
        }

        public IDropDownAdapter Adapter
        {
            get
            {
                return _dropDownListAdapter;
            }
            
            // Moves the SelectionMade subscription from the old adapter to the new one. Assigning
            // the same instance again is ignored, so the handler is never attached twice. The new
            // adapter reaches the list only at the next Drop.
            set
            {
                if (ReferenceEquals(value, _dropDownListAdapter))
                    return;

                if (_dropDownListAdapter != null)
                {
                    _dropDownListAdapter.SelectionMade -= AdapterOnSelectionMade;
                }
                _dropDownListAdapter = value;
                if (_dropDownListAdapter != null)
                {
                    _dropDownListAdapter.SelectionMade += AdapterOnSelectionMade;
                }
            }
        }

        /// <summary>
        /// The command is looked up by the button's label, and the drop-down closes only if the
        /// command could execute.
        /// </summary>
        private void TopButtonOnClick(object sender, EventArgs eventArgs)
        {
            var button = (Button)sender;
            var command = _dropDownListAdapter.TopButtons[button.Text];
            if (command.CanExecute(null))
            {
                command.Execute(null);
                Hide();
            }
        }

        /// <summary>
        /// Any selection closes the dialog, which also raises DropDownClosed. A simple adapter with
        /// an index other than -1 additionally raises SimpleItemSelected.
        /// </summary>
        private void AdapterOnSelectionMade(object sender, EventArgs eventArgs)
        {
            if (_adapterDialog != null && _adapterDialog.IsShowing)
            {
                _adapterDialog.Dismiss();
            }

            var simpleAdapter = _dropDownListAdapter as DropDownListSimpleAdapter;
            if (simpleAdapter != null && simpleAdapter.SelectedIndex != -1)
            {
                OnSimpleItemSelected(simpleAdapter.SelectedIndex);
            }
        }

        private void DeselectBtnOnClick(object sender, EventArgs eventArgs)
        {
            var fa = _dropDownListAdapter as DropDownListMultiSelectFeatureAdapter;
            fa?.OnDeselectAll();
        }

        private void SelectBtnOnClick(object sender, EventArgs eventArgs)
        {
            var fa = _dropDownListAdapter as DropDownListMultiSelectFeatureAdapter;
            fa?.OnSelectAll();
        }

        public event EventHandler DropDownClosed;

        protected virtual void OnDropDownClosed()
        {
            DropDownClosed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Returns silently without an adapter. While loading, an existing wait dialog is reused.
        /// The completion callback retries Drop only if the wait dialog is still showing, so a load
        /// that finishes after it was dismissed shows nothing.
        /// </summary>
        public void Drop(View parentView)
        {
            if (_dropDownListAdapter == null)
                return;
            if (!_dropDownListAdapter.IsReady)
            {
                if (_waitDialog == null)
                {
                    CreateWaitDialog(parentView.Context);
                }
                ShowWaitDialog(parentView);
                _dropDownListAdapter.LoadAndRun(t =>
                {
                    parentView.Post(() =>
                    {
                        if (_waitDialog != null && _waitDialog.IsShowing)
                        {
                            _waitDialog.Dismiss();
                            _waitDialog.Dispose();
                            _waitDialog = null;
                            Drop(parentView);
                        }
                    });
                });
                return;
            }
            if (_adapterDialog == null)
            {
                CreateAdapterDialog(parentView.Context);
            }
            SetupAdapterDialog();
              
            ShowAdapterDialog(parentView);
        }

        /// <summary>
        /// Closes whichever dialog is showing. Closing the list dialog raises DropDownClosed
        /// through OnDismiss, but closing the wait dialog does not, because it has no dismiss
        /// listener here.
        /// </summary>
        public void Hide()
        {
            if (_adapterDialog?.IsShowing == true)
            {
                _adapterDialog.Dismiss();
            }
            if (_waitDialog?.IsShowing == true)
            {
                _waitDialog.Dismiss();
            }
        }

        /// <summary>
        /// A touch outside closes both dialogs and is consumed; all other events pass through.
        /// </summary>
        public bool OnTouch(View v, MotionEvent e)
        {
            if (e.Action == MotionEventActions.Outside)
            {
                Hide();
                return true;
            }
            return false;
        }

        public event EventHandler<AdapterView.ItemSelectedEventArgs> SimpleItemSelected;

        /// <summary>
        /// Only the position is filled in; parent and view are null and the id is 0.
        /// </summary>
        protected virtual void OnSimpleItemSelected(int position)
        {
            SimpleItemSelected?.Invoke(this, new AdapterView.ItemSelectedEventArgs(null, null, position, 0));
        }

        /// <summary>
        /// Registered only on the list dialog, so it fires when that dialog closes through Apply, a
        /// selection, an outside touch or Hide.
        /// </summary>
        public void OnDismiss(IDialogInterface dialog)
        {
            OnDropDownClosed();
        }
    }
}
