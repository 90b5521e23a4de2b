using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Text;
using Android.Text.Method;
using Android.Text.Style;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Java.Lang;
using MiviNor.CommonMobile.Presenters.ProductView;
using MiviNor.Interface;
using MiviNor.MobilePresenters;
using Color = Android.Graphics.Color;
using Math = System.Math;
using Rect = Android.Graphics.Rect;
using TextAlignment = System.Windows.TextAlignment;
using View = Android.Views.View;

namespace MiviNor.UI.Droid.Infrastructure
{
	/// <summary>
	/// Unit conversions, device size classes, bounds and text helpers shared by the screens.
	/// Init must run (BaseActivity.OnCreate) before the device size values are read.
	/// </summary>
	public static class ViewHelper
	{
		/// <summary>
		/// Tablets in portrait are at least 960 dp tall; phones are shorter.
		/// </summary>
		private const int TallDeviceMinHeightDp = 960;

		/// <summary>
		/// Below 600 dp of width the device counts as a phone.
		/// </summary>
		private const int NarrowDeviceMaxWidthDp = 600;

		private static float _density = 1f;

		public static bool IsDeviceTall { get; private set; }

		public static bool IsDeviceNarrow { get; private set; }

		/// <summary>
		/// A view that lets the focus-revoking dispatch reach its base touch dispatcher.
		/// </summary>
		public interface IFocusContainer
		{
			View CurrentFocus { get; }

			bool DispatchBaseTouchEvent(MotionEvent ev);
		}

		public static void Init(Activity activity)
		{
			var metrics = activity.Resources.DisplayMetrics;
			_density = metrics.Density;
			IsDeviceTall = Math.Max(metrics.WidthPixels, metrics.HeightPixels) / _density >= TallDeviceMinHeightDp;
			IsDeviceNarrow = Math.Min(metrics.WidthPixels, metrics.HeightPixels) / _density < NarrowDeviceMaxWidthDp;
		}

		public static int DpToPx(this float dp)
		{
			return (int)Math.Round(dp * _density);
		}

		public static int DpToPx(int dp)
		{
			return DpToPx((float)dp);
		}

		public static int DpToPx(double dp)
		{
			return DpToPx((float)dp);
		}

		/// <summary>
		/// The drawable in the current theme; the call without a theme is deprecated from Lollipop on.
		/// </summary>
		public static Android.Graphics.Drawables.Drawable GetDrawableEx(this Android.Content.Res.Resources resources, int id)
		{
			return Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop ? resources.GetDrawable(id, null) : resources.GetDrawable(id);
		}

		public static float PxToDp(float px)
		{
			return px / _density;
		}

		/// <summary>
		/// Makes a 1 dp padding at least one pixel on every side, so a border drawn by the
		/// background is never covered at low densities.
		/// </summary>
		public static void FixOneDpPadding(this View view)
		{
			var px = Math.Max(1, DpToPx(1));
			view.SetPadding(px, px, px, px);
		}

		/// <summary>
		/// Strips the edit frame so a read-only EditText looks like a label; padding stays with the
		/// caller.
		/// </summary>
		public static void StyleViewToMimicTextView(View view)
		{
			view.Background = null;
			view.Focusable = false;
			view.FocusableInTouchMode = false;
		}

		public static void SetMargins(this ViewGroup.LayoutParams layoutParams, Thickness margins)
		{
			var marginParams = layoutParams as ViewGroup.MarginLayoutParams;
			if (marginParams == null)
				return;
			marginParams.SetMargins((int)margins.Left, (int)margins.Top, (int)margins.Right, (int)margins.Bottom);
		}

		public static void SetTextApppearanceApiIndependent(TextView view, Context context)
		{
			if (Build.VERSION.SdkInt < BuildVersionCodes.M)
				view.SetTextAppearance(context, Resource.Style.A_Workbench_Tab_Text);
			else
				view.SetTextAppearance(Resource.Style.A_Workbench_Tab_Text);
		}

