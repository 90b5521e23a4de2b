/*
 * Zooms a copy of an image out of its place in the layout over a container, and zooms it back when
 * tapped. The constructor adds a copy ImageView and a half-transparent shade to the container,
 * then plays an animator set that moves and scales the copy. Hide plays the reverse. The class
 * listens to its own animations, so the step stored in _onEndAnimation runs when each one ends:
 * after the zoom-in it writes the final position into the margins, and after the hide it removes
 * the views through Dispose.
 */
using System;
using Android.Animation;
using Android.Graphics;
using Android.Views.Animations;
using Android.Widget;

namespace MiviNor.UI.Droid.Infrastructure
{
	public class ImageZoomHelper : Java.Lang.Object, Animator.IAnimatorListener
	{
		private readonly int _shortAnimationDuration;
		private Point _startPoint;
		private float _startScale;
		private AnimatorSet _animation;
		private Action _onEndAnimation;
		private ImageView _imageView;
		private Android.Views.View _shadeView;
		private bool _hiding;

		/// <summary>
		/// Returns null when the image has no drawable; callers keep the returned helper to call
		/// Hide.
		/// </summary>
		public static ImageZoomHelper ShowFrom(ImageView parentView, FrameLayout container)
		{
			if(parentView.Drawable == null)
				return null;

			return new ImageZoomHelper(parentView, container);
		}

		private ImageZoomHelper(ImageView parentView, FrameLayout container)
		{
			_shortAnimationDuration = MainApplication.Instance.Resources.GetInteger(Android.Resource.Integer.ConfigShortAnimTime);

			var drawable = parentView.Drawable;
			var width = drawable.IntrinsicWidth;
			var height = drawable.IntrinsicHeight;

			var globalBounds = ViewHelper.GetBoundsInRoot(parentView);
			var containerBounds = ViewHelper.GetBoundsInRoot(container);
			// When the container reports zero width, the window bounds are used as the target
			// area.
			if(containerBounds.Width() == 0)
				containerBounds = ViewHelper.GetWindowBounds(container);

			float endScale;
			// The returned array holds the start X and Y in slots 0 and 1 and the end X and Y in
			// slots 2 and 3.
			var animationParams = Shared.Utils.GetImageZoomCoords(globalBounds.ToRectangle(), containerBounds.ToRectangle(), width, height, out _startScale, out endScale);

			_startPoint = new Point(animationParams[0], animationParams[1]);
			var imageView = _imageView = new ImageView(parentView.Context);
			imageView.SetBackgroundColor(Color.White);
			imageView.Click += ViewOnClick;
			imageView.SetImageDrawable(drawable);
			// A top-left pivot makes scaling grow from the same corner that the X and Y animations
			// move.
			imageView.PivotX = 0;
			imageView.PivotY = 0;
			imageView.LayoutParameters = new FrameLayout.LayoutParams((int)(width * _startScale), (int)(height * _startScale));

			// The copy is already laid out at the start scale, so the end scale is made relative
			// to it: a start scale of 0.5 and an end scale of 2 give 4 here.
			endScale = endScale / _startScale;

			var shadeView = _shadeView = new Android.Views.View(container.Context);
			shadeView.Click += ViewOnClick;
			shadeView.SetBackgroundColor(new Color(0, 0, 0, 128));
			shadeView.LayoutParameters = new FrameLayout.LayoutParams(container.Width, container.Height);
			container.AddView(shadeView);
			container.AddView(imageView);

			var animation = new AnimatorSet();
			animation.Play(ObjectAnimator.OfFloat(imageView, "X", _startPoint.X, animationParams[2])).With(ObjectAnimator.OfFloat(imageView, "Y", _startPoint.Y, animationParams[3])).With(ObjectAnimator.OfFloat(imageView, "ScaleX", endScale)).With(ObjectAnimator.OfFloat(imageView, "ScaleY", endScale));
			animation.SetDuration(_shortAnimationDuration);
			animation.SetInterpolator(new DecelerateInterpolator());
			animation.AddListener(this);
			_animation = animation;
			_onEndAnimation = () =>
			              {
							  var lp = (Android.Views.ViewGroup.MarginLayoutParams)_imageView.LayoutParameters;
							  lp.LeftMargin = animationParams[2];
							  lp.TopMargin = animationParams[3];
						  };
			animation.Start();
		}

		public void Hide()
		{
			// Further taps while hiding are ignored, so the reverse animation and disposal happen
			// once.
			if(_hiding)
				return;
			_hiding = true;
			// Stopping a running zoom-in lets the reverse start from wherever the copy is now.
			if(_animation?.IsRunning ?? false)
				_animation.Cancel();

			var view = _imageView;
			var animation = new AnimatorSet();
			animation.Play(ObjectAnimator.OfFloat(view, "X", view.GetX(), _startPoint.X)).With(ObjectAnimator.OfFloat(view, "Y", view.GetY(), _startPoint.Y)).With(ObjectAnimator.OfFloat(view, "ScaleX", view.ScaleX, 1f)).With(ObjectAnimator.OfFloat(view, "ScaleY", view.ScaleY, 1f));
			
			animation.SetDuration(_shortAnimationDuration);
			animation.SetInterpolator(new AccelerateInterpolator());
			animation.AddListener(this);
			_animation = animation;
			_onEndAnimation = () => Dispose(true);
			animation.Start();
		}


		/// <summary>
		/// Takes both views out of their container, drops the copy's drawable and detaches the
		/// click handlers.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				(_imageView.Parent as FrameLayout)?.RemoveView(_imageView);
				(_shadeView.Parent as FrameLayout)?.RemoveView(_shadeView);
				if(_imageView != null)
				{
					_imageView.SetImageDrawable(null);
					_imageView.Click -= ViewOnClick;
				}
				if(_shadeView != null)
				{
					_shadeView.Click -= ViewOnClick;
				}
			}

			base.Dispose(disposing);
		}

		#region EventHandlers
		private void ViewOnClick(object sender, System.EventArgs eventArgs)
		{
			Hide();
		}
		#endregion

		#region IAnimatorListener

		public void OnAnimationCancel(Animator animation)
		{
		}

		public void OnAnimationEnd(Animator animation)
		{
			// The stored end step runs once and is then cleared.
			_animation = null;
			_onEndAnimation?.Invoke();
			_onEndAnimation = null;
		}

		public void OnAnimationRepeat(Animator animation)
		{
		}

		public void OnAnimationStart(Animator animation)
		{
		}

		#endregion

	}
}
