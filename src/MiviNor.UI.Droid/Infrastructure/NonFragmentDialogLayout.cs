/*
 * A full-size overlay that stacks dialog-like views, keeping one dim shadow view directly under
 * the top child. Views may only be added on top, and each add first moves the shadow up. A removal
 * clears the view's fragment entry and moves the shadow back under the new top child, or hides the
 * layout once it is empty. Tapping the shadow or pressing back asks the fragment registered for
 * the top view to hide.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using MiviNor.UI.Droid.Infrastructure.NonFragments;

namespace MiviNor.UI.Droid.Infrastructure
{
	[Register("mivinor.ui.droid.infrastructure.NonFragmentDialogLayout")]
	public class NonFragmentDialogLayout : FrameLayout, INonFragmentContainer
	{
		private readonly WeakDictionary<View> _viewFragments = new WeakDictionary<View>();
		private View _shadow;

		public NonFragmentDialogLayout(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public NonFragmentDialogLayout(Context context) : base(context)
		{
			Ctor();
		}

		public NonFragmentDialogLayout(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			Ctor();
		}

		public NonFragmentDialogLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
		{
			Ctor();
		}

		public NonFragmentDialogLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
		{
			Ctor();
		}

		private void Ctor()
		{
			_shadow = new View(Context);
			_shadow.Click += ShadowClick;
			_shadow.SetBackgroundColor(new Color(0, 0, 0, 128));
			_shadow.LayoutParameters = new LayoutParams(LayoutParams.MatchParent, LayoutParams.MatchParent);
		}

		public override void AddView(View child, int index, ViewGroup.LayoutParams @params)
		{
			if(child != _shadow)
			{
				// An index inside the current children would insert below the top, so only a
				// negative index or one at or past the end is accepted.
				if(index < ChildCount && index >= 0)
					throw new InvalidOperationException("You can only add Views to top of NonFragmentDialogLayout's stack.");

				if(_shadow.Parent == this)
					RemoveView(_shadow);
				base.AddView(_shadow, -1, _shadow.LayoutParameters);
			}
			base.AddView(child, index, @params);
			Visibility = ViewStates.Visible;
		}

		public override void RemoveView(View view)
		{
			base.RemoveView(view);
			_viewFragments[view] = null;
			// RestoreShadowOrHide removes the shadow through this method; the check keeps that
			// call from recursing.
			if(view != _shadow)
				RestoreShadowOrHide();
		}

		public override void RemoveViewAt(int index)
		{
			var child = GetChildAt(index);
			base.RemoveViewAt(index);
			_viewFragments[child] = null;
			RestoreShadowOrHide();
		}

		public override void RemoveViews(int start, int count)
		{
			for(int i = 0; i < count; i++)
			{
				_viewFragments[GetChildAt(start + i)] = null;
			}
			base.RemoveViews(start, count);
			RestoreShadowOrHide();
		}

		private void RestoreShadowOrHide()
		{
			if(ChildCount == 0)
			{
				Visibility = ViewStates.Gone;
				return;
			}
			var shadowIndex = IndexOfChild(_shadow);

			// With [A, B, shadow] left after the top was removed, the shadow sits at 2 instead of
			// 1, so it is moved to give [A, shadow, B]. When the shadow is the only child left,
			// removing it empties the layout and hides it.
			if(shadowIndex >= 0 && shadowIndex != ChildCount - 2)
			{
				RemoveView(_shadow);
				if(ChildCount > 0)
					base.AddView(_shadow, ChildCount - 1, _shadow.LayoutParameters);
				else
					Visibility = ViewStates.Gone;
			}
		}

		private void ShadowClick(object sender, System.EventArgs eventArgs)
		{
			HideTopFragment(true);
		}

		private void HideTopFragment(bool tapOutside)
		{
			var child = GetChildAt(ChildCount - 1);
			var fragment = _viewFragments[child] as IDialogNonFragment;
			if(fragment == null)
				throw new InvalidOperationException($"{nameof(NonFragmentDialogLayout)} didn't find a fragment to detach!");
			// A shadow tap hides the top view only if its fragment allows dismissing on outside
			// touch, while back press always does. A top view with no registered fragment throws.
			if(fragment.DismissOnTouchOutside || !tapOutside)
				fragment.Hide();
		}

		public void SetViewFragment(View child, NonFragment fragment)
		{
			_viewFragments[child] = fragment;
		}

		public ViewGroup AsViewGroup()
		{
			return this;
		}

		/// <summary>
		/// Returns true, consuming the back press, whenever any child is present.
		/// </summary>
		public bool HandleBackPress()
		{
			if(ChildCount > 0)
			{
				HideTopFragment(false);
				return true;
			}
			return false;
		}
	}
}
