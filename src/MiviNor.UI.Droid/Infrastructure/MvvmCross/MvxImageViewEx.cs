/*
 * An ImageView that loads its picture from a string through FFImageLoading, either a compiled
 * resource written as "res:name" or a URL shown with loading and error placeholders. Assigning
 * ImageUrl cancels the previous load's completion source and starts a retry loop, which stops when
 * the success callback or a newer assignment settles that source. SetImageDrawable applies an
 * optional density scale and recomputes the bindable IsImageDownscaled. _imageUrl is cleared
 * whenever the image is set another way or the view detaches, so assigning the same string again
 * reloads it.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

using Android.Content;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views;
using Android.Widget;

using FFImageLoading;
using FFImageLoading.Views;
using FFImageLoading.Work;

using static MiviNor.CommonMobile.Logger;
using MiviNor.UI.Droid;

namespace MiviNor.UI.Droid.Infrastructure.MvvmCross
{
    public partial class MvxImageViewEx : ImageViewAsync, INotifyPropertyChanged
    {
        /// <summary>
        /// It is hooked up only if set before ImageUrl is assigned, and it is cleared after its
        /// first call.
        /// </summary>
        public Action<MvxImageViewEx> OnComplete { get; set; }

        /// <summary>
        /// Completion of the newest load: true on success, false when attempts run out, and
        /// canceled when a newer ImageUrl replaces it.
        /// </summary>
        TaskCompletionSource<bool> _tcs;

        public string ImageUrl
        {
            get => _imageUrl;
            set
            {
                if (_imageUrl == value)
                    return;

                // The cancellation makes the running loop abandon its load once its current await
                // returns.
                if (_tcs?.Task.IsCompleted == false)
                    _tcs.TrySetCanceled();

                _imageUrl = value;

                if (value == null)
                {
                    SetImageDrawable(null);
                    return;
                }

                TaskParameter param;
                // For example, "res:logo" loads the compiled resource "logo". Placeholders have
                // the prefix stripped the same way, and a missing placeholder becomes an empty
                // name.
                if (_imageUrl.StartsWith("res:"))
                {
                    var resi = _imageUrl.Replace("res:", "");
                    param = ImageService.Instance.LoadCompiledResource(resi);
                }
                else
                {
                    param = ImageService.Instance.LoadUrl(_imageUrl)
                        .LoadingPlaceholder(DefaultImagePath?.Replace("res:","") ?? "", ImageSource.CompiledResource)
                        .ErrorPlaceholder(ErrorImagePath?.Replace("res:","") ?? "", ImageSource.CompiledResource);
                }
                
                if (OnComplete != null)
                    param.Finish((x) => { OnComplete?.Invoke(this); OnComplete = null; });

                // SetImageDrawable clears _imageUrl, so the value is stored again afterwards;
                // otherwise the equality check above would not see it.
                SetImageDrawable(null);
                _imageUrl = value;
                RetryAndHandleExceptions(param);

            }
        }

        /// <summary>
        /// retryCount counts extra attempts: the default 0 gives one attempt, because the finally
        /// block turns it into -1 and ends the loop, while 2 gives up to three. Each call owns a
        /// new source, so cancellation reaches only its own loop.
        /// </summary>
        private async void RetryAndHandleExceptions(TaskParameter taskParameter, int retryCount = 0)
        {
            var tcs = new TaskCompletionSource<bool>();
            _tcs = tcs;

            taskParameter.Error(ErrorHandler);

            taskParameter.Success(() => tcs.TrySetResult(true));

            do
            {
                try
                {
                    var task = await taskParameter.IntoAsync(this);


                    // Cancellation means ImageUrl changed during this attempt, so the work is
                    // stopped instead of retried.
                    if (tcs.Task.IsCanceled)
                    {
                        task.Cancel();
                        break;
                    }

                    if (tcs.Task.Status == TaskStatus.RanToCompletion)
                        break;
                }
                catch (Exception ex)
                {
                    MiviNor.CommonMobile.Logger.Log.Error("MvxImageViewEx: Exception popped through! {0}", ex);
                }
                finally
                {
                    retryCount--;
                }
            } while (retryCount >= 0);

            // Does nothing if the source already succeeded or was canceled.
            tcs.TrySetResult(false);
        }

        /// <summary>
        /// Only logs: _tcs stays open so the retry loop makes its next attempt.
        /// </summary>
        private void ErrorHandler(Exception exception)
        {
            MiviNor.CommonMobile.Logger.Log.Debug("MvxImageViewEx: loading {0} failed: {1}", _imageUrl, exception.Message);
        }

        void SuccessHandler()
        {
            _tcs.TrySetResult(true);
        }

        /// <summary>
        /// A later assignment of the same URL then loads instead of hitting ImageUrl's early
        /// return.
        /// </summary>
        public override void SetImageResource(int resId)
        {
            _imageUrl = null;
            base.SetImageResource(resId);
        }

        public string DefaultImagePath { get; set; }
        public string ErrorImagePath { get; set; }

        public float ScaleMultiplier { get; set; } = 1;

        public MvxImageViewEx(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            if (attrs != null)
            {
                // Index 0 of the styleable becomes ForceDesktopDensity, and Recycle releases the
                // typed array.
                var array = context.ObtainStyledAttributes(attrs, Resource.Styleable.MvxImageViewEx);

                ForceDesktopDensity = array.GetBoolean(0, false);

                array.Recycle();
            }
        }

        public MvxImageViewEx(Context context) : base(context)
        {
        }

        protected MvxImageViewEx(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public bool ForceDesktopDensity { get; set; }

        public override void SetImageDrawable(Drawable drawable)
        {
            _imageUrl = null;

            var drawable2 = drawable as BitmapDrawable;

            // Only bitmaps are rescaled, to 160 times the display density times ScaleMultiplier,
            // with the density squared under ForceDesktopDensity. For example, density 2 with
            // multiplier 1 and the flag set gives 640 dpi, and a higher target density draws the
            // bitmap smaller.
            if (ForceDesktopDensity || Math.Abs(ScaleMultiplier - 1) > 0.001)
            {
                if (drawable2 != null)
                {
                    var density = Context.Resources.DisplayMetrics.Density;

                    if (ForceDesktopDensity)
                        density *= density;

                    var densityDpi = (int)(160 * density * ScaleMultiplier);
                    drawable2.SetTargetDensity(densityDpi);
                }
            }


            base.SetImageDrawable(drawable);


            // Once the view has a size, that size is compared. Before that, only positive layout
            // sizes count, because match_parent and wrap_content are negative; an intrinsic height
            // of 300 against a layout height of 200 gives true.
            if (drawable == null || LayoutParameters == null)
            {
                IsImageDownscaled = false;
                return;
            }
            else if (Width != 0 && Height != 0)
            {
                IsImageDownscaled = drawable.IntrinsicHeight > Height || drawable.IntrinsicWidth > Width;
            }
            else
            {
                IsImageDownscaled = (LayoutParameters.Height > 0 && drawable.IntrinsicHeight > LayoutParameters.Height) ||
                                    (LayoutParameters.Width > 0 && drawable.IntrinsicWidth > LayoutParameters.Width);
            }
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
            //no image is given. use height and width specified/measured
            if (Drawable == null)
            {
                var width = MeasuredWidth;
                var height = MeasuredHeight;

                if (MeasureSpec.GetMode(widthMeasureSpec) != MeasureSpecMode.Exactly)
                    width = 0;

                if (MeasureSpec.GetMode(heightMeasureSpec) != MeasureSpecMode.Exactly)
                    height = 0;

                SetMeasuredDimension(width, height);
            }
        }

        protected override void OnDetachedFromWindow()
        {
            // A view that is reattached and rebound to the same URL then loads it again.
            _imageUrl = null;
            base.OnDetachedFromWindow();
        }

        private bool _isImageDownscaled;

        public bool IsImageDownscaled
        {
            get => _isImageDownscaled;
            private set
            {
                if (value == _isImageDownscaled)
                    return;

                _isImageDownscaled = value;
                OnPropertyChanged();
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        private string _imageUrl;

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private void ok(IScheduledWork x)
        {
            OnComplete?.Invoke(this);
            OnComplete = null;
        }
    }
}
