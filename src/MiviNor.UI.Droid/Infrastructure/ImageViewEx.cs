/*
 * An ImageView that loads an image from either a "res:"-prefixed compiled resource name or a URL
 * through FFImageLoading, with optional loading and error placeholders and a configurable retry
 * count. Each new URL cancels the pending load's completion source and starts a fresh one, and
 * success handlers from older loads are ignored. Overridden drawable setters apply a forced target
 * density and report through PropertyChanged whether the image is larger than the view. OnMeasure
 * shrinks the measured size to the layout parameters and, when adjustViewBounds is on, keeps the
 * bitmap's aspect ratio.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using FFImageLoading;
using FFImageLoading.Views;
using FFImageLoading.Work;

namespace MiviNor.UI.Droid.Infrastructure
{
    [Register("mivinor.ui.droid.infrastructure.ImageViewEx")]
    public partial class ImageViewEx : ImageViewAsync, INotifyPropertyChanged
    {
        /// <summary>
        /// Completion source of the most recent load: true on success, false once retries run out,
        /// canceled when ImageUrl changes before it finishes.
        /// </summary>
        private TaskCompletionSource<bool> _tcs;

        /// <summary>
        /// Runs at most once: it is cleared after firing, and it is hooked into a load only if it
        /// was set before ImageUrl was assigned.
        /// </summary>
        public Action<ImageViewEx> OnComplete { get; set; }

        private string _imageUrl;
        public string ImageUrl
        {
            get =>
                _imageUrl;
            set
            {
                // Several overrides reset _imageUrl to null, so setting the same URL again after
                // them is not skipped here.
                if (_imageUrl == value) return;
                if (_tcs?.Task.IsCompleted == false)
                    _tcs.TrySetCanceled();

                _imageUrl = value;

                if (value == null)
                {
                    // SetImageDrawable also resets _imageUrl to null, which matches the value
                    // already set.
                    SetImageDrawable(null);
                    return;
                }

                TaskParameter imageTask;
                if (_imageUrl.StartsWith("res:"))
                {
                    // Every "res:" is removed, so "res:icon" becomes "icon".
                    var res = _imageUrl.Replace("res:", "");
                    imageTask = ImageService.Instance.LoadCompiledResource(res);
                }
                else
                {
                    imageTask = ImageService.Instance
                        .LoadUrl(_imageUrl, null)
                        .LoadingPlaceholder(DefaultImagePath?.Replace("res:", "") ?? "",
                            FFImageLoading.Work.ImageSource.CompiledResource)
                        .ErrorPlaceholder(ErrorImagePath?.Replace("res:", "") ?? "",
                            FFImageLoading.Work.ImageSource.CompiledResource);
                }

                if (OnComplete != null)
                    imageTask.Finish(x =>
                    {
                        OnComplete?.Invoke(this);
                        OnComplete = null; 
                    }
                );
                // The SetImageDrawable override resets _imageUrl to null, so the next line has to
                // restore it.
                SetImageDrawable(null);
                _imageUrl = value;
                RetryAndHandleExceptions(imageTask);
            }
        }

        /// <summary>
        /// With the default retryCount of 0, the loop makes one attempt; with 2 it makes three,
        /// because the finally block decrements before the while test.
        /// </summary>
        private async void RetryAndHandleExceptions(TaskParameter taskParameter, int retryCount = 0)
        {
            var tcs = new TaskCompletionSource<bool>();
            // Each load gets its own source, so the Success callback can check whether it still
            // belongs to the current load.
            _tcs = tcs;

            taskParameter.Error(ErrorHandler);
            taskParameter.Success(() => { if (_tcs == tcs) SuccessHandler(); });

            do
            {
                try
                {
                    var scheduledWork = await taskParameter.IntoAsync(this);

                    // ImageUrl changed while this attempt was running, so the scheduled work is
                    // dropped instead of drawing a stale image.
                    if (tcs.Task.IsCanceled)
                    {
                        scheduledWork.Cancel();
                        return;
                    }

                    // SuccessHandler has resolved the source, so no retry is needed.
                    if (tcs.Task.Status == System.Threading.Tasks.TaskStatus.RanToCompletion)
                        return;
                }
                catch (Exception exc)
                {
                    MiviNor.CommonMobile.Logger.Log.Error("MvxImageViewEx: Exception popped through! {0}", exc);
                }
                finally
                {
                    retryCount--;
                }
            } while (retryCount >= 0);

            // Reached only when every attempt failed without success or cancellation.
            tcs.TrySetResult(false);
        }

        /// <summary>
        /// Only logs: _tcs stays open so the retry loop makes its next attempt.
        /// </summary>
        private void ErrorHandler(Exception exception)
        {
            MiviNor.CommonMobile.Logger.Log.Debug("ImageViewEx: loading {0} failed: {1}", _imageUrl, exception.Message);
        }

        private void SuccessHandler()
        {
            _tcs.TrySetResult(true);
        }

        /// <summary>
        /// Clears the URL so that a later assignment of the previous URL loads again.
        /// </summary>
        public override void SetImageResource(int resId)
        {
            _imageUrl = null;
            base.SetImageResource(resId);
        }

        public string DefaultImagePath { get; set; }

        public string ErrorImagePath { get; set; }

        public float ScaleMultiplier { get; set; } = 1.0f;

        public ImageViewEx(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            if (attrs != null)
            {
                // Only index 0 of the styleable array is read, and it is taken as
                // ForceDesktopDensity; Recycle then returns the TypedArray.
                var androidAttributes =
                    context.ObtainStyledAttributes(attrs, Resource.Styleable.MvxImageViewEx);

                ForceDesktopDensity = androidAttributes.GetBoolean(0, false);
                androidAttributes.Recycle();
            }
        }

        public ImageViewEx(Context context)
            : base(context)
        {
        }

        protected ImageViewEx(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public bool ForceDesktopDensity { get; set; }

        private bool _adjustViewBounds;

        public override void SetAdjustViewBounds(bool adjustViewBounds)
        {
            base.SetAdjustViewBounds(adjustViewBounds);
            _adjustViewBounds = adjustViewBounds;
        }

        // It is necessary to tell Android via SetTargetDensity what
        // density we want to display the image with. If you wait for the
        // OS to determine the density via screen density, it will choose
        // one that is more appropriate for your device than you require.
        public override void SetImageDrawable(Drawable drawable)
        {
            _imageUrl = null;
            // The target density is changed only for bitmaps, and only when ForceDesktopDensity is
            // on or ScaleMultiplier differs from 1 by more than 0.001.
            if (drawable is BitmapDrawable && (ForceDesktopDensity ||
                Math.Abs(ScaleMultiplier - 1.0f) > 0.001))
            {
                var b = (BitmapDrawable)drawable;
                var density = Context.Resources.DisplayMetrics.Density;
                if (ForceDesktopDensity)
                {
                    // Squares the density: at density 2 with ScaleMultiplier 1 the target becomes
                    // 160 × 4 = 640 dpi, so the bitmap is drawn smaller.
                    density *= density;
                }

                // Without forcing, density 2 and ScaleMultiplier 1.5 give 160 × 2 × 1.5 = 480.
                var density2 = (int)(160 * density * ScaleMultiplier);
                b.SetTargetDensity(density2);
            }

            base.SetImageDrawable(drawable);
            if (drawable == null || LayoutParameters == null)
            {
                IsImageDownscaled = false;
                return;
            }

            // Uses the real size once the view is laid out; before that, only positive layout
            // sizes count, because MatchParent and WrapContent are negative.
            if (Width != 0 && Height != 0)
                IsImageDownscaled = drawable.IntrinsicHeight > Height ||
                                    drawable.IntrinsicWidth > Width;
            else
                IsImageDownscaled =
                    (LayoutParameters.Height > 0 && drawable.IntrinsicHeight > LayoutParameters.Height) ||
                    (LayoutParameters.Width > 0 && drawable.IntrinsicWidth > LayoutParameters.Width);
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
            var width = 0;
            var height = 0;
            if (Drawable == null)
            {
                width = MeasuredWidth;
                height = MeasuredHeight;
                // With no drawable, a dimension is kept only when the parent fixes it exactly;
                // otherwise the view collapses to 0.
                if (MeasureSpec.GetMode(widthMeasureSpec) != MeasureSpecMode.Exactly)
                    width = 0;
                if (MeasureSpec.GetMode(heightMeasureSpec) != MeasureSpecMode.Exactly)
                    height = 0;

                SetMeasuredDimension(width, height);
            }
            else
            {
                // check bounds against width and height set by layout
                width = LayoutParameters.Width > 0
                    ? Math.Min(MeasuredWidth, LayoutParameters.Width)
                    : MeasuredWidth;
                height = LayoutParameters.Height > 0
                    ? Math.Min(MeasuredHeight, LayoutParameters.Height)
                    : MeasuredHeight;
                
                // Stretches are scaled by the larger ratio. For a 400×200 bitmap in a 200×200
                // view, scaleX = 2 and scaleY = 1, so the height becomes 100.
                if (_adjustViewBounds && Drawable is BitmapDrawable)
                {
                    var bitmapDrawable = Drawable as BitmapDrawable;
                    // A layout size greater than WrapContent means MatchParent or an explicit
                    // size; a ratio of 1 leaves that axis to the other.
                    var scaleX = LayoutParameters.Width > ViewGroup.LayoutParams.WrapContent ? (float)bitmapDrawable.Bitmap.Width / width : 1;
                    var scaleY = LayoutParameters.Height > ViewGroup.LayoutParams.WrapContent ? (float)bitmapDrawable.Bitmap.Height / height : 1;
                    if (scaleX > scaleY)
                    {
                        height = (int)(bitmapDrawable.Bitmap.Height / scaleX);
                    }
                    else
                    {
                        width = (int)(bitmapDrawable.Bitmap.Width / scaleY);
                    }
                }

                SetMeasuredDimension(width, height);
            }
        }

        protected override void OnDetachedFromWindow()
        {
            // Clears the URL so that reattaching and binding the same URL again triggers a fresh
            // load.
            _imageUrl = null;
            base.OnDetachedFromWindow();
        }

        private bool _isImageDownscaled;
        public bool IsImageDownscaled
        {
            get =>
                _isImageDownscaled;
            private set
            {
                // PropertyChanged is raised only on a real change.
                if (value == _isImageDownscaled) return;
                _isImageDownscaled = value;
                OnPropertyChanged(nameof(IsImageDownscaled));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
