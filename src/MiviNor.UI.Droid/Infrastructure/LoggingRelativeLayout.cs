/*
 * A RelativeLayout that behaves exactly like its base but writes a debug log line around measure
 * and layout passes and on each invalidate or layout request. Measure and layout log both on entry
 * and on exit, so any logging from children processed inside the base call appears nested between
 * the two lines. The measure specs are decoded into readable text first.
 */
using System;
using System.Globalization;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Logger = MiviNor.CommonMobile.Logger;

namespace MiviNor.UI.Droid.Infrastructure
{
    /// <summary>
    /// The Java name registered here is the name layout XML uses to inflate this view.
    /// </summary>
    [Register("mivinor.ui.droid.infrastructure.LoggingRelativeLayout")]
    class LoggingRelativeLayout : RelativeLayout
    {
        /// <summary>
        /// Used by the Xamarin runtime when it wraps an existing Java instance, so it must stay.
        /// </summary>
        protected LoggingRelativeLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public LoggingRelativeLayout(Context context) : base(context) { }

        public LoggingRelativeLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public LoggingRelativeLayout(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            Logger.Log.Debug("LoggingRelativeLayout OnLayout {0} {1} {2} {3} {4}", changed, l, t, r, b);
            base.OnLayout(changed, l, t, r, b);
            Logger.Log.Debug("LoggingRelativeLayout OnLayout end");
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            Logger.Log.Debug("LoggingRelativeLayout OnMeasure W {0} H {1}", SpecToStr(widthMeasureSpec), SpecToStr(heightMeasureSpec));
            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
            Logger.Log.Debug("LoggingRelativeLayout OnMeasure end");
        }

        public override void Invalidate()
        {
            Logger.Log.Debug("LoggingRelativeLayout Invalidate");
            base.Invalidate();
        }

        public override void Invalidate(int l, int t, int r, int b)
        {
            Logger.Log.Debug("LoggingRelativeLayout Invalidate ltrb");
            base.Invalidate(l, t, r, b);
        }

        public override void Invalidate(Rect dirty)
        {
            Logger.Log.Debug("LoggingRelativeLayout Invalidate rect");
            base.Invalidate(dirty);
        }

        public override void RequestLayout()
        {
            Logger.Log.Debug("LoggingRelativeLayout RequestLayout");
            base.RequestLayout();
        }

        /// <summary>
        /// Turns a packed measure spec into text, for example mode AtMost with size 300 gives "at
        /// most 300". Unspecified mode gets no prefix, so only the size is shown. The invariant
        /// culture keeps the digits unlocalized.
        /// </summary>
        private string SpecToStr(int measureSpec)
        {
            MeasureSpecMode mode = View.MeasureSpec.GetMode(measureSpec);
            return (mode == MeasureSpecMode.AtMost ? "at most "
                : mode == MeasureSpecMode.Exactly ? "exactly " : "")
                + View.MeasureSpec.GetSize(measureSpec).ToString(CultureInfo.InvariantCulture);
        }
    }
}
