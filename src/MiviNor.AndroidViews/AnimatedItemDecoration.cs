using Android.Graphics.Drawables;
using Android.OS;
using Android.Support.V7.Widget;
using Java.Lang;

namespace MiviNor.AndroidViews
{
	/// <summary>
	/// An item decoration whose drawables can animate: once attached, each drawable the subclass
	/// accepts in VerifyDrawable redraws the RecyclerView and runs its frames on that view's queue.
	/// </summary>
	public abstract class AnimatedItemDecoration : RecyclerView.ItemDecoration
	{
		protected abstract void SetCallback(Drawable.ICallback callback);

		protected abstract bool VerifyDrawable(Drawable who);

		public void AttachTo(RecyclerView view)
		{
			view.AddItemDecoration(this);
			SetCallback(new DrawableCallback(this, view));
		}

		private sealed class DrawableCallback : Object, Drawable.ICallback
		{
			private readonly AnimatedItemDecoration _owner;
			private readonly RecyclerView _view;

			public DrawableCallback(AnimatedItemDecoration owner, RecyclerView view)
			{
				_owner = owner;
				_view = view;
			}

			public void InvalidateDrawable(Drawable who)
			{
				if (_owner.VerifyDrawable(who))
					_view.Invalidate();
			}

			public void ScheduleDrawable(Drawable who, IRunnable what, long when)
			{
				// when is an uptime in milliseconds, the clock of Drawable.scheduleSelf.
				if (_owner.VerifyDrawable(who))
					_view.PostDelayed(what, when - SystemClock.UptimeMillis());
			}

			public void UnscheduleDrawable(Drawable who, IRunnable what)
			{
				_view.RemoveCallbacks(what);
			}
		}
	}
}
