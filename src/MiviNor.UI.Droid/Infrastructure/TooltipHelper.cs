/*
 * Each overload turns its text into a char sequence and hands it to the last one, which builds a
 * padded light-gray label in a PopupWindow, places it beside the anchor by gravity and ties the
 * returned task to the popup's dismiss event.
 */
using System.Threading.Tasks;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using Java.Lang;
using MiviNor.MobilePresenters;

namespace MiviNor.UI.Droid.Infrastructure
{
	/// <summary>
	/// Shows a short text in a popup next to a view. The task completes when the tooltip closes:
	/// after duration milliseconds, or, with a negative duration, on a touch outside it.
	/// </summary>
	public static class TooltipHelper
	{
		public static Task ShowTooltip(string text, View anchor, GravityFlags gravity = GravityFlags.Bottom, int duration = 2000)
		{
			// Null text shows as an empty label.
			return ShowTooltip(new Java.Lang.String(text ?? ""), anchor, gravity, duration);
		}

		public static Task ShowTooltip(FormattedText text, View anchor, GravityFlags gravity = GravityFlags.Bottom, int duration = 2000)
		{
			return ShowTooltip(ViewHelper.FormattedTextToSpannable(text), anchor, gravity, duration);
		}

		public static Task ShowTooltip(ICharSequence text, View anchor, GravityFlags gravity = GravityFlags.Bottom, int duration = 2000)
		{
			var closed = new TaskCompletionSource<bool>();
			var padding = ViewHelper.DpToPx(8);
			var label = new TextView(anchor.Context);
			label.SetText(text, TextView.BufferType.Spannable);
			label.SetPadding(padding, padding, padding, padding);
			label.SetBackgroundColor(Color.LightGray);

			var popup = new PopupWindow(label, ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
			popup.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
			// Outside touches close the popup only when the duration is negative; otherwise the
			// delayed post closes it.
			popup.OutsideTouchable = duration < 0;
			popup.DismissEvent += (s, e) => closed.TrySetResult(true);

			// The label is measured at its natural size before it is shown, so the Top and Left
			// offsets below can use its height and width.
			label.Measure(View.MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified), View.MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified));
			int x = 0, y = 0;
			// The offsets are relative to the anchor's bottom-left corner. For example, Top with
			// an anchor 40 px tall and a label 30 px tall gives y = -70, which puts the label just
			// above the anchor.
			if ((gravity & GravityFlags.Top) == GravityFlags.Top)
				y = -anchor.Height - label.MeasuredHeight;
			if ((gravity & GravityFlags.Left) == GravityFlags.Left)
				x = -label.MeasuredWidth;
			else if ((gravity & GravityFlags.Right) == GravityFlags.Right)
				x = anchor.Width;
			popup.ShowAsDropDown(anchor, x, y);

			if (duration >= 0)
				label.PostDelayed(() => { if (popup.IsShowing) popup.Dismiss(); }, duration);
			return closed.Task;
		}
	}
}
