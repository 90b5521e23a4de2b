using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace MiviNor.UI.Droid.Infrastructure
{
	/// <summary>
	/// A scroll view whose up and down arrows snap to the tops of the views registered with
	/// ProcessView, and which reports when it can scroll further up or down so the arrows and
	/// overlays can show.
	/// </summary>
	public class SnappingScrollView : ScrollView
	{
		private readonly List<View> _snapViews = new List<View>();
		private bool _scrollableUp;
		private bool _scrollableDown;

		protected SnappingScrollView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public SnappingScrollView(Context context) : base(context)
		{
		}

		public SnappingScrollView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public event EventHandler ScrollableUpChanged;
		public event EventHandler ScrollableDownChanged;

		public bool ScrollableUp => _scrollableUp;
		public bool ScrollableDown => _scrollableDown;

		public void ProcessView(View view)
		{
			if (!_snapViews.Contains(view))
				_snapViews.Add(view);
		}

		public void StopProcessingView(View view)
		{
			_snapViews.Remove(view);
		}

		/// <summary>
		/// Keeps the view within one screen of this scroll view, so a view that scrolls by itself
		/// (a spreadsheet) can be seen whole once snapped to.
		/// </summary>
		public void ShadeView(View view)
		{
			if (Height > 0 && view.Height > Height)
			{
				view.LayoutParameters.Height = Height;
				view.RequestLayout();
			}
		}

		/// <summary>
		/// Snaps to the next registered view below the top edge, or to the end.
		/// </summary>
		public void ScrollDown()
		{
			var next = SnapTops().Where(top => top > ScrollY).DefaultIfEmpty(int.MaxValue).Min();
			if (next == int.MaxValue)
				FullScroll(FocusSearchDirection.Down);
			else
				SmoothScrollTo(0, next);
		}

		/// <summary>
		/// Snaps to the nearest registered view above the top edge, or to the start.
		/// </summary>
		public void ScrollUp()
		{
			SmoothScrollTo(0, SnapTops().Where(top => top < ScrollY).DefaultIfEmpty(0).Max());
		}

		/// <summary>
		/// The tops of the shown registered views in this view's content.
		/// </summary>
		private IEnumerable<int> SnapTops()
		{
			foreach (var view in _snapViews)
			{
				if (view.Visibility != ViewStates.Visible)
					continue;
				var top = 0;
				for (var v = view; v != null && v != this; v = v.Parent as View)
					top += v.Top;
				yield return top;
			}
		}

		protected override void OnScrollChanged(int l, int t, int oldl, int oldt)
		{
			base.OnScrollChanged(l, t, oldl, oldt);
			UpdateScrollable();
		}

		protected override void OnLayout(bool changed, int l, int t, int r, int b)
		{
			base.OnLayout(changed, l, t, r, b);
			UpdateScrollable();
		}

		private void UpdateScrollable()
		{
			var up = CanScrollVertically(-1);
			var down = CanScrollVertically(1);
			if (up != _scrollableUp)
			{
				_scrollableUp = up;
				ScrollableUpChanged?.Invoke(this, EventArgs.Empty);
			}
			if (down != _scrollableDown)
			{
				_scrollableDown = down;
				ScrollableDownChanged?.Invoke(this, EventArgs.Empty);
			}
		}
	}
}
