/*
 * Logs each measure and layout pass of a LinearLayout. It writes the arguments before calling the
 * base implementation and an end marker after it, so child passes appear between the two lines.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using static MiviNor.CommonMobile.Logger;

namespace MiviNor.UI.Droid.Infrastructure
{
    internal class LoggingLinearLayout : LinearLayout
    {
        protected LoggingLinearLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public LoggingLinearLayout(Context context) : base(context)
        {
        }

        public LoggingLinearLayout(Context context, Android.Util.IAttributeSet attrs) : base(context, attrs)
        {
        }

        public LoggingLinearLayout(Context context, Android.Util.IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            // The four edges are relative to the parent, and changed is true when the size or
            // position differs from the previous pass.
            Log.Debug("LoggingLinearLayout OnLayout {0} {1} {2} {3} {4}", changed, l, t, r, b);
            base.OnLayout(changed, l, t, r, b);
            Log.Debug("LoggingLinearLayout OnLayout end");
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            Log.Debug("LoggingLinearLayout OnMeasure W {0} H {1}", SpecToStr(widthMeasureSpec), SpecToStr(heightMeasureSpec));
            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
            Log.Debug("LoggingLinearLayout OnMeasure end");
        }

        /// <summary>
        /// Unspecified mode gets no prefix, so only the size is shown. For example, an exact 300
        /// spec becomes "exactly 300". The invariant culture keeps the digits free of locale
        /// formatting.
        /// </summary>
        private string SpecToStr(int measureSpec)
        {
            var mode = MeasureSpec.GetMode(measureSpec);

            return (mode == MeasureSpecMode.AtMost ? "at most " : mode == MeasureSpecMode.Exactly ? "exactly " : "")
                + MeasureSpec.GetSize(measureSpec).ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
