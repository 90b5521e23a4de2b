/*
 * Lays its children out side by side and draws connector lines above them. Each child gets a
 * vertical line from near the top edge down to its top centre, and rows of two or more children
 * also get one horizontal bar joining those lines at that height. BuildPaths puts all of these
 * segments into a single path that it adds to the inherited Paths collection.
 */
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using MiviNor.UI.Droid.Infrastructure;
using Math = System.Math;

namespace MiviNor.UI.Droid.FinalScreens.TreeView
{
    public class HierarchicalRowLayout : ArrowDrawingLayout
    {
        /// <summary>
        /// Y coordinate, 1dp, of the horizontal bar and of the start of every vertical line.
        /// </summary>
        private int _topOffset;
        /// <summary>
        /// Minimum length, 130dp, of the bar on each side of the row's horizontal centre.
        /// </summary>
        private int _minOffset;

        public HierarchicalRowLayout(System.IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public HierarchicalRowLayout(Context context) : base(context)
        {
            Ctor();
        }

        public HierarchicalRowLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Ctor();
        }

        public HierarchicalRowLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            Ctor();
        }

        public HierarchicalRowLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            Ctor();
        }

        private void Ctor()
        {
            Orientation = Orientation.Horizontal;
            _topOffset = ViewHelper.DpToPx(1);
            _minOffset = ViewHelper.DpToPx(130);
        }

        protected override void BuildPaths()
        {
            if (ChildCount > 0)
            {
                var path = new Path();
                for (var i = 0; i < ChildCount; i++)
                {
                    var child = GetChildAt(i);
                    var topCenter = TopCenter(child, 0);
                    path.MoveTo(topCenter.X, _topOffset);
                    path.LineTo(topCenter.X, topCenter.Y);
                }

                if (ChildCount > 1)
                {
                    var child1 = GetChildAt(0);
                    // The bar runs from the first child's centre to the last child's centre but
                    // reaches at least _minOffset on each side of the middle: with Width 1000 and
                    // _minOffset 260px it covers at least 240 to 760.
                    path.MoveTo(Math.Min(child1.Left + child1.Width / 2, Width / 2 - _minOffset), _topOffset);
                    var child2 = GetChildAt(ChildCount - 1);
                    path.LineTo(Math.Max(child2.Left + child2.Width / 2, Width / 2 + _minOffset), _topOffset);
                }

                Paths.Add(path);
            }
        }
    }
}
