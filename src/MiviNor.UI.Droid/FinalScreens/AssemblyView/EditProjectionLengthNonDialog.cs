/*
 * Runs the dialog for editing a projection length and a clamping length. Each length has min and
 * max labels, a seek bar and an edit box, and there is also a manual value field and a tool-type
 * filter switch. The view model arrives asynchronously. OnModelLoadedOnUiThread then builds the
 * two SliderBinding records and sets up MvvmCross bindings, which push range objects and bounds
 * into setter-only properties. Typing or dragging goes through SetValueAndRefresh into the range's
 * Value and a model refresh, and range Value changes come back through RangeOnPropertyChanged to
 * move the seek bar and rewrite the text. OnInitialViewSetup attaches the view event handlers and
 * OnDestroyViewSpecific detaches that same set.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Threading.Tasks;
using System.Windows;
using Android.Content;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using MiviNor.CommonMobile.Helpers;
using MiviNor.Enumerations.Constants;
using MiviNor.Interface;
using MiviNor.MobilePresenters.Models.UiModelsBase;
using MiviNor.MobilePresenters.Presenters.AssemblyView;
using MiviNor.UI.Droid.Infrastructure;
using MiviNor.UI.Droid.Infrastructure.NonFragments;
using MvvmCross.Binding.BindingContext;
using Switch = MiviNor.UI.Droid.Infrastructure.Switch;
using MiviNor.Client.Infrastructure.View_Models;

namespace MiviNor.UI.Droid.FinalScreens.AssemblyView
{
	/// <summary>
	/// Hosts the dialog inside the activity as a non-fragment, with a typed view model and
	/// OK/Cancel buttons.
	/// </summary>
	internal class EditProjectionLengthNonDialog : ModelDialogNonFragment<EditProjectionLengthMobileViewModel>
    {
        /// <summary>
        /// Each view property looks up its view once and caches it in the matching field;
        /// OnDestroyView nulls the fields so the next access searches the view hierarchy again.
        /// </summary>
        public Switch EditableSwitch => _editableSwitch ?? (_editableSwitch = FindViewById<Switch>(Resource.Id.EplToolTypeSwitch));
        public ImageView HintImage => _hintImage ?? (_hintImage = FindViewById<ImageView>(Resource.Id.HintImage));
        public ImageView Image => _image ?? (_image = FindViewById<ImageView>(Resource.Id.Image));
        public UnitSwitch UnitsSwitch => _unitsSwitch ?? (_unitsSwitch = FindViewById<UnitSwitch>(Resource.Id.UnitsSwitch));
        public TextView ProjectionTitle => _projectionTitle ?? (_projectionTitle = FindViewById<TextView>(Resource.Id.ProjectionTitle));
        public TextView ClampingTitle => _clampingTitle ?? (_clampingTitle = FindViewById<TextView>(Resource.Id.ClampingTitle));
        public TextView ProjectionMin => _projectionMin ?? (_projectionMin = FindViewById<TextView>(Resource.Id.ProjectionMin));
        public TextView ProjectionMax => _projectionMax ?? (_projectionMax = FindViewById<TextView>(Resource.Id.ProjectionMax));
        public TextView ClampingMin => _clampingMin ?? (_clampingMin = FindViewById<TextView>(Resource.Id.ClampingMin));
        public TextView ClampingMax => _clampingMax ?? (_clampingMax = FindViewById<TextView>(Resource.Id.ClampingMax));
        public SeekBar ProjectionSeekBar => _projectionSeekBar ?? (_projectionSeekBar = FindViewById<SeekBar>(Resource.Id.ProjectionSeekBar));
        public SeekBar ClampingSeekBar => _clampingSeekBar ?? (_clampingSeekBar = FindViewById<SeekBar>(Resource.Id.ClampingSeekBar));
        public TextView FullGripClampingLengthText => _fullGripClampingLengthText ?? (_fullGripClampingLengthText = FindViewById<TextView>(Resource.Id.FullGripClampingLengthText));
        public ImageView FullGripClampingLength => _fullGripClampingLength ?? (_fullGripClampingLength = FindViewById<ImageView>(Resource.Id.FullGripClampingLength));
        public EditText ProjectionEdit => _projectionEdit ?? (_projectionEdit = FindViewById<EditText>(Resource.Id.ProjectionEdit));
        public EditText ClampingEdit => _clampingEdit ?? (_clampingEdit = FindViewById<EditText>(Resource.Id.ClampingEdit));
        public EditText ManualEdit => _manualEdit ?? (_manualEdit = FindViewById<EditText>(Resource.Id.ManualEdit));
        public TextView FullGripClampingLengthLegend => _fullGripClampingLengthLegend ?? (_fullGripClampingLengthLegend = FindViewById<TextView>(Resource.Id.FullGripClampingLengthLegend));
        public LinearLayout MenuLayout => _menuLayout ?? (_menuLayout = FindViewById<LinearLayout>(Resource.Id.MenuLayout));
        public FrameLayout ProgressBar => _progressBar ?? (_progressBar = FindViewById<FrameLayout>(Resource.Id.ProgressBar));
        public TextView LoadingMessage => _loadingMessage ?? (_loadingMessage = FindViewById<TextView>(Resource.Id.LoadingMessage));

        private Switch _editableSwitch;
        private ImageView _hintImage;
        private ImageView _image;
        private UnitSwitch _unitsSwitch;
        private TextView _projectionTitle;
        private TextView _clampingTitle;
        private TextView _projectionMin;
        private TextView _projectionMax;
        private TextView _clampingMin;
        private TextView _clampingMax;
        private SeekBar _projectionSeekBar;
        private SeekBar _clampingSeekBar;
        private TextView _fullGripClampingLengthText;
        private ImageView _fullGripClampingLength;
        private EditText _projectionEdit;
        private EditText _clampingEdit;
        private EditText _manualEdit;
        private TextView _fullGripClampingLengthLegend;
        private LinearLayout _menuLayout;
        private FrameLayout _progressBar;
        private TextView _loadingMessage;

        /// <summary>
        /// Handlers are detached first, while the fields still hold the same view instances they
        /// were attached to, and only then are the cached references dropped.
        /// </summary>
        public override void OnDestroyView()
        {
            OnDestroyViewSpecific();
            _editableSwitch = null;
            _hintImage = null;
            _image = null;
            _unitsSwitch = null;
            _projectionTitle = null;
            _clampingTitle = null;
            _projectionMin = null;
            _projectionMax = null;
            _clampingMin = null;
            _clampingMax = null;
            _projectionSeekBar = null;
            _clampingSeekBar = null;
            _fullGripClampingLengthText = null;
            _fullGripClampingLength = null;
            _projectionEdit = null;
            _clampingEdit = null;
            _manualEdit = null;
            _fullGripClampingLengthLegend = null;
            _menuLayout = null;
            _progressBar = null;
            _loadingMessage = null;
            base.OnDestroyView();
        }

        public EditProjectionLengthNonDialog(INonFragmentContainer container, INonFragmentLifecycleProvider provider, Task<EditProjectionLengthMobileViewModel> model, ModelBase parentModel = null)
            : base(container, provider, model, parentModel) { }

        public EditProjectionLengthNonDialog(MainActivity activity, Task<EditProjectionLengthMobileViewModel> model, ModelBase parentModel = null)
            : base(activity, model, parentModel) { }
        
        /// <summary>
        /// Fixed 400dp wide, centred, with a right margin of 40% of the screen width; for example,
        /// a 1000-pixel-wide display gives a 400-pixel right margin.
        /// </summary>
        protected override FrameLayout.LayoutParams DialogLayoutParams => new FrameLayout.LayoutParams(400f.DpToPx(), FrameLayout.LayoutParams.WrapContent)
        {
            Gravity = GravityFlags.Center,
            RightMargin = (int)(MainActivity.Instance.Resources.DisplayMetrics.WidthPixels * 0.4)
        };

        /// <summary>
        /// The binding context must be initialised before BindingInflate, which inflates the layout
        /// through it.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup parent)
        {
            InitBindingContext(inflater, parent.Context);
            return AndroidBindingContext.BindingInflate(Resource.Layout.EditProjectionLengthLayout, null);
        }

        /// <summary>
        /// Every handler attached here has a matching removal in OnDestroyViewSpecific, so a new
        /// subscription needs a counterpart there. Several controls share one handler, and the
        /// handler tells them apart by sender.
        /// </summary>
        public override void OnInitialViewSetup()
        {
            SetDialogTitle(Common.ClientLocalizableResources.Resource.EditProjectionLength);

            LoadingMessage.Text = Common.ClientLocalizableResources.Resource.LoadingData;

            ProjectionTitle.Text = Common.ClientLocalizableResources.Resource.ProjectionLength;
            ClampingTitle.Text = Common.ClientLocalizableResources.Resource.ClampingLength;

            ClampingEdit.TextChanged +=EditOnTextChanged;
            ClampingEdit.FocusChange +=EditOnFocusChange;
            ClampingEdit.EditorAction +=EditEditorAction;
            ClampingSeekBar.ProgressChanged +=SeekBarProgressChanged;
            FullGripClampingLengthText.LayoutChange +=FullGripClampingLengthLayoutChanged;
            FullGripClampingLength.LayoutChange +=FullGripClampingLengthLayoutChanged;

            ProjectionEdit.TextChanged +=EditOnTextChanged;
            ProjectionEdit.FocusChange +=EditOnFocusChange;
            ProjectionEdit.EditorAction +=EditEditorAction;
            ProjectionSeekBar.ProgressChanged +=SeekBarProgressChanged;
            ManualEdit.TextChanged +=EditOnTextChanged;
            
            EditableSwitch.LeftCheckedChanged +=EditableSwitchOnLeftCheckedChanged;
            HintImage.Click +=HintImageOnClick;
            
            // Only the positive and negative buttons get click handlers here.
            SetButtons(Common.ClientLocalizableResources.Resource.OK, Common.ClientLocalizableResources.Resource.Cancel, null);
            GetButton(DialogButtonType.Positive).Click += OnOkClick;
            GetButton(DialogButtonType.Negative).Click += OnCancelClick;
        }

        /// <summary>
        /// Repositions the full-grip marker only when a view's left edge moves; layout changes that
        /// keep the left edge, such as height-only changes, are ignored.
        /// </summary>
        private void FullGripClampingLengthLayoutChanged(object sender, View.LayoutChangeEventArgs e)
        {
            if (e.Left != e.OldLeft)
            {
                PositionFullGripLengthMarker();
            }
        }

        /// <summary>
        /// Left-checked maps to All and unchecked to Editable. The null check covers events raised
        /// before the model is loaded or after OnDetach clears it.
        /// </summary>
        private void EditableSwitchOnLeftCheckedChanged(object sender, EventArgs e)
        {
            if (DataContext != null)
            {
                DataContext.DalModel.EplToolType = EditableSwitch.LeftChecked
                    ? EditProjectLengthToolType.All
                    : EditProjectLengthToolType.Editable;
            }
        }

        private void HintImageOnClick(object sender, EventArgs e)
        {
            // Combines the two filter help strings on separate lines and shows them below the hint
            // icon with a duration argument of 3000. The tooltip task is not awaited.
            TaskHelper.AndDoNothing(TooltipHelper.ShowTooltip(Common.ClientLocalizableResources.Resource.EplAllFilterHelp + Environment.NewLine + Common.ClientLocalizableResources.Resource.EplEditableFilterHelp, HintImage, GravityFlags.Bottom, 3000));
        }

        /// <summary>
        /// The save is awaited, so the model is closed and the dialog hidden only after
        /// SaveAndUpdate finishes; Close itself is not awaited.
        /// </summary>
        private async void OnOkClick(object sender, EventArgs e)
        {
            await DataContext.DalModel.SaveAndUpdate(false);
            TaskHelper.AndDoNothing(DataContext.Close());
            Hide();
        }

        /// <summary>
        /// Closes without saving anything.
        /// </summary>
        private void OnCancelClick(object sender, EventArgs e)
        {
            TaskHelper.AndDoNothing(DataContext.Close());
            Hide();
        }

        /// <summary>
        /// Reacts to the Done action or to any key-down event. It rewrites the field from the
        /// model's value, but because force is not set, the rewrite takes effect only if the field
        /// is not focused.
        /// </summary>
        private void EditEditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            if (e.ActionId == ImeAction.Done || e.Event != null && e.Event.Action == KeyEventActions.Down)
            {
                if (sender == ProjectionEdit)
                {
                    SetValueToEditText(_projection.Value.Value, _projection.Edit);
                }
                else if(sender == ClampingEdit)
                {
                    SetValueToEditText(_clamping.Value.Value, _clamping.Edit);
                }
            }

        }

        /// <summary>
        /// The SliderBinding records must exist before the binding set is applied, because the
        /// bound setters below write straight into _projection and _clamping.
        /// </summary>
        protected override void OnModelLoadedOnUiThread(EditProjectionLengthMobileViewModel model)
        {
            _projection = new SliderBinding
            {
                Min = ProjectionMin,
                Max = ProjectionMax,
                Edit = ProjectionEdit,
                Seek = ProjectionSeekBar
            };
            _clamping = new SliderBinding
            {
                Min = ClampingMin,
                Max = ClampingMax,
                Edit = ClampingEdit,
                Seek = ClampingSeekBar
            };

            // DataContext is assigned before the bindings so their source expressions resolve
            // against this model.
            DataContext = model;

            using (var set = this.CreateBindingSet<EditProjectionLengthNonDialog, EditProjectionLengthMobileViewModel>())
            {
                // The slider ranges are bound ahead of their bounds; the min and max setters
                // dereference the range held in the SliderBinding.
                set.Bind().For(v => v.BindingProjectionSlider).To(m => m.DalModel.ProjectionLengthRange);
                set.Bind().For(v => v.BindingClampingSlider).To(m => m.DalModel.ClampingLengthRange);
                set.Bind().For(v => v.BindingClampingMax).To(m => m.DalModel.ClampingLengthRange.Maximum);
                set.Bind().For(v => v.BindingClampingMin).To(m => m.DalModel.ClampingLengthRange.Minimum);
                set.Bind().For(v => v.BindingProjectionMin).To(m => m.DalModel.ProjectionLengthRange.Minimum);
                set.Bind().For(v => v.BindingProjectionMax).To(m => m.DalModel.ProjectionLengthRange.Maximum);
                // One-way only; user input in ManualEdit goes back to the model through
                // EditOnTextChanged.
                set.Bind(ManualEdit).OneWay().To(m => m.DalModel.ProjectionLengthRange.Value);
                set.Bind().For(v => v.EplToolType).To(m => m.DalModel.EplToolType);
                set.Bind().For(v => v.CanFilterToolTypes).To(m => m.DalModel.CanFilterToolTypes);
                set.Bind(UnitsSwitch).For(v => v.Units).To(m => m.DalModel.Unit);
                // The progress overlay is visible while the model reports busy.
                set.Bind(ProgressBar).For("Visible").To(m => m.DalModel.IsBusy);
                set.Bind(FullGripClampingLengthText).For(v => v.Text).To(m => m.DalModel.ClampingLengthRange.FullGripClampingLength);
            }

            // The menu helper is kept so OnDestroyViewSpecific can dispose it.
            _menuHelper = MenuHelper.CreateMenu(MenuLayout, DataContext.Menu, false);
            // No continuation options are given, so Hide runs whenever the model completes this
            // task, whatever the task's outcome.
            DataContext.DalModel.ClosePopupWindowTaskCompletionSource.Task.ContinueWith(t =>
            {
                Hide();
            });

        }

	    /// <summary>
	    /// Write-only in practice: the getter always returns false. The setter enables the switch,
	    /// or disables it and dims it to half opacity.
	    /// </summary>
	    public bool CanFilterToolTypes
	    {
            get { return false;}
	        set
	        {
	            EditableSwitch.Enabled = value;
	            EditableSwitch.Alpha = value ? 1f : .5f;
	        }
	    }

	    /// <summary>
	    /// The setter checks the left side only for All and clears it for any other value; the
	    /// getter always returns All.
	    /// </summary>
	    public EditProjectLengthToolType EplToolType
	    {
	        get { return EditProjectLengthToolType.All; }
	        set { EditableSwitch.LeftChecked = value == EditProjectLengthToolType.All;}
	    }

	    /// <summary>
	    /// Setting either range hands it to SetSlider, which rewires change notification and
	    /// refreshes the slider's views.
	    /// </summary>
	    public ISliderRange BindingProjectionSlider { get { return DataContext.DalModel.ProjectionLengthRange; } set { SetSlider(_projection, value); } }
	    public ISliderRange BindingClampingSlider { get { return DataContext.DalModel.ProjectionLengthRange; } set { SetSlider(_clamping, value); } }

	    /// <summary>
	    /// Each bound setter writes the label from the decimal's default formatting, then
	    /// force-refreshes the edit text and the seek position, since the position depends on the
	    /// bounds. They read _projection.Value or _clamping.Value, so a range must already be
	    /// assigned.
	    /// </summary>
	    public decimal BindingProjectionMin { get { return 0; } set { _projection.Min.Text = value.ToString(); SetValueToEditText(_projection.Value.Value, _projection.Edit, true); SetValueToProgress(_projection);} }
	    public decimal BindingProjectionMax { get { return 0; } set { _projection.Max.Text = value.ToString(); SetValueToEditText(_projection.Value.Value, _projection.Edit, true); SetValueToProgress(_projection); } }
	    public decimal BindingClampingMin { get { return 0; } set { _clamping.Min.Text = value.ToString(); SetValueToEditText(_clamping.Value.Value, _clamping.Edit, true); SetValueToProgress(_clamping); } }
	    public decimal BindingClampingMax { get { return 0; } set { _clamping.Max.Text = value.ToString(); SetValueToEditText(_clamping.Value.Value, _clamping.Edit, true); SetValueToProgress(_clamping); } }

	    /// <summary>
	    /// Unsubscribes from the previous range so a replaced range no longer drives these views.
	    /// It then fills labels, text and progress from the new range and subscribes to it. A null
	    /// range leaves the views unchanged and unsubscribed.
	    /// </summary>
	    private void SetSlider(SliderBinding b, ISliderRange value)
	    {
	        if(b.Value != null)
	        {
                b.Value.PropertyChanged -= RangeOnPropertyChanged;
            }
            b.Value = value;
	        if (b.Value != null)
	        {
	            b.Min.Text = b.Value.MinText;
	            b.Max.Text = b.Value.MaxText;
                SetValueToEditText(b.Value.Value, b.Edit, true);
                SetValueToProgress(b);
                b.Value.PropertyChanged += RangeOnPropertyChanged;
            }
	    }

	    /// <summary>
	    /// Formats with the current culture. Without force, the write is skipped while the field
	    /// has focus so the user's typing is not overwritten.
	    /// </summary>
	    private void SetValueToEditText(decimal value, EditText edit, bool force = false)
	    {
	        var text = value.ToString(CultureInfo.CurrentCulture);
            if (!edit.IsFocused || force)
            {
                // Keeps the cursor where it was, limited to the new length; for example, a
                // selection end of 5 with new text "12.5" puts the cursor at 4.
                var cursorPosition = Math.Min(edit.SelectionEnd, text.Length);
                edit.Text = text;
                edit.SetSelection(cursorPosition);
            }
            
	    }

	    /// <summary>
	    /// Turns typed text into model values. Projection and clamping go through
	    /// SetEditTextToValue, and ManualEdit is parsed directly.
	    /// </summary>
	    private void EditOnTextChanged(object sender, TextChangedEventArgs e)
	    {
            if (sender == ProjectionEdit)
            {
                SetEditTextToValue(_projection);
            }
            else if (sender == ClampingEdit)
            {
                SetEditTextToValue(_clamping);
            }
            else if (sender == ManualEdit)
            {
                decimal value;
                // Unparsable manual text is ignored. On success the projection range value is set
                // and the model is notified of the manual offset change.
                if (decimal.TryParse(ManualEdit.Text, out value))
                {
                    DataContext.DalModel.ProjectionLengthRange.Value = value;
                    DataContext.DalModel.ManualOffsetChanged();
                }
            }
	    }

	    /// <summary>
	    /// When a field loses focus, its text is replaced with the model's current value,
	    /// discarding empty or unparsed input left behind.
	    /// </summary>
	    private void EditOnFocusChange(object sender, View.FocusChangeEventArgs e)
	    {
	        if (!e.HasFocus)
	        {
                if (sender == ProjectionEdit)
                {
                    SetValueToEditText(_projection.Value.Value, _projection.Edit);
                }
                else if (sender == ClampingEdit)
                {
                    SetValueToEditText(_clamping.Value.Value, _clamping.Edit);
                }
            }
	    }

	    /// <summary>
	    /// Only Value changes matter. The sender is matched by reference against the two bound
	    /// ranges, so a range that is no longer bound is ignored.
	    /// </summary>
	    private void RangeOnPropertyChanged(object sender, PropertyChangedEventArgs e)
	    {
	        if (e.PropertyName == nameof(ISliderRange.Value))
	        {
                if (sender == _projection.Value)
                {
                    SetValueToProgress(_projection);
                    SetValueToEditText(_projection.Value.Value, _projection.Edit);
                }
                else if (sender == _clamping.Value)
                {
                    SetValueToProgress(_clamping);
                    SetValueToEditText(_clamping.Value.Value, _clamping.Edit);
                }
            }
        }

	    /// <summary>
	    /// Maps the value onto a 0–1000 progress scale, matching the division by 1000 in
	    /// SetProgressToValue. For example, min 10, max 60 and value 35 give 25 * 1000 / 50 = 500.
	    /// Equal bounds give 0 instead of dividing by zero, and the int cast truncates.
	    /// </summary>
	    private void SetValueToProgress(SliderBinding b)
	    {
	        b.Seek.Progress = b.Value.Minimum == b.Value.Maximum ? 0 : (int)((b.Value.Value - b.Value.Minimum) * 1000 / (b.Value.Maximum - b.Value.Minimum));
	    }

	    /// <summary>
	    /// Only user drags are handled. Progress set from SetValueToProgress arrives with FromUser
	    /// false, so it does not loop back into the model.
	    /// </summary>
	    public  void SeekBarProgressChanged(object sender, SeekBar.ProgressChangedEventArgs e)
	    {
	        if (e.FromUser)
	        {
                // Clearing focus lets the non-forced text refresh triggered by the value change
                // actually write the new value into the edit boxes.
                ProjectionEdit.ClearFocus();
                ClampingEdit.ClearFocus();
                if (e.SeekBar == _projection.Seek)
                {
                    SetProgressToValue(_projection);
                }
                else if (e.SeekBar == _clamping.Seek)
                {
                    SetProgressToValue(_clamping);
                }
            }
	    }

	    /// <summary>
	    /// Inverse of SetValueToProgress. Progress 500 with min 10 and max 60 gives 500 / 1000 * 50
	    /// + 10 = 35, and the decimal cast keeps the division from being integer division.
	    /// </summary>
	    private void SetProgressToValue(SliderBinding b)
	    {
	        var value = (decimal) b.Seek.Progress / 1000 * (b.Value.Maximum - b.Value.Minimum) + b.Value.Minimum;
	        SetValueAndRefresh(b, value);
	    }

	    private void SetEditTextToValue(SliderBinding b)
	    {
	        // An empty field is left alone so the user can clear it and type anew; unparsable text
	        // is forced back to the model's value.
	        if (b.Edit.Text.Length == 0) { return; }
            decimal v;
	        if (decimal.TryParse(b.Edit.Text, out v))
	        {
	            SetValueAndRefresh(b, v);
	        }
	        else
	        {
	            SetValueToEditText(b.Value.Value, b.Edit, true);
	        }
	    }

	    /// <summary>
	    /// Writes and refreshes only on a real change. This stops the cycle where a value change
	    /// rewrites the text, raises TextChanged and parses back the same value.
	    /// </summary>
	    private void SetValueAndRefresh(SliderBinding b, decimal value)
	    {
	        if (b.Value.Value != value)
	        {
	            b.Value.Value = value;
	            DataContext.DalModel.RefreshData(null, null);
	        }
	    }

	    protected override void OnDetach()
	    {
	        // DataContext is cleared after the base detach; handlers such as
	        // EditableSwitchOnLeftCheckedChanged check for null.
	        base.OnDetach();
	        DataContext = null;
	    }

        /// <summary>
        /// Mirrors the subscriptions made in OnInitialViewSetup and disposes the menu helper
        /// created when the model loaded.
        /// </summary>
        private void OnDestroyViewSpecific()
        {
            ClampingEdit.TextChanged -= EditOnTextChanged;
            ClampingEdit.FocusChange -= EditOnFocusChange;
            ClampingEdit.EditorAction -= EditEditorAction;
            ClampingSeekBar.ProgressChanged -= SeekBarProgressChanged;

            ProjectionEdit.TextChanged -= EditOnTextChanged;
            ProjectionEdit.FocusChange -= EditOnFocusChange;
            ProjectionEdit.EditorAction -= EditEditorAction;
            ProjectionSeekBar.ProgressChanged -= SeekBarProgressChanged;
            ManualEdit.TextChanged -= EditOnTextChanged;

            HintImage.Click -= HintImageOnClick;

            EditableSwitch.LeftCheckedChanged -= EditableSwitchOnLeftCheckedChanged;
            FullGripClampingLengthText.LayoutChange -= FullGripClampingLengthLayoutChanged;
            FullGripClampingLength.LayoutChange -= FullGripClampingLengthLayoutChanged;
            _menuHelper?.Dispose();

            // The dialog button handlers are removed only while the view still has a parent.
            if (View.Parent != null)
            {
                GetButton(DialogButtonType.Positive).Click -= OnOkClick;
                GetButton(DialogButtonType.Negative).Click -= OnCancelClick;
            }
        }
 
        private IDisposable _menuHelper;

        /// <summary>
        /// Places the full-grip marker image and its text above the clamping seek bar at the
        /// full-grip value's position.
        /// </summary>
        private void PositionFullGripLengthMarker()
        {
            var seekBar = ClampingSeekBar;
            var sliderValue = DataContext.DalModel.ClampingLengthRange;
            var fullGripValue = sliderValue.FullGripClampingLength;
            // Gives up when there is no full-grip value, when the seek bar has not been measured,
            // when either view is hidden, or when the range is empty.
            if (fullGripValue == null)
            {
                return;
            }
            var listValue = fullGripValue.Value;
            var image = FullGripClampingLength;
            var text = FullGripClampingLengthText;
            if (seekBar.Width == 0) { return; }
            if (image.Visibility != ViewStates.Visible || text.Visibility != ViewStates.Visible) { return; }
            var width = seekBar.Width - seekBar.PaddingLeft - seekBar.PaddingRight;
            var range = sliderValue.Maximum - sliderValue.Minimum;
            if (range == 0) { return; }
            // The fraction is clamped to 0–1 so the marker stays on the track. For example, a
            // 500-pixel bar with 25 pixels of padding each side leaves 450; min 0, max 100 and
            // full-grip 40 give 180; a thumb offset of 16 and an image 20 wide give x = 186.
            var fraction = (listValue - sliderValue.Minimum) / range;
            if (fraction > 1) { fraction = 1; }
            if (fraction < 0) { fraction = 0; }
            var w = (int)(width * fraction);
            var x = seekBar.ThumbOffset + w - image.Width / 2;
            ((RelativeLayout.LayoutParams)image.LayoutParameters).LeftMargin = x;
            // Lays the view out immediately as well as setting the margin, so the marker moves
            // without waiting for another layout pass.
            image.Layout(x, image.Top, x + image.Width, image.Bottom);

            var textContainer = (View)text.Parent;
            var deltaLeft = 0;
            // Measures the text at its natural size so MeasuredWidth can be checked against the
            // container.
            text.Measure(0, 0);
            x = seekBar.ThumbOffset + w - text.Width / 2;
            // If the centred text would overflow the container's right edge, deltaLeft moves it
            // left by the overflow. This shift is applied only to the immediate layout, not to the
            // stored left margin.
            if (textContainer.MeasuredWidth < x + text.MeasuredWidth)
            {
                deltaLeft = (x + text.MeasuredWidth) - textContainer.MeasuredWidth;
            }

            ((RelativeLayout.LayoutParams)text.LayoutParameters).LeftMargin = x;
            text.Layout(x - deltaLeft, text.Top, x - deltaLeft + text.MeasuredWidth, text.Bottom);
        }

	    /// <summary>
	    /// Both records are created in OnModelLoadedOnUiThread and are null before the model loads.
	    /// </summary>
	    private SliderBinding _projection;
        private SliderBinding _clamping;

        /// <summary>
        /// Groups one model range with the four views that display it, so the same helper methods
        /// serve both sliders.
        /// </summary>
        private class SliderBinding
	    {
            /// <summary>
            /// The bound range; null until SetSlider assigns it, and replaced whenever the binding
            /// supplies a new range.
            /// </summary>
            public ISliderRange Value;

            public TextView Min;
            public TextView Max;
            public EditText Edit;
            public SeekBar Seek;

	    }
    }
}
