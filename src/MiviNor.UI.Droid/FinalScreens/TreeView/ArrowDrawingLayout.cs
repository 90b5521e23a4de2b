/*
 * A LinearLayout base class that draws arrow paths over the area of its child views. Subclasses
 * fill Paths in BuildPaths, using the TopCenter and BottomCenter helpers to read child positions.
 * The list is cleared and rebuilt after a size change or a changed layout pass, and OnDraw strokes
 * every path with one shared paint. Only the constructors that take a Context run Ctor. The
 * JNI-handle constructor leaves Paths null, so in that case rebuilding and drawing do nothing.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;
using MiviNor.UI.Droid.Infrastructure;
using Color = Android.Graphics.Color;
using Path = Android.Graphics.Path;

namespace MiviNor.UI.Droid.FinalScreens.TreeView
{
    public abstract class ArrowDrawingLayout : LinearLayout
    {
        private Paint _arrowPaint;

        protected List<Path> Paths { get; set; }

        protected override void OnSizeChanged(int w, int h, int oldw, int oldh)
        {
            base.OnSizeChanged(w, h, oldw, oldh);
            RebuildPaths();
        }

        /// <summary>
        /// base.OnLayout runs first because it positions the children that BuildPaths reads.
        /// Rebuilding only when the bounds changed avoids redoing the paths on every layout pass.
        /// </summary>
        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            base.OnLayout(changed, l, t, r, b);
            if (changed)
            {
                RebuildPaths();
            }
        }

        /// <summary>
        /// Clearing first lets subclasses append to an empty list. The early return covers
        /// instances whose Ctor never ran.
        /// </summary>
        private void RebuildPaths()
        {
            if (Paths == null)
                return;
            Paths.Clear();
            BuildPaths();
        }

        protected abstract void BuildPaths();

        /// <summary>
        /// Child Left and Top are relative to this layout, so the point is in this layout's canvas
        /// coordinates. Width uses integer division: Left 10, Width 101, xOffset 0 gives X = 10 +
        /// 50 = 60.
        /// </summary>
        protected PointF BottomCenter(View v, int xOffset = 0) => new PointF(v.Left + v.Width / 2 + xOffset, v.Top + v.Height);

        protected PointF TopCenter(View v, int xOffset = 0) => new PointF(v.Left + v.Width / 2 + xOffset, v.Top);

        /// <summary>
        /// Lets a caller feed a point into any two-float method, such as Path.MoveTo or
        /// Path.LineTo.
        /// </summary>
        protected void AddPoint(Action<float, float> a, PointF p) => a(p.X, p.Y);

        /// <summary>
        /// Expects the path's current point to be at the arrow's tip. From tip (x,y) it draws to
        /// (x-s/2, y-s), jumps to (x+s/2, y-s), then draws back to (x,y). The result is a V of
        /// width and height s that ends at the tip.
        /// </summary>
        protected void DrawDownwardsArrowTip(Path p, float size = 16.0f)
        {
            var intSize = ViewHelper.DpToPx(size);
            p.RLineTo(-intSize / 2, -intSize);
            p.RMoveTo(intSize, 0);
            p.RLineTo(-intSize / 2, intSize);
        }

        /// <summary>
        /// View drawing calls OnDraw before it draws the children, so the arrows are painted
        /// beneath the child views.
        /// </summary>
        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);
            if (Paths != null)
                foreach (var p in Paths)
                {
                    canvas.DrawPath(p, _arrowPaint);
                }
        }


        public ArrowDrawingLayout(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public ArrowDrawingLayout(Context context) : base(context) => Ctor();

        public ArrowDrawingLayout(Context context, IAttributeSet attrs) : base(context, attrs) => Ctor();
        public ArrowDrawingLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) => Ctor();

        public ArrowDrawingLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) => Ctor();

        private void Ctor()
        {
            _arrowPaint = new Paint(PaintFlags.AntiAlias)
            {
                Color = new Color(100, 149, 237), //Cornflower Blue
                StrokeWidth = ViewHelper.DpToPx(2)
            };
            // Stroke style draws the paths as lines instead of filled shapes.
            _arrowPaint.SetStyle(Paint.Style.Stroke);
            Paths = new List<Path>();
            // ViewGroups skip OnDraw by default; without this call no arrows appear.
            SetWillNotDraw(false);
        }
    }
}
