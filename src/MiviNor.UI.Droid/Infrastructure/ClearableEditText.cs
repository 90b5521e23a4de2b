/*
 * An EditText that shows a clear icon in its right compound slot while it has focus and holds
 * text; tapping the icon area empties the text. Focus, text and measure callbacks all switch the
 * icon through SetCrossVisible, which swaps only the right slot and keeps the other three.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace MiviNor.UI.Droid.Infrastructure
{
	[Register("mivinor.ui.droid.infrastructure.ClearableEditText")]
    class ClearableEditText : EditText
    {
	    private Drawable _crossDrawable;

	    protected ClearableEditText(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
	    {
	    }

	    public ClearableEditText(Context context) : base(context)
	    {
		    Init();
	    }

	    public ClearableEditText(Context context, IAttributeSet attrs) : base(context, attrs)
	    {
		    Init();
	    }

	    public ClearableEditText(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
	    {
		    Init();
	    }

	    private void Init()
	    {
		    // Index 2 is the right slot, so an icon set there in XML is reused.
		    _crossDrawable = GetCompoundDrawables()[2];
		    // Otherwise a framework drawable is loaded by its resource id.
		    if (_crossDrawable == null) _crossDrawable = Resources.GetDrawableEx(17301610);
		    // SetCompoundDrawables draws with the drawable's current bounds, so they must be set
		    // here.
		    _crossDrawable.SetBounds(0, 0, _crossDrawable.IntrinsicWidth, _crossDrawable.IntrinsicHeight);

		    SetCrossVisible(false);
	    }

	    protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
	    {
		    // The icon is shown while measuring so its space counts in the measured size;
		    // afterwards its visibility is restored from focus and text.
		    SetCrossVisible(true);
		    base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
		    SetCrossVisible(HasFocus && !string.IsNullOrEmpty(Text));
	    }

	    public override bool OnTouchEvent(MotionEvent e)
	    {
		    // A non-null right slot means the icon is currently shown. The hit zone is one icon
		    // width left of the right padding: for width 300, padding 10 and icon 40, any x above
		    // 250 hits.
		    if (GetCompoundDrawables()[2] != null && e.GetX() > Width - PaddingRight - _crossDrawable.IntrinsicWidth)
		    {
			    // Every event in the zone is consumed so the base never sees it, but the text
			    // clears only on release.
			    if (e.Action == MotionEventActions.Up) Text = "";
			    return true;
		    }
		    return base.OnTouchEvent(e);
	    }

	    protected override void OnFocusChanged(bool gainFocus, FocusSearchDirection direction, Rect previouslyFocusedRect)
	    {
		    SetCrossVisible(HasFocus && !string.IsNullOrEmpty(Text));
		    base.OnFocusChanged(gainFocus, direction, previouslyFocusedRect);
	    }

	    protected override void OnTextChanged(Java.Lang.ICharSequence text, int start, int before, int after)
	    {
		    // Unfocused fields keep the icon hidden whatever the text.
		    if (IsFocused) SetCrossVisible(!string.IsNullOrEmpty(Text));
		    base.OnTextChanged(text, start, before, after);
	    }

	    protected void SetCrossVisible(bool visible)
	    {
		    var drawable = visible ? _crossDrawable : null;
		    var compounds = GetCompoundDrawables();
		    SetCompoundDrawables(compounds[0], compounds[1], drawable, compounds[3]);
	    }
    }
}