		/// <summary>
		/// A rotated label is laid out before it turns, so its width is set to the text's own
		/// length to keep the turned text from being cut.
		/// </summary>
		public static void AdjustVerticalViewWidth(this TextView view)
		{
			view.Measure(View.MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified), View.MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified));
			view.LayoutParameters.Width = view.MeasuredWidth;
			view.RequestLayout();
		}

		public static GravityFlags ToGravity(TextAlignment alignment, GravityFlags vertical)
		{
			switch (alignment)
			{
				case TextAlignment.Right:
					return GravityFlags.Right | vertical;
				case TextAlignment.Center:
					return GravityFlags.CenterHorizontal | vertical;
				default:
					return GravityFlags.Left | vertical;
			}
		}

		public static GravityFlags ToGravity(System.Windows.HorizontalAlignment alignment, GravityFlags vertical)
		{
			switch (alignment)
			{
				case System.Windows.HorizontalAlignment.Right:
					return GravityFlags.Right | vertical;
				case System.Windows.HorizontalAlignment.Center:
					return GravityFlags.CenterHorizontal | vertical;
				case System.Windows.HorizontalAlignment.Stretch:
					return GravityFlags.FillHorizontal | vertical;
				default:
					return GravityFlags.Left | vertical;
			}
		}

		/// <summary>
		/// Height of the header row plus the rows; maxRows of 0 or more caps the row count.
		/// </summary>
		public static int GetHeightOfSpreadsheet(SpreadSheetView view, SpreadSheetModel model, int maxRows = -1)
		{
			var rows = model?.VisibleRows.Count ?? 0;
			if (maxRows >= 0)
				rows = Math.Min(rows, maxRows);
			return (rows + 1) * view.DefaultRowHeight;
		}

		#region Bounds

		public static Rectangle ToRectangle(this Rect rect)
		{
			return Rectangle.FromLTRB(rect.Left, rect.Top, rect.Right, rect.Bottom);
		}

		public static Rect GetBoundsInRoot(View view)
		{
			var location = new int[2];
			view.GetLocationInWindow(location);
			return new Rect(location[0], location[1], location[0] + view.Width, location[1] + view.Height);
		}

		/// <summary>
		/// The part of the window not covered by system bars or the keyboard.
		/// </summary>
		public static Rect GetWindowBounds(this View view)
		{
			var rect = new Rect();
			view.GetWindowVisibleDisplayFrame(rect);
			return rect;
		}

		/// <summary>
		/// The root view's area on the screen.
		/// </summary>
		public static Rect GetScreenBounds(this View view)
		{
			var root = view.RootView;
			var location = new int[2];
			root.GetLocationOnScreen(location);
			return new Rect(location[0], location[1], location[0] + root.Width, location[1] + root.Height);
		}

		/// <summary>
		/// The child's area in the parent's coordinates, for a child at any depth.
		/// </summary>
		public static Rect GetChildBounds(this ViewGroup parent, View child)
		{
			var rect = new Rect(0, 0, child.Width, child.Height);
			for (var v = child; v != null && v != parent; v = v.Parent as View)
				rect.Offset(v.Left - v.ScrollX, v.Top - v.ScrollY);
			return rect;
		}

		/// <summary>
		/// Sums the paddings of the view and of its parents up to and including the ancestor.
		/// </summary>
		public static Rectangle GetCumulativePadding(View view, View ancestor)
		{
			int left = 0, top = 0, right = 0, bottom = 0;
			for (var v = view; v != null; v = v.Parent as View)
			{
				left += v.PaddingLeft;
				top += v.PaddingTop;
				right += v.PaddingRight;
				bottom += v.PaddingBottom;
				if (v == ancestor)
					break;
			}
			return Rectangle.FromLTRB(left, top, right, bottom);
		}

		#endregion

		/// <summary>
		/// Dispatches the touch; a tap that lands outside the focused text field takes the focus
		/// away and hides the keyboard.
		/// </summary>
		public static bool DispatchTouchEventRevokingFocusIfNeeded(this IFocusContainer container, InputMethodManager inputMethodManager, MotionEvent ev)
		{
			var focused = container.CurrentFocus as EditText;
			var result = container.DispatchBaseTouchEvent(ev);
			if (focused == null || container.CurrentFocus != focused)
				return result;

			var bounds = new Rect();
			focused.GetGlobalVisibleRect(bounds);
			if (!bounds.Contains((int)ev.RawX, (int)ev.RawY))
			{
				focused.ClearFocus();
				inputMethodManager.HideSoftInputFromWindow(focused.WindowToken, 0);
			}
			return result;
		}

		#region Text

		/// <summary>
		/// Paints every '*' red, as mandatory-field marks.
		/// </summary>
		public static SpannableString ColorizeStar(string text)
		{
			return ColorizeStar(new SpannableString(text ?? ""));
		}

		public static SpannableString ColorizeStar(ICharSequence text)
		{
			var spannable = new SpannableString(text);
			var chars = spannable.ToString();
			for (var i = chars.IndexOf('*'); i >= 0; i = chars.IndexOf('*', i + 1))
				spannable.SetSpan(new ForegroundColorSpan(Color.Red), i, i + 1, SpanTypes.ExclusiveExclusive);
			return spannable;
		}

		/// <summary>
		/// Joins the pieces; hyperlink pieces become tappable and run their navigate action.
		/// </summary>
		public static SpannableStringBuilder TextFormatToSpannable(IEnumerable<ITextFormat> formats)
		{
			var builder = new SpannableStringBuilder();
			if (formats == null)
				return builder;
			foreach (var format in formats)
			{
				var start = builder.Length();
				builder.Append(format.Text ?? "");
				var link = format as IHyperLinkFormat;
				if (link != null)
					builder.SetSpan(new ActionSpan(v => link.HypeLinkNavigateAction?.Invoke(link.Parameter)), start, builder.Length(), SpanTypes.ExclusiveExclusive);
			}
			return builder;
		}

		/// <summary>
		/// Joins the elements; elements with a bold or heavier weight are set bold.
		/// </summary>
		public static SpannableStringBuilder FormattedTextToSpannable(FormattedText text)
		{
			var builder = new SpannableStringBuilder();
			if (text == null)
				return builder;
			foreach (var element in text)
			{
				if (element == null)
					continue;
				var start = builder.Length();
				builder.Append(element.Text ?? "");
				var formatted = element as FormattedTextElement;
				if (formatted != null && formatted.FontWeight >= FontWeight.Bold)
					builder.SetSpan(new StyleSpan(TypefaceStyle.Bold), start, builder.Length(), SpanTypes.ExclusiveExclusive);
			}
			return builder;
		}

		public static void SetTextWithClickableHyperLinks(this TextView view, IEnumerable<ITextFormat> formats)
		{
			SetTextWithAClickableSpan(view, TextFormatToSpannable(formats));
		}

		public static void SetTextWithAClickableSpan(this TextView view, ICharSequence text)
		{
			view.SetText(text, TextView.BufferType.Spannable);
			view.MovementMethod = LinkMovementMethod.Instance;
		}

		/// <summary>
		/// Shows start + link + end with only the link part tappable.
		/// </summary>
		public static void SetTextWithAClickableSpan(this TextView view, string start, string link, string end, Action<View> onClick)
		{
			var builder = new SpannableStringBuilder(start ?? "");
			var linkStart = builder.Length();
			builder.Append(link ?? "");
			builder.SetSpan(new ActionSpan(onClick), linkStart, builder.Length(), SpanTypes.ExclusiveExclusive);
			builder.Append(end ?? "");
			SetTextWithAClickableSpan(view, builder);
		}

		private class ActionSpan : ClickableSpan
		{
			private readonly Action<View> _onClick;

			public ActionSpan(Action<View> onClick)
			{
				_onClick = onClick;
			}

			public override void OnClick(View widget)
			{
				_onClick?.Invoke(widget);
			}
		}

		#endregion
	}
}
