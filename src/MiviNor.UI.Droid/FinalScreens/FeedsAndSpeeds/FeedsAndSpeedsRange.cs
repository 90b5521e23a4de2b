/*
 * An Android view that shows one bounded decimal range from an IFeedAndSpeedRange model as a
 * slider, an editable value box, min/max labels, a recommendation marker and an optional indicator
 * marker. Initialize must run once with the model. It registers ModelBinder bindings that push
 * model properties into the child views and bind the slider through a converter, fills the views,
 * then hooks the slider events. Text edits are committed on focus loss or the Done key. A slider
 * drag turns off CanRefresh on the shared data model until the drag ends, so RecalculateFunction
 * runs at most once per drag. Marker positions are recomputed on each layout pass because they
 * depend on the slider's measured width. The helper class clamps a range's value into its bounds.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using MiviNor.Client.Infrastructure.ViewModels.Feeds;
using MiviNor.Interface;
using MiviNor.UI.Droid.Infrastructure;
using MiviNor.UI.Droid.Infrastructure.Bindings;
using MiviNor.UI.Droid.Infrastructure.Bindings.Converters;
using Math = System.Math;
using String = System.String;

namespace MiviNor.UI.Droid.FinalScreens.FeedsAndSpeeds
{
	/// <summary>
	/// Gives the class a Java name so layout XML can refer to it.
	/// </summary>
	[Register("mivinor.ui.droid.finalscreens.feedsandspeeds.FeedsAndSpeedsRange")]
	public class FeedsAndSpeedsRange : LinearLayout, TextView.IOnEditorActionListener
	{
		/// <summary>
		/// Range shown by this control; stays null until Initialize succeeds, which
		/// PositionDefaultThumb checks.
		/// </summary>
		private IFeedAndSpeedRange _model;
		/// <summary>
		/// Shared model whose CanRefresh flag gates recalculation and whose Precision feeds the
		/// slider converter.
		/// </summary>
		private IFeedsAndSpeedsForRangeControl _feedsAndSpeedsDataModel;
		private ModelBinder<IFeedAndSpeedRange> _modelBinder;

		/// <summary>
		/// Model value captured when a drag starts, compared when it stops to decide whether a
		/// recalculation is needed.
		/// </summary>
		private decimal _startValue;
		/// <summary>
		/// Cached child view; most other child properties call FindViewById on every access.
		/// </summary>
		private SeekBar _slider;
		private View _recommendationTick;
		private View _indicatorTick;
		/// <summary>
		/// Formats the value for the text box and parses typed text back, bounded by the model's
		/// minimum and maximum at Initialize time.
		/// </summary>
		private EditTextConverter<decimal> _valueTextConverter;

		/// <summary>
		/// The XML path does not inflate here; OnFinishInflate does it.
		/// </summary>
		public FeedsAndSpeedsRange(Context context, IAttributeSet attr) : base(context, attr)
		{ }

		/// <summary>
		/// Views built in code get no OnFinishInflate call, so the layout is inflated here instead.
		/// </summary>
		public FeedsAndSpeedsRange(Context activity) : base(activity)
		{
			LayoutInflater.From(Context).Inflate(Resource.Layout.FeedsAndSpeedsRangeControl, this, true);
		}

		/// <summary>
		/// Enabled is mapped to the slider only, and the binding to IsEnabled in Initialize drives
		/// it.
		/// </summary>
		public override bool Enabled
		{
			get { return Slider.Enabled; }
			set { Slider.Enabled = value; }
		}

		private ViewGroup SliderLayout
		{
			get { return FindViewById<ViewGroup>(Resource.Id.RelativeLayoutSliderLayout); }
		}

		private LinearLayout SliderValueContainer
		{
			get { return FindViewById<LinearLayout>(Resource.Id.LinearLayoutSliderValueContainer); }
		}

		private SeekBar Slider
		{
			get { return _slider ?? (_slider = FindViewById<SeekBar>(Resource.Id.SeekBarSlider)); }
		}

		private TextView MinText
		{
			get { return FindViewById<TextView>(Resource.Id.TextViewSliderMinValue); }
		}

		private TextView MaxText
		{
			get { return FindViewById<TextView>(Resource.Id.TextViewSliderMaxValue); }
		}

		private TextView RecommendationText
		{
			get { return FindViewById<TextView>(Resource.Id.TextViewSliderRecommendation); }
		}

		private View RecommendationTick
		{
			get { return _recommendationTick ?? (_recommendationTick = FindViewById(Resource.Id.ImageViewRecommendationTick)); }
		}

		private View IndicatorTick
		{
			get { return _indicatorTick ?? (_indicatorTick = FindViewById(Resource.Id.ImageViewIndicatorTick)); }
		}

		private TextView IndicatorText
		{
			get { return FindViewById<TextView>(Resource.Id.TextViewSliderIndicatorValue); }
		}

		private TextView HeaderText
		{
			get { return FindViewById<TextView>(Resource.Id.TextViewSliderTitle); }
		}

		private TextView CalloutText
		{
			get { return FindViewById<TextView>(Resource.Id.TextViewSliderTitleCallout); }
		}

		private TextView UnitText
		{
			get { return FindViewById<TextView>(Resource.Id.TextViewSliderTitleUnits); }
		}

		private EditText ValueText
		{
			get { return FindViewById<EditText>(Resource.Id.EditTextSliderValue); }
		}

		/// <summary>
		/// Returns without binding anything when model is null. Otherwise the order is: register
		/// bindings, push all values once, set a few views directly, then subscribe to slider
		/// events.
		/// </summary>
		public void Initialize(IFeedAndSpeedRange model, string format, IFeedsAndSpeedsForRangeControl feedsAndSpeedsViewModel, string header = null)
		{	if (model is null)
			{
				return;
			}
			_model = model;
			_feedsAndSpeedsDataModel = feedsAndSpeedsViewModel;
			// One step per arrow key press.
			Slider.KeyProgressIncrement = 1;
			_modelBinder = ModelBinder.Create(model);

			var boolToVisibilityConverter = new BoolToVisibilityConverter();
			var invertedBoolToVisibilityConverter = new BoolToVisibilityConverter(ViewStates.Gone, ViewStates.Visible);

			// Minimum and Maximum are passed as values here, unlike the slider converter below,
			// which reads them through delegates on each use.
			_valueTextConverter = new EditTextConverter<decimal>(model.Minimum, model.Maximum, "{0:0.##########}", false);
			_modelBinder.BindOneWay(ValueText, v => v.Text, range => range.Value, _valueTextConverter);

			// Typed values are committed either when the box loses focus or through
			// OnEditorAction.
			ValueText.FocusChange += ValueTextOnFocusChange;
			ValueText.SetOnEditorActionListener(this);
			ValueText.AfterTextChanged += EditViewDecimalHelper.AfterTextChanged;

			// Minimum, maximum and precision are read through delegates, so later model changes
			// reach the slider mapping.
			_modelBinder.BindSlider(Slider, range => range.Value, new SliderValueConverter(() => model.Minimum, () => model.Maximum, () => feedsAndSpeedsViewModel.Precision, model.IsDirectionReversed));


			var toStringConverter = new ToStringConverter(() => "{0:0.##########}");

			_modelBinder.BindOneWay(MinText, view => view.Text, range => range.MinimumText, toStringConverter);
			_modelBinder.BindOneWay(MinText, v => v.Visibility, m => m.IsManualInputMode, invertedBoolToVisibilityConverter);
			_modelBinder.BindOneWay(MaxText, view => view.Text, range => range.MaximumText, toStringConverter);
			_modelBinder.BindOneWay(MaxText, v => v.Visibility, m => m.IsManualInputMode, invertedBoolToVisibilityConverter);

			_modelBinder.BindOneWay(SliderLayout, v => v.Visibility, m => m.IsSliderVisible, boolToVisibilityConverter);
			// Drives the IsSliderVisible setter, which moves and resizes the value box.
			_modelBinder.BindOneWay(this, v => v.IsSliderVisible, m => m.IsSliderVisible);
			_modelBinder.BindOneWay(this, v => v.Visibility, vm => vm.IsVisible, boolToVisibilityConverter);
			_modelBinder.BindOneWay(this, v => v.Enabled, vm => vm.IsEnabled);

			_modelBinder.BindOnPropertyChanged(range => range.Units, () =>
			{
				UnitText.Text = $"[{model.Units}]";
				UnitText.Visibility = string.IsNullOrEmpty(model.Units) ? ViewStates.Gone : ViewStates.Visible;
			});
			_modelBinder.BindOnPropertyChanged(range => range.Callout, () => { CalloutText.Text = $"({model.Callout})"; });
			// The recommendation marker is visible only when IsDefaultMarkerVisible is true and
			// manual input mode is off. The same rule is re-run when IsDefaultMarkerVisible,
			// Default or IsManualInputMode changes, so it stays current whichever one moves.
			_modelBinder.BindOnPropertyChanged<bool>(range => range.IsDefaultMarkerVisible, () =>
			{
				RecommendationText.Visibility = RecommendationTick.Visibility = model.IsDefaultMarkerVisible && !model.IsManualInputMode ? ViewStates.Visible : ViewStates.Gone;

				if (RecommendationTick.Visibility == ViewStates.Visible)
				{
					Bitmap bmp = ImageHelper.GetArrow(false, ImageHelper.ParseColor("#008000"));
					(RecommendationTick as ImageView)?.SetImageBitmap(bmp);
				}
			});
			_modelBinder.BindOnPropertyChanged(range => range.Default, () =>
			{
				RecommendationTick.Visibility = RecommendationText.Visibility = model.IsDefaultMarkerVisible && !model.IsManualInputMode ? ViewStates.Visible : ViewStates.Gone;
				if (RecommendationTick.Visibility == ViewStates.Visible)
				{
					var bmp = ImageHelper.GetArrow(false, ImageHelper.ParseColor("#008000"));
					(RecommendationTick as ImageView)?.SetImageBitmap(bmp);
				}
			});
			_modelBinder.BindOnPropertyChanged(range => range.IsManualInputMode, () =>
			{
				RecommendationTick.Visibility = RecommendationText.Visibility = model.IsDefaultMarkerVisible && !model.IsManualInputMode ? ViewStates.Visible : ViewStates.Gone;
				if (RecommendationTick.Visibility == ViewStates.Visible)
				{
					var bmp = ImageHelper.GetArrow(false, ImageHelper.ParseColor("#008000"));
					(RecommendationTick as ImageView)?.SetImageBitmap(bmp);
				}
			});
			_modelBinder.BindOneWay(CalloutText, view => view.Visibility, range => range.DisplayCallout, boolToVisibilityConverter);
			_modelBinder.BindOneWay(RecommendationText, v => v.Text, m => m.Default, toStringConverter);
			// A new Default moves the recommendation marker to its new slider position.
			_modelBinder.BindOnPropertyChanged(m => m.Default, PositionDefaultThumb);
			_modelBinder.BindOneWay(IndicatorTick, v => v.Visibility, m => m.IsIndicatorValueVisible, boolToVisibilityConverter);
			_modelBinder.BindOneWay(IndicatorText, v => v.Visibility, m => m.IsIndicatorValueVisible, boolToVisibilityConverter);
			_modelBinder.BindOneWay(IndicatorText, v => v.Text, m => m.IndicatorValue, toStringConverter);
			// The indicator arrow and its text take the colour parsed from the model's hex string.
			_modelBinder.BindOnPropertyChanged(color => color.IndicatorValueColorHex, () =>
			{
				var bmp = ImageHelper.GetArrow(true, ImageHelper.ParseColor(_model.IndicatorValueColorHex));
				(IndicatorTick as ImageView)?.SetImageBitmap(bmp);
				IndicatorText.SetTextColor(ImageHelper.ParseColor(_model.IndicatorValueColorHex));
			});


			// An explicit header takes precedence; the model's Title is bound only when header is
			// null or empty.
			if (!string.IsNullOrEmpty(header))
			{
				HeaderText.Text = header;
			}
			else
			{
				_modelBinder.BindOneWay(HeaderText, v => v.Text, m => m.Title);
			}


			// Pushes the current model values into every bound view once.
			_modelBinder.UpdateAllViews();


			// Sets units, callout and recommendation marker straight from the current model, so
			// they are filled before any property change arrives.
			UnitText.Text = $"[{model.Units}]";
			UnitText.Visibility = string.IsNullOrEmpty(model.Units) ? ViewStates.Gone : ViewStates.Visible;

			CalloutText.Text = $"({model.Callout})";

			RecommendationText.Visibility = RecommendationTick.Visibility = model.IsDefaultMarkerVisible && !model.IsManualInputMode ? ViewStates.Visible : ViewStates.Gone;

			if (RecommendationTick.Visibility == ViewStates.Visible)
			{
				Bitmap bmp = ImageHelper.GetArrow(false, ImageHelper.ParseColor("#008000"));
				(RecommendationTick as ImageView)?.SetImageBitmap(bmp);
			}

			// Subscribed last; OnDetachedFromWindow removes these handlers again.
			Slider.LayoutChange += SliderOnLayoutChange;
			Slider.StartTrackingTouch += OnStartTrackingTouch;
			Slider.StopTrackingTouch += OnStopTrackingTouch;
		}

		/// <summary>
		/// The getter always returns true; only the setter has an effect. True puts the value box
		/// on the right in a 110 px tall container, pulled up by 15 px. False gives a wrap-content
		/// container on the left with a 5 px bottom margin.
		/// </summary>
		public bool IsSliderVisible
		{
			get { return true; }
			set
			{
				var frameLayoutParams = (RelativeLayout.LayoutParams)SliderValueContainer.LayoutParameters;
				var imageViewParams = (LinearLayout.LayoutParams)ValueText.LayoutParameters;

				if (value)
				{
					frameLayoutParams.Height = 110;
					frameLayoutParams.RemoveRule(LayoutRules.AlignParentLeft);
					frameLayoutParams.AddRule(LayoutRules.AlignParentRight);
					imageViewParams.TopMargin = -15;
					imageViewParams.BottomMargin = 0;
				}
				else
				{
					frameLayoutParams.Height = RelativeLayout.LayoutParams.WrapContent;
					frameLayoutParams.RemoveRule(LayoutRules.AlignParentRight);
					frameLayoutParams.AddRule(LayoutRules.AlignParentLeft);
					imageViewParams.TopMargin = 0;
					imageViewParams.BottomMargin = 5;
				}

				// The changed parameters are assigned back and a layout is requested so the new
				// placement takes effect.
				SliderValueContainer.LayoutParameters = frameLayoutParams;
				ValueText.LayoutParameters = imageViewParams;
				RequestLayout();
			}
		}


		private void SliderOnLayoutChange(object sender, LayoutChangeEventArgs layoutChangeEventArgs)
		{
			PositionDefaultThumb();
		}

		/// <summary>
		/// Called after the slider's layout changes, after this view's layout and when Default
		/// changes. The indicator is placed only while visible, and only then is its nullable
		/// IndicatorValue read.
		/// </summary>
		private void PositionDefaultThumb()
		{
			if (_model == null)
			{
				return;
			}

			PositionThumb(RecommendationTick, RecommendationText, _model.Default);

			if (_model.IsIndicatorValueVisible)
			{
				PositionThumb(IndicatorTick, IndicatorText, _model.IndicatorValue.Value);
			}
		}

		/// <summary>
		/// Places a marker and its label over the slider position of targetValue. Example: width
		/// 500, padding 20 on each side, gives 460 px. With range 0–100 and target 25, percent is
		/// 0.25 and thumbPos is 115, or 345 when the direction is reversed. With ThumbOffset 20 and
		/// a 30 px tick, leftMargin is 20 + 115 − 15 = 120.
		/// </summary>
		private void PositionThumb(View tickView, View label, decimal targetValue)
		{
			var slider = Slider;

			// A zero width means the slider has not been laid out yet; a later layout pass calls
			// this again.
			if (slider.Width == 0)
			{
				return;
			}

			// Hidden markers are not moved.
			if (tickView.Visibility != ViewStates.Visible || label.Visibility != ViewStates.Visible)
			{
				return;
			}

			int pixelMeasureSpace = slider.Width - slider.PaddingLeft - slider.PaddingRight;
			decimal range = _model.Maximum - _model.Minimum;

			// Avoids dividing by zero when minimum equals maximum.
			if (range == decimal.Zero)
			{
				return;
			}
			decimal percent = (targetValue - _model.Minimum) / range;
			if (_model.IsDirectionReversed)
			{
				percent = 1 - percent;
			}
			// The cast to int truncates the fractional pixel.
			int thumbPos = (int)((decimal)pixelMeasureSpace * percent);
			var leftMargin = slider.ThumbOffset + thumbPos - tickView.Width / 2;
			var laoutParams = (RelativeLayout.LayoutParams)tickView.LayoutParameters;
			((ViewGroup.MarginLayoutParams)laoutParams).LeftMargin = leftMargin;

			// Because the tick always positions itself in the middle of the seek bar, are layout is a bit too short.
			// Performing a manual layout on the view ensures everything lines up.
			tickView.Layout(slider.Left + leftMargin, tickView.Top, slider.Left + leftMargin + tickView.Width, tickView.Bottom);


			// Centres the label under the tick; this is negative when the label is wider than the
			// tick.
			var afterTickmargin = (tickView.Width - label.Width) / 2;
			var parentLayout = (View)label.Parent;
			var overflow = 0;
			// Measure(0, 0) asks for the label's unconstrained width.
			label.Measure(0, 0);
			var parentWidth = parentLayout.MeasuredWidth;
			// Shifts the label left when it would run past the parent. Example: parent 300, tick
			// left 260, margin −20, label 80 wide gives a right edge of 320, so the label moves
			// left by 20.
			if (parentWidth < tickView.Left + afterTickmargin + label.MeasuredWidth)
			{
				overflow = tickView.Left + afterTickmargin + label.MeasuredWidth - parentWidth;
			}
			var lableLayoutParams = (RelativeLayout.LayoutParams)label.LayoutParameters;
			((ViewGroup.MarginLayoutParams)lableLayoutParams).LeftMargin = afterTickmargin - overflow;

			label.Layout(tickView.Left + afterTickmargin - overflow, label.Top, tickView.Right - afterTickmargin + overflow, label.Bottom);
		}

		/// <summary>
		/// Parses the text when focus leaves the box. The model is set, and a recalculation
		/// requested, only if the value changed. Parse errors are swallowed, leaving the model
		/// unchanged.
		/// </summary>
		private void ValueTextOnFocusChange(object sender, FocusChangeEventArgs focusChangeEventArgs)
		{
			if (!focusChangeEventArgs.HasFocus)
			{
				try
				{
					var value = (decimal)_valueTextConverter.ToModelValue(ValueText, ValueText.Text);
					if (_model.Value != value)
					{
						_model.Value = value;
						UpdateValue();
					}
				}
				catch
				{}
			}
		}

		/// <summary>
		/// Does nothing before Initialize, since the binder is still null.
		/// </summary>
		public void SuspendBindings()
		{
			_modelBinder?.SuspendBindings();
		}

		public void UnSuspendBindings()
		{
			_modelBinder?.UnSuspendBindings();
		}


		/// <summary>
		/// XML-inflated instances get their child layout here.
		/// </summary>
		protected override void OnFinishInflate()
		{
			base.OnFinishInflate();
			LayoutInflater.From(Context).Inflate(Resource.Layout.FeedsAndSpeedsRangeControl, this, true);
		}

		/// <summary>
		/// Recalculation is skipped while CanRefresh is false, which is the case during a slider
		/// drag.
		/// </summary>
		private void UpdateValue()
		{
			if (_feedsAndSpeedsDataModel.CanRefresh)
			{
				_model.RecalculateFunction();
			}
		}

		/// <summary>
		/// Blocks recalculation for the intermediate values the slider reports while being dragged.
		/// </summary>
		private void OnStartTrackingTouch(object sender, SeekBar.StartTrackingTouchEventArgs args)
		{
			_startValue = _model.Value;
			_feedsAndSpeedsDataModel.CanRefresh = false;
		}

		/// <summary>
		/// Refresh is re-enabled first so UpdateValue can run. A drag from 10 to 12 and back to 10
		/// triggers no recalculation.
		/// </summary>
		public void OnStopTrackingTouch(object sender, SeekBar.StopTrackingTouchEventArgs args)
		{
			_feedsAndSpeedsDataModel.CanRefresh = true;
			if (_startValue != _model.Value)
			{
				UpdateValue();
			}
		}

		/// <summary>
		/// Markers are repositioned after every layout pass, once widths are known.
		/// </summary>
		protected override void OnLayout(bool changed, int l, int t, int r, int b)
		{
			base.OnLayout(changed, l, t, r, b);
			PositionDefaultThumb();
		}

		/// <summary>
		/// Undoes the subscriptions made in Initialize and disposes the binder; the binder is null
		/// if Initialize never bound a model.
		/// </summary>
		protected override void OnDetachedFromWindow()
		{
			base.OnDetachedFromWindow();
			Slider.StartTrackingTouch -= OnStartTrackingTouch;
			Slider.StopTrackingTouch -= OnStopTrackingTouch;
			Slider.LayoutChange -= SliderOnLayoutChange;

			ValueText.FocusChange -= ValueTextOnFocusChange;
			ValueText.AfterTextChanged -= EditViewDecimalHelper.AfterTextChanged;

			_modelBinder?.Dispose();
		}

		/// <summary>
		/// On Done, the control clears focus, hides the keyboard and commits the typed value.
		/// Clearing focus can already commit through ValueTextOnFocusChange, and the equality check
		/// stops a second recalculation. Returning false lets the editor's default handling
		/// continue.
		/// </summary>
		public bool OnEditorAction(TextView v, ImeAction actionId, KeyEvent e)
		{
			if (actionId == ImeAction.Done)
			{
				ValueText.ClearFocus();
				((InputMethodManager)Context.GetSystemService("input_method")).HideSoftInputFromWindow(v.WindowToken, 0);

				try
				{
					var value = (decimal)_valueTextConverter.ToModelValue(ValueText, ValueText.Text);
					if (_model.Value != value)
					{
						_model.Value = value;
						UpdateValue();
					}
				} catch{}
			}

			return false;
		}
	}

	public static class FeedAndSpeedRangeHelper
	{
		/// <summary>
		/// Clamps Value into the range spanned by Minimum and Maximum, e.g. 120 in 0–100 returns
		/// 100. Because both bounds go through Math.Min and Math.Max, swapping them for a reversed
		/// direction does not change the result.
		/// </summary>
		public static decimal GetSliderValue(this IFeedAndSpeedRange range)
		{
			decimal minimum = range.Minimum;
			decimal maximum = range.Maximum;

			if (range.IsDirectionReversed)
			{
				minimum = range.Maximum;
				maximum = range.Minimum;
			}

			// Shouldn't be the case, but just in case...
			if (range.Value < Math.Min(minimum, maximum))
			{
				return Math.Min(minimum, maximum);
			}
			if (range.Value > Math.Max(minimum, maximum))
			{
				return Math.Max(minimum, maximum);
			}

			return range.Value;
		}
	}
}
