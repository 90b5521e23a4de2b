using System;
using Android.Content;
using Android.Runtime;
using Android.Text;
using Android.Text.Style;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace MiviNor.UI.Droid.Infrastructure
{
	/// <summary>
	/// A text view whose links stay tappable without swallowing the other touches: with
	/// LinkMovementMethod a plain TextView takes every touch, so the row, dialog or scroll view
	/// around it stops reacting. Here only a touch that lands on a ClickableSpan is kept.
	/// </summary>
	public class TextViewFixingLinks : TextView
	{
		protected TextViewFixingLinks(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public TextViewFixingLinks(Context context) : base(context)
		{
		}

		public TextViewFixingLinks(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public override bool OnTouchEvent(MotionEvent e)
		{
			var handled = base.OnTouchEvent(e);
			var offset = GetOffsetForPosition(e.GetX(), e.GetY());
			return handled && offset >= 0 && TextFormatted is ISpanned text
				&& text.GetSpans(offset, offset + 1, Java.Lang.Class.FromType(typeof(ClickableSpan))).Length > 0;
		}
	}
}
