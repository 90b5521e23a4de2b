/*
 * Provides the RecyclerView view holders that draw spreadsheet cells and turn their touch gestures
 * into row callbacks. The non-generic base reports press, click and long click to an
 * IRowEventsCallback, and a long press can select the cell text and offer Copy or Send. The
 * generic subclass binds a typed cell model: Bind stores the row, moves the PropertyChanged
 * subscription to the new model, then calls BindCell. The derived holders draw add-related items,
 * editable string and int cells, first-column cells with indentation and an expander, and
 * checkable cells.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using Android.Content;
using Android.Views;
using Android.Widget;
using Java.Lang;
using MiviNor.CommonMobile;
using MiviNor.CommonMobile.Helpers;
using MiviNor.CommonMobile.Presenters.ProductView;
using Math = System.Math;

namespace MiviNor.UI.Droid.Infrastructure.SpreadSheet
{
    /// <summary>
    /// Gesture logic shared by all cells; subclasses decide how to bind a model and whether text
    /// can be shared.
    /// </summary>
    abstract class SpreadSheetHolder : Android.Support.V7.Widget.RecyclerView.ViewHolder, View.IOnClickListener, View.IOnLongClickListener, View.IOnTouchListener
    {
        protected SpreadSheetHolder(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
            :base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Listeners are attached only when a parent callback is given, so a holder built with null
        /// stays inert and keeps a slop of zero.
        /// </summary>
        protected SpreadSheetHolder(View itemView, IRowEventsCallback parent)
            :base(itemView)
        {
            _parent = parent;

            if (_parent != null)
            {
                ItemView.SetOnClickListener(this);
                ItemView.SetOnTouchListener(this);
                ItemView.SetOnLongClickListener(this);
                // The slop is squared so OnTouch can compare squared distances without a square
                // root; for example, a slop of 8 px is stored as 64.
                _squaredTouchSlop = ViewConfiguration.Get(ItemView.Context).ScaledTouchSlop;
                _squaredTouchSlop *= _squaredTouchSlop;
            }
        }

        public abstract void Bind(INotifyPropertyChanged cell, SpreadSheetRow row);

        private readonly IRowEventsCallback _parent;
        private readonly float _squaredTouchSlop;
        /// <summary>
        /// Left indent per nesting level: 20 dp converted to pixels once, when the class is first
        /// used.
        /// </summary>
        public static int NestingLevelWidth = ViewHelper.DpToPx(20f);

        protected SpreadSheetRow Row;

        /// <summary>
        /// True from touch-down until the finger moves past the slop, the touch ends, or a long
        /// press finds no text to select.
        /// </summary>
        private bool _touchHeld;
        /// <summary>
        /// Set when a long press selected text and the row is also long-clickable; the choice
        /// between sharing and row long click waits for release or movement.
        /// </summary>
        private bool _touchHeldLong;
        private float _touchX;
        private float _touchY;

        /// <summary>
        /// Reached only when a parent exists, because the listener is attached only then.
        /// </summary>
        public void OnClick(View v)
        {
            _parent.RowClicked(Row);
        }

        /// <summary>
        /// A long press on a row with no shareable text goes straight to the row callback;
        /// otherwise the text is selected and either shared at once or held for a decision.
        /// </summary>
        public bool OnLongClick(View v)
        {
            var textTouchAvailable = CanShareText();
            var rowLongClickable = _parent.RowLongClickable(Row);
            if (textTouchAvailable)
            {
                // selecting text
                SelectText(true);

                if (rowLongClickable)
                {
                    // text + row long touch available => wait for touch release
                    _touchHeldLong = true;
                    // Stops the parent (the RecyclerView) from taking the gesture over, so a later
                    // Move still reaches OnTouch and can cancel the selection.
                    ItemView.Parent.RequestDisallowInterceptTouchEvent(true);
                }
                else
                {
                    // only text touch available => show selection options
                    ShareText();
                }
            }
            else
            {
                // no text selection available
                _touchHeld = false;
                if (rowLongClickable)
                {
                    // but row long touch available
                    _parent.RowLongClicked(Row);
                }
            }

            // Returning true consumes the long press, so no click follows it.
            return true;
        }

        /// <summary>
        /// Tracks the gesture for the pressed state and for the pending text-or-row long-click
        /// decision.
        /// </summary>
        public bool OnTouch(View v, MotionEvent e)
        {
            if (e.Action == MotionEventActions.Down)
            {
                _touchHeld = true;
                _touchHeldLong = false;
                _touchX = e.GetX();
                _touchY = e.GetY();

                // Marks the row as pressed for the parent; it is cleared with null when the touch
                // ends.
                _parent.RowPressed(Row);
            }

            // Squared distance against squared slop: with a slop of 64, moving by (6, 5) gives 61
            // and stays a press, while (6, 6) gives 72 and ends it.
            if (e.Action == MotionEventActions.Move && _touchHeld && Math.Abs((e.GetX() - _touchX) * (e.GetX() - _touchX) + (e.GetY() - _touchY) * (e.GetY() - _touchY)) > _squaredTouchSlop)
            {
                _touchHeld = false;
                // A drag after a text-selecting long press drops the selection, lets the parent
                // intercept again and reports a row long click instead.
                if (_touchHeldLong)
                {
                    // cancel long touch
                    SelectText(false);
                    ItemView.Parent.RequestDisallowInterceptTouchEvent(false);
                    _parent.RowLongClicked(Row);
                }
            }

            if (e.Action == MotionEventActions.Up || e.Action == MotionEventActions.Cancel)
            {
                // The pressed state is cleared through the view's message queue rather than during
                // this event.
                ItemView.Post(() =>
                {
                    _parent.RowPressed(null);
                });
                // Release without moving after a held long press opens the share menu.
                if (e.Action == MotionEventActions.Up && _touchHeldLong && _touchHeld)
                {
                    ShareText();
                }
                _touchHeld = false;
            }

            // Returning false leaves the view's own click and long-click detection running.
            return false;
        }

        /// <summary>
        /// No-op by default; the generic holder overrides it with a real selection.
        /// </summary>
        protected virtual void SelectText(bool select)
        {
        }
        protected abstract bool CanShareText();
        protected abstract void ShareText();
    }


    /// <summary>
    /// Binds a cell model of type T and keeps the view in sync through the model's PropertyChanged
    /// event.
    /// </summary>
    abstract class SpreadSheetHolder<T> : SpreadSheetHolder where T : INotifyPropertyChanged
    {
        protected SpreadSheetHolder(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        protected SpreadSheetHolder(View itemView, IRowEventsCallback parent)
            : base(itemView, parent)
        {
        }

        protected abstract void BindCell(T cell);

        /// <summary>
        /// Order matters: Row and Model must be set before BindCell, which reads them. A cell that
        /// is not a T throws on the cast.
        /// </summary>
        public override void Bind(INotifyPropertyChanged cell, SpreadSheetRow row)
        {
            Row = row;
            Model = (T)cell;
            BindCell((T)cell);
        }

        #region Model chagned

        private T _model;
        /// <summary>
        /// The setter moves the subscription from the old model to the new one, so a recycled
        /// holder stops reacting to the cell it showed before.
        /// </summary>
        protected T Model
        {
            get { return _model; }
            set
            {
                if (_model != null && OnPropertyChangedEventHandler != null)
                {
                    _model.PropertyChanged -=OnPropertyChangedEventHandler;
                }
                _model = value;
                if (_model != null && OnPropertyChangedEventHandler != null)
                {
                    _model.PropertyChanged += OnPropertyChangedEventHandler;
                }
            }
        }
        /// <summary>
        /// Assigned or combined in subclass constructors, so it exists before the first Bind;
        /// several subclasses add to it with +=.
        /// </summary>
        protected PropertyChangedEventHandler OnPropertyChangedEventHandler { get; set; }

        #endregion

        #region Share text

        protected override bool CanShareText()
        {
            // Only a StringCellModel with a non-empty value can be shared; for every other model
            // type a long press goes to the row.
            return !string.IsNullOrEmpty((Model as StringCellModel)?.StringValue);
        }

        /// <summary>
        /// Shows a popup with Copy (id 0) and Send (id 1) for the cell text.
        /// </summary>
        protected override void ShareText()
        {
            string payload = (Model as StringCellModel)?.StringValue ?? string.Empty;

            // Reset on every show so the dismiss handler can tell whether an item was chosen.
            _itemClicked = false;
            var menu = new PopupMenu(ItemView.Context, ItemView);
            menu.Menu.Add(0, 0, 0, Common.ClientLocalizableResources.Resource.Copy);
            menu.Menu.Add(0, 1, 1, Common.ClientLocalizableResources.Resource.Send);
            menu.MenuItemClick += (s, e) =>
            {
                _itemClicked = true;
                if (e.Item.ItemId == 0)
                {
                    // Copy puts the text on the clipboard as plain text and ends the selection
                    // right away.
                    ClipData clip = ClipData.NewPlainText("spreadsheet clip", payload);
                    ((ClipboardManager) ItemView.Context.GetSystemService(Context.ClipboardService)).PrimaryClip = clip;
                    SelectText(false);
                }
                else if (e.Item.ItemId == 1)
                {
                    // The chooser title previews at most 4 lines and 200 characters; the full text
                    // still goes in the extra.
                    var prefix = payload;
                    var lines = prefix.Split(new[] {Environment.NewLine}, StringSplitOptions.None);
                    if (lines.Length > 4)
                    {
                        prefix = string.Join(Environment.NewLine, lines.Take(4).ToArray());
                    }

                    if (prefix.Length > 200)
                    {
                        // The prefix is always a leading part of the payload, so cutting the
                        // payload gives the same characters. For example, 250 characters on one
                        // line become the first 197 plus "...", 200 in total.
                        prefix = payload.Substring(0, 197) + "...";
                    }
                    var hint = $"{Common.ClientLocalizableResources.Resource.Send}: \"{prefix}\"";

                    var intent = new Intent(Intent.ActionSend);
                    intent.PutExtra(Intent.ExtraText, payload);
                    intent.SetType("text/plain");
                    // For Send, the selection stays visible while the chooser is open and is
                    // cleared in the result callback.
                    MainActivity.Instance.StartActivityForResultEx(Intent.CreateChooser(intent, hint), (r, i) =>
                    {
                        SelectText(false);
                    });
                }
            };
            // Dismissal without a choice clears the selection; when an item was chosen, that
            // item's handler clears it instead.
            menu.DismissEvent += (s, e) =>
            {
                if (!_itemClicked)
                {
                    SelectText(false);
                }
            };
            menu.Show();
        }


        #endregion

        #region Select text

        /// <summary>
        /// Makes the text selectable and selects all of it, or undoes this. Does nothing when the
        /// holder has no selectable TextView.
        /// </summary>
        protected override void SelectText(bool select)
        {
            var textView = SelectableTextView;
            if (textView == null)
            {
                return;
            }

            if (select)
            {
                // SetTextIsSelectable changes the view's focus and click flags, so the original
                // values are saved here and restored on deselect.
                _focusable = textView.Focusable;
                _focusableTouch = textView.FocusableInTouchMode;
                _clickable = textView.Clickable;
                _longClickable = textView.LongClickable;

                textView.SetTextIsSelectable(true);
                global::Android.Text.Selection.SelectAll((textView.TextFormatted as global::Android.Text.ISpannable));
                textView.RequestFocus();
            }
            else
            {
                // The flags are restored only when the text is spannable, the same kind of text
                // that selection was applied to.
                if (textView.TextFormatted is global::Android.Text.ISpannable)
                {
                    global::Android.Text.Selection.RemoveSelection((textView.TextFormatted as global::Android.Text.ISpannable));
                    textView.SetTextIsSelectable(false);

                    textView.Focusable = _focusable;
                    textView.FocusableInTouchMode = _focusableTouch;
                    textView.Clickable = _clickable;
                    textView.LongClickable = _longClickable;
                }
            }
        }

        private bool _itemClicked;
        /// <summary>
        /// Null disables selection; the editable and first-column holders return their text views.
        /// </summary>
        protected virtual TextView SelectableTextView => null;
        private bool _focusable;
        private bool _focusableTouch;
        private bool _clickable;
        private bool _longClickable;

        #endregion
    }

    /// <summary>
    /// Shows the title and image of an add-related item; it has no live updates and no selectable
    /// text.
    /// </summary>
    class SpreadSheetHolderAddRelated : SpreadSheetHolder<AddRelatedItemCellModel>
    {
        public ImageViewEx ImageView { get; }
        public TextView TextView { get; }

        public SpreadSheetHolderAddRelated(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public SpreadSheetHolderAddRelated(View itemView, IRowEventsCallback parent)
            : base(itemView, parent)
        {
            TextView = ItemView.FindViewById<TextView>(Resource.Id.Title);
            ImageView = ItemView.FindViewById<ImageViewEx>(Resource.Id.Image);
        }

        protected override void BindCell(AddRelatedItemCellModel cell)
        {
            TextView.Text = cell.Title;
            ImageHelper.SetUrlDrawable(ImageView, cell.Image);
        }
    }

    /// <summary>
    /// Two-way binding between an EditText and an editable model value. Model changes reach the
    /// view through PropertyChanged; the view reaches the model through Save, on focus loss or on
    /// Done or Enter.
    /// </summary>
    abstract class SpreadSheetHolderEdit<T> : SpreadSheetHolder<EditableCellModel<T>>
    {
        public EditText EditText { get; }
        public ImageViewEx AccessoryView { get; }

        protected SpreadSheetHolderEdit(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        protected SpreadSheetHolderEdit(View itemView, IRowEventsCallback parent)
            : base(itemView, parent)
        {
            // The text field and the accessory image use the platform's built-in Text1 and Button1
            // ids.
            EditText = ItemView.FindViewById<EditText>(Android.Resource.Id.Text1);
            ((View) EditText).FocusChange += EditTextOnFocusChange;
            EditText.EditorAction += EditTextOnEditorAction;

            AccessoryView = ItemView.FindViewById<ImageViewEx>(Android.Resource.Id.Button1);

            // Assigned, not combined, so model updates for this holder only refresh the edit text.
            OnPropertyChangedEventHandler = OnModelPropertyChange;
        }

        protected override void BindCell(EditableCellModel<T> cell)
        {
            // Focus is cleared first so that a field being edited does not stay focused while it
            // shows another cell.
            EditText.ClearFocus();

            string newValue = GetEditableValue(cell);
            // The text is set only when it differs, which avoids needless updates to the text and
            // cursor.
            if (EditText.Text != newValue)
            {
                EditText.Text = newValue;
            }

            // None hides the accessory and frees its space, Space hides it but keeps the gap, and
            // any other type shows it.
            AccessoryView.Visibility = cell.AccessoryType == CellAccessoryType.None ? ViewStates.Gone : (cell.AccessoryType == CellAccessoryType.Space ? ViewStates.Invisible : ViewStates.Visible);
            // Removing the handlers before adding them keeps rebinding from stacking duplicate
            // subscriptions.
            AccessoryView.Click -= AccessoryViewOnClick;
            AccessoryView.LongClick -= AccessoryViewOnLongClick;
            if (cell.AccessoryType == CellAccessoryType.Image)
            {
                ImageHelper.SetUrlDrawable(AccessoryView, cell.AccessoryImage);
                var haveImageButton = Model.AccessoryImageCommand != null;
                var haveImageTooltip = !string.IsNullOrEmpty(Model.AccessoryImageTooltip);
                // A tap runs the command, or shows the tooltip when there is no command. A long
                // press is wired only when both exist, so the tooltip stays reachable.
                if (haveImageButton || haveImageTooltip)
                {
                    AccessoryView.Click += AccessoryViewOnClick;
                }
                if (haveImageButton && haveImageTooltip)
                {
                    AccessoryView.LongClick += AccessoryViewOnLongClick;
                }
            }
        }

        private void EditTextOnFocusChange(object sender, View.FocusChangeEventArgs focusChangeEventArgs)
        {
            if (!focusChangeEventArgs.HasFocus)
            {
                // Captured so the delayed check can tell whether the holder was rebound to another
                // cell in the meantime.
                var oldModel = Model;
                // hack: editable text on samsung can lose focus for a few ms => save model only after a small delay, if the model is still the same
                EditText.PostDelayed(() =>
                {
                    // Saves only if focus is still gone after the delay and the holder still shows
                    // the same model; otherwise the text may belong to another cell.
                    if (EditText.IsFocused == false)
                    {
                        if (oldModel == Model)
                        {
                            Save();
                        }
                        else
                        {
                            Logger.Log.Debug("  SSEditableCell: focus loss, Model has changed, not saving");
                        }
                    }
                    else
                    {
                        Logger.Log.Debug("  SSEditableCell: focus restored");
                    }
                }, 200);
            }
        }

        private void EditTextOnEditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            // Covers the IME Done action and a hardware Enter key-down; for IME actions the event
            // can be null, so it is checked first.
            if (e.ActionId == Android.Views.InputMethods.ImeAction.Done
                || e.Event != null && e.Event.Action == KeyEventActions.Down && e.Event.KeyCode == Keycode.Enter)
            {
                Save();

                var inputMethodManager = (Android.Views.InputMethods.InputMethodManager)EditText.Context.GetSystemService(Context.InputMethodService);
                // Closes the soft keyboard after committing the value.
                inputMethodManager.HideSoftInputFromWindow(EditText.WindowToken, 0);
            }
        }

        /// <summary>
        /// The command takes priority; the tooltip is the fallback when there is no command.
        /// </summary>
        private void AccessoryViewOnClick(object sender, EventArgs e)
        {
            if (Model.AccessoryImageCommand != null)
            {
                Model.AccessoryImageCommand();
            }
            else if (!string.IsNullOrEmpty(Model.AccessoryImageTooltip))
            {
                TooltipHelper.ShowTooltip(Model.AccessoryImageTooltip, AccessoryView, GravityFlags.Left, 3000).AndDoNothing();
            }
        }

        /// <summary>
        /// Reached only when both a command and a tooltip exist, since BindCell wires the long
        /// click only then.
        /// </summary>
        private void AccessoryViewOnLongClick(object sender, View.LongClickEventArgs e)
        {
            if (Model.AccessoryImageCommand != null && !string.IsNullOrEmpty(Model.AccessoryImageTooltip))
            {
                TooltipHelper.ShowTooltip(Model.AccessoryImageTooltip, AccessoryView, GravityFlags.Left, 3000).AndDoNothing();
            }
        }

        /// <summary>
        /// The formatter used whenever model text is written into the view.
        /// </summary>
        protected abstract string GetEditableValue(EditableCellModel<T> model);
        /// <summary>
        /// Returns true only when the model took the value; Save reformats the text only in that
        /// case.
        /// </summary>
        protected abstract bool SetEditableValue(EditableCellModel<T> model, string value);
        /// <summary>
        /// Only PropertyChanged events with this name refresh the text.
        /// </summary>
        protected abstract string GetEditablePropertyName();

        /// <summary>
        /// Ignores other properties and skips the write when the text already matches, so typing is
        /// not disturbed.
        /// </summary>
        private void OnModelPropertyChange(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == GetEditablePropertyName())
            {
                string value = GetEditableValue(Model);
                if (EditText.Text != value)
                {
                    EditText.Text = value;
                }
            }
        }

        /// <summary>
        /// Rejected input leaves the model and text as they are. Accepted input is reformatted from
        /// the model, with the cursor placed at the end.
        /// </summary>
        private void Save()
        {
            if (!SetEditableValue(Model, EditText.Text))
                return;

            // Example for int: typing "007" parses to 7, the model formats it as "7", the field is
            // rewritten and the cursor goes to position 1.
            string value = GetEditableValue(Model) ?? "";
            if ((EditText.Text ?? "") != value)
            {
                EditText.Text = value;
                EditText.SetSelection(value.Length);
            }
        }

        /// <summary>
        /// Long-press selection works on the edit field itself.
        /// </summary>
        protected override TextView SelectableTextView => EditText;
    }

    class SpreadSheetHolderEditString : SpreadSheetHolderEdit<string>
    {
        public SpreadSheetHolderEditString(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public SpreadSheetHolderEditString(View itemView, IRowEventsCallback parent)
            : base(itemView, parent)
        {
        }

        protected override string GetEditableValue(EditableCellModel<string> model)
        {
            return model.Value;
        }

        /// <summary>
        /// An unchanged value returns false, so Save skips the reformat step.
        /// </summary>
        protected override bool SetEditableValue(EditableCellModel<string> model, string value)
        {
            if (model.Value != value)
            {
                model.Value = value;
                return true;
            }
            return false;
        }

        protected override string GetEditablePropertyName()
        {
            return nameof(EditableCellModel<string>.Value);
        }
    }

    class SpreadSheetHolderEditInt : SpreadSheetHolderEdit<int>
    {
        public SpreadSheetHolderEditInt(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public SpreadSheetHolderEditInt(View itemView, IRowEventsCallback parent)
            : base(itemView, parent)
        {
        }

        protected override string GetEditableValue(EditableCellModel<int> model)
        {
            // Formatted in the current culture, the same culture int.TryParse uses when reading
            // the text back.
            return model.Value.ToString(System.Globalization.CultureInfo.CurrentCulture);
        }

        protected override bool SetEditableValue(EditableCellModel<int> model, string value)
        {
            int intValue;
            // Text that does not parse, such as "abc", leaves the model unchanged and stays in the
            // field. A parsed value is reported as accepted even when it equals the old one.
            if (int.TryParse(value, out intValue))
            {
                model.Value = intValue;
                return true;
            }
            return false;
        }

        protected override string GetEditablePropertyName()
        {
            return nameof(EditableCellModel<int>.Value);
        }
    }

    /// <summary>
    /// First-column cell: an indent by nesting depth, an optional image, text, an expand/collapse
    /// control and a current-item marker. Every view except the offset spacer may be missing from
    /// the layout.
    /// </summary>
    class SpreadSheetHolderFirst<T> : SpreadSheetHolder<T> where T : FirstCellModel
    {
        public ImageViewEx ExpanderImage { get; }
        public View OffsetView { get; }
        public ImageViewEx ImageView { get; }
        public View CurrentImage { get; }
        public TextView TextView { get; }

        protected override TextView SelectableTextView => TextView;

        public SpreadSheetHolderFirst(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public SpreadSheetHolderFirst(View itemView, IRowEventsCallback parent)
            : base(itemView, parent)
        {
            OffsetView = ItemView.FindViewById(Resource.Id.SpreadSheetViewRowOffset);
            ExpanderImage = ItemView.FindViewById<ImageViewEx>(Resource.Id.SpreadSheetViewRowExpandable);
            if (ExpanderImage != null)
            {
                ExpanderImage.Click += ExpanderOnClick;
            }
            ImageView = ItemView.FindViewById<ImageViewEx>(Resource.Id.SpreadSheetViewRowImage);
            CurrentImage = ItemView.FindViewById(Resource.Id.ImageCurrent);
            if (CurrentImage != null)
            {
                CurrentImage.Click += CurrentImageOnClick;
            }
            TextView = ItemView.FindViewById<TextView>(Resource.Id.SpreadSheetViewRowText);
            // Combined with +=, so a subclass such as the checkable holder can add its own
            // handler.
            OnPropertyChangedEventHandler += ModelOnPropertyChanged;
        }

        /// <summary>
        /// The offset view is required. For example, DeepLevel 2 gives a left margin of 2 ×
        /// NestingLevelWidth, about 40 dp.
        /// </summary>
        protected override void BindCell(T model)
        {
            ((ViewGroup.MarginLayoutParams)OffsetView.LayoutParameters).LeftMargin = model.DeepLevel * NestingLevelWidth;

            var hasImage = false;
            if (ImageView != null)
            {
                // With no image URL, the image's parent container is hidden, not just the image.
                hasImage = !string.IsNullOrEmpty(model.Image);
                ((View)ImageView.Parent).Visibility = hasImage ? ViewStates.Visible : ViewStates.Gone;
            }
            if (TextView != null)
            {
                BindText(model);
            }
            if (ExpanderImage != null)
            {
                BindExpander(model);
            }
            // hasImage can be true only when ImageView exists, so this load is reached only with a
            // view; the size comes from its layout parameters.
            if (hasImage)
            {
                Size size = new Size(ImageView.LayoutParameters.Width, ImageView.LayoutParameters.Height);
                ImageHelper.SetUrlDrawable(ImageView, model.Image, size);
            }

            if (CurrentImage != null)
            {
                CurrentImage.Visibility = model.IsCurrent ? ViewStates.Visible : ViewStates.Gone;
            }
        }

        /// <summary>
        /// Empty text hides the view and skips assigning it; the weight follows IsBold on every
        /// bind.
        /// </summary>
        protected virtual void BindText(T model)
        {
            var visible = !string.IsNullOrEmpty(model.Text);
            TextView.Visibility = visible ? ViewStates.Visible : ViewStates.Gone;
            TextView.SetTypeface(null, model.IsBold ? global::Android.Graphics.TypefaceStyle.Bold : global::Android.Graphics.TypefaceStyle.Normal);
            // in some cases, call of SetText may be very expensive, so let's check if it changed
            if (visible && TextView.Text != model.Text)
                TextView.Text = model.Text;

        }

        private void CurrentImageOnClick(object sender, EventArgs e)
        {
            TooltipHelper.ShowTooltip(Common.ClientLocalizableResources.Resource.CurrentJob, CurrentImage, GravityFlags.Right, 2000).AndDoNothing();
        }

        /// <summary>
        /// Asks the row to toggle, then redraws the expander from the model's current state without
        /// waiting for a change event.
        /// </summary>
        private void ExpanderOnClick(object sender, EventArgs e)
        {
            Row?.ChangeExpandCollapseState();
            BindExpander(Model);
        }

        /// <summary>
        /// Collapsed and Expanded show their images. NoData keeps the space empty so text stays
        /// aligned, and any other state removes the expander from the layout.
        /// </summary>
        private void BindExpander(T model)
        {
            ExpanderImage.Visibility = ViewStates.Visible;
            if (model.DropDownState == DropDownState.Collapsed)
            {
                ExpanderImage.SetImageResource(Resource.Drawable.collapsed_hq);
            }
            else if (model.DropDownState == DropDownState.Expanded)
            {
                ExpanderImage.SetImageResource(Resource.Drawable.expanded_hq);
            }
            else if (model.DropDownState == DropDownState.NoData)
            {
                ExpanderImage.Visibility = ViewStates.Invisible;
            }
            else
            {
                ExpanderImage.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// Refreshes are posted to the view's message queue and read Model when they run, not the
        /// sender, so they draw whatever the holder shows at that moment.
        /// </summary>
        private void ModelOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(FirstCellModel.DropDownState))
            {
                ExpanderImage?.Post(() =>
                {
                    BindExpander(Model);
                });
            }
            if (e.PropertyName == nameof(FirstCellModel.Text))
            {
                TextView.Post(() =>
                {
                    BindText(Model);
                });
            }
        }
    }

    /// <summary>
    /// Adds a checkbox or radio button chosen per cell, kept in sync with IsChecked both ways.
    /// </summary>
    class SpreadSheetHolderCheckable<T> : SpreadSheetHolderFirst<T> where T : CheckableCellModelBase
    {
        private readonly Android.Widget.CompoundButton _checkBox;
        private readonly Android.Widget.CompoundButton _radioButton;
        public Android.Widget.CompoundButton CheckButton { get; private set; }

        public SpreadSheetHolderCheckable(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public SpreadSheetHolderCheckable(View itemView, IRowEventsCallback parent)
            : base(itemView, parent)
        {
            _radioButton = ItemView.FindViewById<RadioButton>(Resource.Id.SpreadSheetViewRowSelection);
            _radioButton.CheckedChange += CheckButtonOnCheckedChange;

            _checkBox = ItemView.FindViewById<CheckBox>(Resource.Id.SpreadSheetViewRowCheck);
            _checkBox.CheckedChange += CheckButtonOnCheckedChange;
            OnPropertyChangedEventHandler += ModelOnPropertyChanged;
        }

        /// <summary>
        /// Writes only when the state differs, which stops the loop of model change, button update
        /// and change event.
        /// </summary>
        protected void CheckButtonOnCheckedChange(object sender, Android.Widget.CompoundButton.CheckedChangeEventArgs checkedChangeEventArgs)
        {
            if (Model != null && checkedChangeEventArgs.IsChecked != Model.IsChecked)
            {
                Model.IsChecked = checkedChangeEventArgs.IsChecked;
            }
        }

        protected override void BindCell(T model)
        {
            base.BindCell(model);
            if (model != null)
            {
                // Checkbox selects the checkbox; any other type selects the radio button. When the
                // model is not Visible the chosen button is made invisible but keeps its space.
                CheckButton = model.SelectorType == CheckableCellSelectorType.Checkbox ? _checkBox : _radioButton;
                CheckButton.Visibility = model.Visible ? ViewStates.Visible : ViewStates.Invisible;
                (model.SelectorType == CheckableCellSelectorType.Radio ? _checkBox : _radioButton).Visibility = ViewStates.Gone;
                // Setting Checked raises CheckedChange, but the handler sees equal values and does
                // not write back.
                CheckButton.Checked = model.IsChecked;
            }
        }

        /// <summary>
        /// Posted like the first-column refreshes, and reads Model.IsChecked at run time.
        /// </summary>
        private void ModelOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(CheckableCellModelBase.IsChecked))
            {
                CheckButton.Post(() =>
                {
                    CheckButton.Checked = Model.IsChecked;
                });
            }
        }
    }
}
