/*
 * Shows a spreadsheet column filter, either as a dialog or as an embedded view, bound to a
 * SpreadSheetFilterPopupModel. Once the model is loaded, the column's data type picks the editor.
 * Dates and numbers get a range seek bar with lower and higher edits, booleans get no editor, and
 * every other type gets a text search. The value list and its select-all box are bound in every
 * case. Model filter values reach the edits and the seek bar through the Filter1Value and
 * Filter2Value setters, and user input flows back through TextChanged and the seek bar callback.
 * Each path compares values before writing, which keeps the two directions from feeding each other
 * endlessly.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using MiviNor.AndroidViews;
using MiviNor.Common;
using MiviNor.Common.ClientLocalizableResources;
using static MiviNor.CommonMobile.Logger;
using MiviNor.MobilePresenters.Components.Spreadsheet.Filter;
using MiviNor.UI.Droid.Extensions;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Context;
using MvvmCross.Platforms.Android.Binding.Views;
using LocalizedResource = MiviNor.Common.ClientLocalizableResources.Resource;

namespace MiviNor.UI.Droid.Infrastructure.SpreadSheet
{
	/// <summary>
	/// Registers itself as the show listener of its own dialog and as the change listener of the
	/// range seek bar.
	/// </summary>
	internal class SpreadSheetFilterFragment : FragmentModelBase<SpreadSheetFilterPopupModel>, IDialogInterfaceOnShowListener, RangeSeekBar.IOnRangeSeekBarChangeListener
	{
		/// <summary>
		/// Used only for its Context when inflating a list row to measure its height.
		/// </summary>
		private readonly View _parentView;
		/// <summary>
		/// Computed once, on the first model load that shows a dialog, and reused while it stays
		/// non-zero.
		/// </summary>
		private int _maxWindowHeight;
		/// <summary>
		/// Set by RequestDate to the edit that opened the date picker, and cleared by OnDatePicked
		/// after it writes the date.
		/// </summary>
		private EditText _requestingEditText;
		/// <summary>
		/// Padding between the fragment view and the window decor view; it is added to the 350dp
		/// content width when the window is sized.
		/// </summary>
		private Rectangle _dialogPadding;
		
		/// <summary>
		/// The bounds come from the first and last entries of AllUnfilteredValues. They clamp typed
		/// input and give the absolute ends of the seek bar; for dates the double fields hold OLE
		/// Automation dates.
		/// </summary>
		private DateTime _minDate;
		private DateTime _maxDate;
		private double _minDouble;
		private double _maxDouble;
		/// <summary>
		/// While true, TextChanged ignores events raised as input types and hints are changed.
		/// </summary>
		private bool _blockTextChanged;

		/// <summary>
		/// Views are looked up lazily through the properties below and released in OnDestroyView.
		/// </summary>
		private EditText _searchString;
		private RangeSeekBar _rangeControl;
		private LinearLayout _rangeEditLayout;
		private EditText _lowerValue;
		private ImageButton _lowerPicker;
		private EditText _higherValue;
		private ImageButton _higherPicker;
		private CheckBox _selectAllCheckBox;
		private MvxListView _listView;

		/// <summary>
		/// The model is wrapped in an already completed task, so ModelTask.Result in OnShow and
		/// OnDismiss returns without waiting.
		/// </summary>
		public SpreadSheetFilterFragment(SpreadSheetFilterPopupModel model, View parentView)
			: base(Task.FromResult(model), null)
		{
			_parentView = parentView;
		}

		public override Dialog OnCreateDialog(Bundle savedInstanceState)
		{
			var dialog = new FocusRevokingAlertDialog(new ContextThemeWrapper(Activity, 16973941));
			InitBindingContext(LayoutInflater.From(Activity));
			// Inflating here and storing the view in DialogView makes OnCreateView return null in
			// dialog mode.
			var view = AndroidBindingContext.BindingInflate(Resource.Layout.spreadsheet_filter, null);

			if (ViewHelper.IsDeviceTall)
			{
				dialog.SetTitle(LocalizedResource.Filters);
			}

			// The button handlers are empty because AlertDialog buttons can be fetched only once
			// the dialog is shown; the Clear filters action is attached in OnShow.
			dialog.SetButton((int)DialogButtonType.Negative, LocalizedResource.ClearFilters, (s, e) => { });
			dialog.SetButton((int)DialogButtonType.Positive, LocalizedResource.OK, (s, e) => { });
			dialog.HideKeyboardOnTouchOutside = true;
			dialog.SetView(view);
			dialog.Window.AddFlags(WindowManagerFlags.WatchOutsideTouch);

			dialog.SetOnShowListener(this);

			DialogView = view;
			return dialog;
		}

		public override void OnStart()
		{
			// Keeps the soft keyboard hidden when the dialog first appears.
			Dialog.Window.SetSoftInputMode(SoftInput.StateHidden);

			base.OnStart();
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			// The view was already inflated by OnCreateDialog, so no second view is created.
			if (DialogView != null)
			{
				return null;
			}

			InitBindingContext(inflater);
			return AndroidBindingContext.BindingInflate(Resource.Layout.spreadsheet_filter, container);
		}

		public override void OnInitialViewSetup()
		{
			var decorView = Dialog.Window.DecorView;
			// Captured once here so that OnModelLoadedOnUiThread can widen the window by this
			// padding.
			_dialogPadding = ViewHelper.GetCumulativePadding(FragmentView, decorView);
			SelectAllCheckBox.Text = LocalizedResource.SelectAll;
			ListView.ItemsCanFocus = true;

			SearchString.Hint = LocalizedResource.QuickSearchText.Trim(':');
			// The search edit and both range edits share one TextChanged handler, which tells them
			// apart by sender.
			SearchString.TextChanged += TextChanged;

			LowerValue.TextChanged += TextChanged;
			LowerValue.FocusChange += FocusChange;
			LowerPicker.Click += RequestDate;

			HigherValue.TextChanged += TextChanged;
			HigherValue.FocusChange += FocusChange;
			HigherPicker.Click += RequestDate;

			RangeControl.NotifyWhileDragging = false;
			RangeControl.SetOnRangeSeekBarChangeListener(this);
		}

		protected override void OnModelLoadedOnUiThread(SpreadSheetFilterPopupModel model)
		{
			DataContext = model;

			var set = this.CreateBindingSet<SpreadSheetFilterFragment, SpreadSheetFilterPopupModel>();

			// Only the select-all box binds two-way. The filter values bind one-way into
			// Filter1Value and Filter2Value, whose setters update the controls.
			set.Bind<CheckBox>(SelectAllCheckBox).For(v => v.Checked).To(m => m.SelectAll).TwoWay();
			set.Bind<MvxListView>(ListView).For(v => v.ItemsSource).To(m => m.Values);
			set.Bind().For(v => v.Filter1Value).To(m => m.Filter.Filter1.Value);
			set.Bind().For(v => v.Filter2Value).To(m => m.Filter.Filter2.Value);

			if (model.Filter.DataType == ColumnDataType.Date)
			{
				// Fixing the operators to >= and <= makes Filter1 the lower bound and Filter2 the
				// upper bound of the range.
				model.Filter.Filter1.Operator = FilterOperator.IsGreaterThanOrEqualTo;
				model.Filter.Filter2.Operator = FilterOperator.IsLessThanOrEqualTo;

				// Reads the first and last entries, so an empty AllUnfilteredValues would throw
				// here. The cast requires the entries to be typed DateTime values.
				_minDate = ((SpreadSheetFilterTypedValue<DateTime>)model.AllUnfilteredValues[0]).Value;
				_maxDate = ((SpreadSheetFilterTypedValue<DateTime>)model.AllUnfilteredValues[model.AllUnfilteredValues.Count - 1]).Value;
				_minDouble = _minDate.ToOADate();
				_maxDouble = _maxDate.ToOADate();

				SearchString.Visibility = ViewStates.Gone;
				RangeControl.Visibility = ViewStates.Visible;
				RangeControl.SetRangeValues(_minDate.ToOADate(), _maxDate.ToOADate());
				RangeControl.ShowValuesAsDates = true;

				RangeEditLayout.Visibility = ViewStates.Visible;
				// Suppresses TextChanged while the input type and hint are swapped.
				_blockTextChanged = true;
				LowerValue.InputType = InputTypes.ClassDatetime | InputTypes.DatetimeVariationDate;
				LowerValue.Hint = model.AllUnfilteredValues[0].StringValue;
				HigherValue.InputType = InputTypes.ClassDatetime | InputTypes.DatetimeVariationDate;
				HigherValue.Hint = model.AllUnfilteredValues[model.AllUnfilteredValues.Count - 1].StringValue;
				_blockTextChanged = false;
			}
			else if ((model.Filter.DataType == ColumnDataType.Numeric) || (model.Filter.DataType == ColumnDataType.NumericInteger))
			{
				model.Filter.Filter1.Operator = FilterOperator.IsGreaterThanOrEqualTo;
				model.Filter.Filter2.Operator = FilterOperator.IsLessThanOrEqualTo;

				_minDouble = (double)((SpreadSheetFilterTypedValue<decimal>) model.AllUnfilteredValues[0]).Value;
				_maxDouble = (double)((SpreadSheetFilterTypedValue<decimal>) model.AllUnfilteredValues[model.AllUnfilteredValues.Count - 1]).Value;

				SearchString.Visibility = ViewStates.Gone;
				RangeControl.Visibility = ViewStates.Visible;
				RangeControl.SetRangeValues(_minDouble, _maxDouble);
				RangeControl.ShowValuesAsDates = false;

				RangeEditLayout.Visibility = ViewStates.Visible;
				_blockTextChanged = true;
				LowerValue.InputType = InputTypes.ClassNumber;
				LowerValue.Hint = model.AllUnfilteredValues[0].StringValue;
				HigherValue.InputType = InputTypes.ClassNumber;
				HigherValue.Hint = model.AllUnfilteredValues[model.AllUnfilteredValues.Count - 1].StringValue;
				_blockTextChanged = false;

				// The pickers only offer dates, so they are hidden for numeric columns.
				LowerPicker.Visibility = ViewStates.Gone;
				HigherPicker.Visibility = ViewStates.Gone;
			}
			else if (model.Filter.DataType == ColumnDataType.Boolean)
			{
				SearchString.Visibility = ViewStates.Gone;
				RangeControl.Visibility = ViewStates.Gone;
				RangeEditLayout.Visibility = ViewStates.Gone;
			}
			else
			{
				// Text columns use only Filter1 as a Contains search, so any leftover Filter2
				// value is cleared.
				if (!string.IsNullOrEmpty(model.Filter.Filter2.Value))
				{
					model.Filter.Filter2.Value = null;
				}

				model.Filter.Filter1.Operator = FilterOperator.Contains;

				SearchString.Visibility = ViewStates.Visible;
				RangeControl.Visibility = ViewStates.Gone;
				RangeEditLayout.Visibility = ViewStates.Gone;
			}

			// Applied after visibilities are set, because the Filter1Value and Filter2Value
			// setters route values by checking which editor is visible.
			set.Apply();

			if (ShowsDialog)
			{
				// Measures the content at exactly 350dp wide with unbounded height to get the
				// height it needs without the list rows.
				FragmentView.Measure(View.MeasureSpec.MakeMeasureSpec(ViewHelper.DpToPx(350), MeasureSpecMode.Exactly), View.MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified));

				int measuredHeight = FragmentView.MeasuredHeight;

				// Inflates and measures one sample row to estimate the row height. A negative
				// (match or wrap) width falls back to the list's measured width.
				var view = LayoutInflater.From(_parentView.Context).Inflate(Resource.Layout.spreadsheet_filter_item, FragmentView as ViewGroup, false);
				view.Measure(view.LayoutParameters.Width < 0 ? View.MeasureSpec.MakeMeasureSpec(ListView.MeasuredWidth, MeasureSpecMode.Exactly) : View.MeasureSpec.MakeMeasureSpec(view.LayoutParameters.Width, MeasureSpecMode.Exactly),
					view.LayoutParameters.Height < 0 ? View.MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified) : View.MeasureSpec.MakeMeasureSpec(view.LayoutParameters.Height, MeasureSpecMode.Exactly));
				// Example: 200px of content, 30 values and 48px rows with a 1px divider give 200 +
				// 30 × 49 = 1670px, before the cap below.
				measuredHeight += model.AllUnfilteredValues.Count * (view.MeasuredHeight + ListView.DividerHeight); //we don't care about the few extra pixels at the end

				if (_maxWindowHeight == 0)
				{
					// The cap is the smaller of 500dp and the screen height minus 100dp.
					_maxWindowHeight = Math.Min(ViewHelper.DpToPx(500), ViewHelper.GetScreenBounds(FragmentView).Height() - ViewHelper.DpToPx(100));
				}

				measuredHeight = Math.Min(measuredHeight, _maxWindowHeight);

				FragmentView.LayoutParameters.Width = ViewHelper.DpToPx(350);
				FragmentView.LayoutParameters.Height = measuredHeight;

				// The window width includes the decor padding so the content gets the full 350dp;
				// its height wraps the content.
				Dialog.Window.SetLayout(ViewHelper.DpToPx(350) + _dialogPadding.Left + _dialogPadding.Right, WindowManagerLayoutParams.WrapContent);
			}
		}

		public void OnShow(IDialogInterface dialog)
		{
			var alert = (AlertDialog)dialog;
			var attributes = alert.Window.Attributes;
			// Lightens the background dim to 0.2.
			attributes.DimAmount = .2f;
			alert.Window.Attributes = attributes;

			((AlertDialog)dialog).GetButton((int)DialogButtonType.Negative).Click += (sender, e) =>
			{
				ModelTask.Result.ClearFilters();
			};
		}

		/// <summary>
		/// The getter always returns null; this property exists as a binding target. The setter
		/// mirrors the model's lower value into the editor that is visible and moves the seek bar's
		/// minimum thumb.
		/// </summary>
		public string Filter1Value
		{
			get { return null; }
			set
			{
				Log.Debug("Filter1Value set to " + value);
				value = value ?? string.Empty;

				if ((SearchString.Visibility == ViewStates.Visible) && (SearchString.Text != value))
				{
					SearchString.Text = value;
				}

				if ((RangeEditLayout.Visibility == ViewStates.Visible) && (LowerValue.Text != value))
				{
					LowerValue.Text = value;
					TrySetRangeValue(true, value);
				}
			}
		}

		/// <summary>
		/// Upper-bound counterpart of Filter1Value; text columns never use Filter2, so only the
		/// range editor is updated.
		/// </summary>
		public string Filter2Value
		{
			get { return null; }
			set
			{
				Log.Debug("Filter2Value set to " + value);
				value = value ?? string.Empty;

				if ((RangeEditLayout.Visibility == ViewStates.Visible) && (HigherValue.Text != value))
				{
					HigherValue.Text = value;
					TrySetRangeValue(false, value);
				}
			}
		}

		/// <summary>
		/// A search edit change is copied straight into Filter1. A range edit change is parsed,
		/// clamped to the column bounds, reformatted and stored in Filter1 (lower) or Filter2
		/// (higher). Text that does not parse returns early and leaves the model as it was, so
		/// partial typing is tolerated.
		/// </summary>
		private void TextChanged(object sender, TextChangedEventArgs e)
		{
			if (_blockTextChanged)
			{
				return;
			}

			if (sender == SearchString)
			{
				var filterText = SearchString.Text;
				Log.Debug("TextChanged to " + filterText);

				if (DataContext.Filter.Filter1.Value != filterText)
				{
					DataContext.Filter.Filter1.Value = filterText;
				}
			}
			else
			{
				// One of the range edits has changed                                                                
				var isSmallNumberEdit = sender == LowerValue;
				var filterText = ((EditText) sender).Text;
				Log.Debug("TextChanged to " + filterText);
				string result;

				if (string.IsNullOrEmpty(filterText))
				{
					// An emptied edit clears that side of the filter, and TrySetRangeValue then
					// moves the thumb back to the absolute end.
					result = null;
				}
				else if (DataContext.Filter.DataType == ColumnDataType.Date)
				{
					DateTime dt;

					if (!DateTime.TryParse(filterText, out dt))
					{
						return;
					}

					dt = dt > _maxDate ? _maxDate : dt < _minDate ? _minDate : dt;
					result = dt.ToShortDateString();				
				}
				else
				{
					double number;

					if (!double.TryParse(filterText, out number))
					{
						return;
					}

					// Example: with bounds 10 and 50, typing 75 stores "50" in the filter.
					number = number > _maxDouble ? _maxDouble : number < _minDouble ? _minDouble : number;
					result = number.ToString(CultureInfo.CurrentCulture);
				}

				var filter = isSmallNumberEdit ? DataContext.Filter.Filter1 : DataContext.Filter.Filter2;

				if (filter.Value != result)
				{
					filter.Value = result;
					TrySetRangeValue(isSmallNumberEdit, result);
				}
			}
		}

		/// <summary>
		/// Called by the seek bar. A thumb within 0.001 of its absolute end yields null, meaning no
		/// bound on that side; otherwise the thumb value is formatted. Writing the edits then runs
		/// TextChanged, which carries the values into the model.
		/// </summary>
		public void OnRangeSeekBarValuesChanged(RangeSeekBar sender, Java.Lang.Object min, Java.Lang.Object max)
		{
			var oMin = (double)min;
			var oMax = (double)max;
			var oAbsoluteMin = (double)RangeControl.AbsoluteMinValue;
			var oAbsoluteMax = (double)RangeControl.AbsoluteMaxValue;

			Log.Debug($"RangeSeekBarValuesChanged: [{oAbsoluteMin} - [{oMin} - {oMax}] - {oAbsoluteMax}]");

			string smallResult = oMin - oAbsoluteMin < 0.001 ? null : string.Empty;
			string bigResult = oAbsoluteMax - oMax < 0.001 ? null : string.Empty;

			if (DataContext.Filter.DataType == ColumnDataType.Date)
			{
				if (smallResult != null)
				{
					smallResult = DateTime.FromOADate(oMin).ToShortDateString();
				}

				if (bigResult != null)
				{
					bigResult = DateTime.FromOADate(oMax).ToShortDateString();
				}
			}
			else
			{
				// Example: a max of 42.1234 becomes "42.123" for Numeric columns and "42" for
				// NumericInteger columns.
				var format = DataContext.Filter.DataType == ColumnDataType.Numeric ? "0.###" : "0";

				if (smallResult != null)
				{
					smallResult = oMin.ToString(format, CultureInfo.CurrentCulture);
				}

				if (bigResult != null)
				{
					bigResult = oMax.ToString(format, CultureInfo.CurrentCulture);
				}
			}

			if (LowerValue.Text != smallResult)
			{
				LowerValue.Text = smallResult;
			}

			if (HigherValue.Text != bigResult)
			{
				HigherValue.Text = bigResult;
			}
		}

		private void TrySetRangeValue(bool min, string value)
		{
			// An empty value maps to the absolute end of that side. Otherwise the value is parsed
			// as a date or a double, and those parse calls throw on text they cannot read.
			var newValue = string.IsNullOrEmpty(value) ? (min ? _minDouble : _maxDouble) : (DataContext.Filter.DataType == ColumnDataType.Date) ? DateTime.Parse(value).ToOADate() : double.Parse(value);

			if (DataContext.Filter.DataType == ColumnDataType.Date || DataContext.Filter.DataType == ColumnDataType.NumericInteger)
			{
				// Floor for the minimum and ceiling for the maximum keep whole days or integers
				// inside the range. Example: 3.7 becomes 3 as a minimum and 4 as a maximum.
				newValue = min ? Math.Floor(newValue) : Math.Ceiling(newValue);
			}

			TrySetRangeValue(min, newValue);
		}

		private void TrySetRangeValue(bool min, double number)
		{
			var oldValue =  min ? (double)RangeControl.SelectedMinValue : (double)RangeControl.SelectedMaxValue;

			// Changes within 0.001 of the current thumb are ignored, which avoids redundant
			// updates when a value comes back around through the bindings.
			if (Math.Abs(number - oldValue) > 0.001)
			{
				if (min)
				{
					RangeControl.SelectedMinValue = number;
				}
				else
				{
					RangeControl.SelectedMaxValue = number;
				}

				Log.Debug($"TrySetRangeValue: {(min ? "min" : "max")} to {number} (was {oldValue})");
			}
		}

		/// <summary>
		/// When an edit loses focus, text that DateTime.TryParse rejects is replaced by the model's
		/// current value for that side.
		/// </summary>
		private void FocusChange(object sender, View.FocusChangeEventArgs e)
		{
			if (e.HasFocus)
			{
				return;
			}

			DateTime dt;

			if ((sender == LowerValue) && (!DateTime.TryParse(LowerValue.Text, out dt)))
			{
				LowerValue.Text = DataContext.Filter.Filter1.Value;
			}

			if ((sender == HigherValue) && (!DateTime.TryParse(HigherValue.Text, out dt)))
			{
				HigherValue.Text = DataContext.Filter.Filter2.Value;
			}
		}

		private void RequestDate(object sender, EventArgs eventArgs)
		{
			// The picker opens on the date already in the edit, or on today if the edit's text
			// does not parse.
			var dt = DateTime.Today;

			if (sender == LowerPicker)
			{
				if (!DateTime.TryParse(LowerValue.Text, out dt))
				{
					dt = DateTime.Today;
				}
				_requestingEditText = LowerValue;
			}

			if (sender == HigherPicker)
			{
				if (!DateTime.TryParse(HigherValue.Text, out dt))
				{
					dt = DateTime.Today;
				}
				_requestingEditText = HigherValue;
			}

			// Only the requesting edit is remembered; the result arrives in OnDatePicked.
			new DatePickerDialogFragment(dt, OnDatePicked).Show(Activity.SupportFragmentManager, "");
		}

		private void OnDatePicked(object sender, DatePickerDialog.DateSetEventArgs e)
		{
			if (_requestingEditText != null)
			{
				// Setting the text runs TextChanged, which clamps the date and stores it in the
				// filter.
				_requestingEditText.Text = e.Date.ToShortDateString();
				_requestingEditText = null;
			}
		}

		public override void OnDismiss(IDialogInterface dialog)
		{
			// Hides the keyboard before closing the model, using the fragment view's window token.
			var imm = (InputMethodManager) Context.GetSystemService(Context.InputMethodService);
			imm.HideSoftInputFromWindow(FragmentView.WindowToken, HideSoftInputFlags.None);
			ModelTask.Result?.Close();
			base.OnDismiss(dialog);
		}

		public EditText SearchString
		{
			get { return _searchString ?? (_searchString = this.FindViewById<EditText>(Resource.Id.SearchString)); }
		}

		public RangeSeekBar RangeControl
		{
			get { return _rangeControl ?? (_rangeControl = this.FindViewById<RangeSeekBar>(Resource.Id.RangeControl)); }
		}

		public LinearLayout RangeEditLayout
		{
			get { return _rangeEditLayout ?? (_rangeEditLayout = this.FindViewById<LinearLayout>(Resource.Id.RangeEditLayout)); }
		}

		public EditText LowerValue
		{
			get { return _lowerValue ?? (_lowerValue = this.FindViewById<EditText>(Resource.Id.LowerValue)); }
		}

		public ImageButton LowerPicker
		{
			get { return _lowerPicker ?? (_lowerPicker = this.FindViewById<ImageButton>(Resource.Id.LowerPicker)); }
		}

		public EditText HigherValue
		{
			get { return _higherValue ?? (_higherValue = this.FindViewById<EditText>(Resource.Id.HigherValue)); }
		}

		public ImageButton HigherPicker
		{
			get { return _higherPicker ?? (_higherPicker = this.FindViewById<ImageButton>(Resource.Id.HigherPicker)); }
		}

		public CheckBox SelectAllCheckBox
		{
			get { return _selectAllCheckBox ?? (_selectAllCheckBox = this.FindViewById<CheckBox>(Resource.Id.SelectAllCheckBox)); }
		}

		public MvxListView ListView
		{
			get { return _listView ?? (_listView = this.FindViewById<MvxListView>(Resource.Id.ListView)); }
		}

		public override void OnDestroyView()
		{
			// Clears the cached views so that a re-created view is looked up again and no stale
			// views are held.
			_searchString = null;
			_rangeControl = null;
			_rangeEditLayout = null;
			_lowerValue = null;
			_lowerPicker = null;
			_higherValue = null;
			_higherPicker = null;
			_selectAllCheckBox = null;
			_listView = null;
			base.OnDestroyView();
		}
	}
}
