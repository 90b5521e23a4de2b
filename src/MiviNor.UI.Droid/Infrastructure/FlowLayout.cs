/*
 * A ViewGroup that places visible children left to right and wraps to a new line when the next
 * child would not fit the inner width. Each line can be aligned horizontally, and each child can
 * have its own vertical gravity within its line. OnMeasure groups children into lines and records
 * line heights in fields. OnLayout reads those fields, so it depends on the latest measure pass. A
 * child marked Trailing is kept out of the lines and pinned to the bottom-right inside the
 * padding.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.Content;
using Android.Content.Res;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace MiviNor.UI.Droid.Infrastructure
{
    [Register("mivinor.ui.droid.infrastructure.FlowLayout")]
    public class FlowLayout : ViewGroup
    {
        /// <summary>
        /// When true and the trailing view fits beside the last line, the stored height of that
        /// line grows to the trailing view's height. Its children are then placed and
        /// height-matched against that taller line.
        /// </summary>
        public bool TrailingIntoLastLine { get; set; }

        /// <summary>
        /// Chosen in OnMeasure and placed in OnLayout. It is reset on every measure pass.
        /// </summary>
        private View trailingView;

        private GravityFlags gravity = GravityFlags.Start | GravityFlags.Top;

        /// <summary>
        /// lines and lineHeights are parallel lists rebuilt by OnMeasure, one entry per line.
        /// lineMargins gets one entry per line in OnLayout.
        /// </summary>
        private readonly List<List<View>> lines = new List<List<View>>();
        private readonly List<int> lineHeights = new List<int>();
        private readonly List<int> lineMargins = new List<int>();

        public FlowLayout(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        { }

        public FlowLayout(Context context) : base(context) { }

        public FlowLayout(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            Ctor(context, attrs, 0);
        }

        public FlowLayout(Context context, IAttributeSet attrs, int defStyleAttr)
            : base(context, attrs, defStyleAttr)
        {
            Ctor(context, attrs, defStyleAttr);
        }

        public FlowLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes)
            : base(context, attrs, defStyleAttr, defStyleRes)
        {
            Ctor(context, attrs, defStyleAttr);
        }
        public FlowLayout(Context context, GravityFlags gravity) : base(context)
        {
            this.gravity = gravity;
        }
        private void Ctor(Context context, IAttributeSet attrs, int defStyleAttr)
        {
            var a = context.ObtainStyledAttributes(
                attrs, Resource.Styleable.FlowLayout,
                defStyleAttr, 0);

            try
            {
                var gravity = a.GetInt(0, -1);
                // The default -1 and the value 0 both keep the current gravity.
                if (gravity > 0)
                {
                    this.gravity = (GravityFlags)gravity;
                }
            }
            finally
            {
                a.Recycle();
            }
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            var originalWidthWithoutPadding =
                MeasureSpec.GetSize(widthMeasureSpec)
                - PaddingLeft
                - PaddingRight;

            var originalHeig =
                MeasureSpec.GetSize(heightMeasureSpec);

            var widthMode =
                MeasureSpec.GetMode(widthMeasureSpec);
            var heightMode =
                MeasureSpec.GetMode(heightMeasureSpec);

            var lineMaxWidth = 0;
            var maxHeight = PaddingTop + PaddingBottom;

            int lineWidth = 0;
            int lineHeight = 0;

            var count = ChildCount;

            trailingView = null;

            lines.Clear();
            lineHeights.Clear();

            // Children of the line being filled. The list is handed to lines when a wrap happens
            // or after the loop.
            List<View> lineViews = new List<View>();

            for (int k = 0; k < count; k++)
            {
                var child = GetChildAt(k);
                if (child.Visibility == ViewStates.Gone) continue;

                // The cast relies on children carrying FlowLayout.LayoutParams, which
                // CheckLayoutParams and the GenerateLayoutParams overrides arrange.
                FlowLayout.LayoutParams lp = (FlowLayout.LayoutParams)child.LayoutParameters;

                // By default a child may use up to the inner width and the spec height. A
                // MatchParent width becomes exactly the inner width minus the horizontal margins.
                // A fixed width or height is passed exactly. An unspecified parent height leaves
                // wrap or match heights unspecified.
                MeasureSpecMode childWidthMode = MeasureSpecMode.AtMost;
                int childWidthSize = originalWidthWithoutPadding;
                MeasureSpecMode childHeightMode = MeasureSpecMode.AtMost;
                int childHeightSize = originalHeig;

                if (lp.Width == ViewGroup.LayoutParams.MatchParent)
                {
                    childWidthMode = MeasureSpecMode.Exactly;
                    childWidthSize -= lp.LeftMargin + lp.RightMargin;

                }
                else if (lp.Width >= 0)
                {
                    childWidthMode = MeasureSpecMode.Exactly;
                    childWidthSize = lp.Width;
                }

                if (lp.Height >= 0)
                {
                    childHeightMode = MeasureSpecMode.Exactly;
                    childHeightSize = lp.Height;
                }
                else if (heightMode == MeasureSpecMode.Unspecified)
                {
                    childHeightMode = MeasureSpecMode.Unspecified;
                    childHeightSize = 0;
                }

                child.Measure(
                    MeasureSpec.MakeMeasureSpec(childWidthSize, childWidthMode),
                    MeasureSpec.MakeMeasureSpec(childHeightSize, childHeightMode));

                // Trailing children are measured but not put into a line. If several are Trailing,
                // only the last one is kept.
                if (child.LayoutParameters is FlowLayout.LayoutParams flowLayoutLayoutParams && flowLayoutLayoutParams.Trailing)
                {
                    trailingView = child;
                }
                else
                {
                    var childWidth = child.MeasuredWidth + lp.LeftMargin + lp.RightMargin;

                    // Example with an inner width of 300: the line holds 120 + 150 = 270, and a
                    // 60-wide child gives 330 > 300. The line is closed and the child starts a new
                    // one. A first child wider than 300 closes the still-empty line, so an empty
                    // line of height 0 comes first.
                    if (lineWidth + childWidth > originalWidthWithoutPadding)
                    {
                        lineMaxWidth = Math.Max(lineMaxWidth, lineWidth);

                        lines.Add(lineViews);
                        lineHeights.Add(lineHeight);

                        lineWidth = childWidth;

                        List<View> tempLineViews = new List<View>();
                        tempLineViews.Add(child);
                        lineViews = tempLineViews;



                        // The finished line's height is added before lineHeight is overwritten by
                        // the new line's first child.
                        maxHeight += lineHeight;

                        lineHeight = child.MeasuredHeight + lp.TopMargin + lp.BottomMargin;
                    }
                    else
                    {
                        lineWidth += childWidth;

                        lineHeight = Math.Max(lineHeight, child.MeasuredHeight + lp.TopMargin + lp.BottomMargin);
                        lineViews.Add(child);
                    }
                }
            }

            // The last line is always added, even when empty, so lines and lineHeights hold at
            // least one entry.
            lines.Add(lineViews);
            lineHeights.Add(lineHeight);

            lineMaxWidth = Math.Max(lineMaxWidth, lineWidth);
            maxHeight += lineHeight;

            if (trailingView != null)
            {
                FlowLayout.LayoutParams trailingViewLayoutParams = (FlowLayout.LayoutParams)trailingView.LayoutParameters;
                var trailingViewHeight = trailingView.MeasuredHeight + trailingViewLayoutParams.BottomMargin + trailingViewLayoutParams.TopMargin;

                // This happens only in case when last line has width exactly as "available width" - "width of trailing view"
                if (lineWidth + trailingView.MeasuredWidth + trailingViewLayoutParams.LeftMargin + trailingViewLayoutParams.RightMargin > originalWidthWithoutPadding)
                {
                    // The trailing view does not fit beside the last line, so its full height adds
                    // an extra row.
                    maxHeight += trailingViewHeight;
                }
                else
                {
                    // The trailing view sits beside the last line, so only the part taller than
                    // that line adds height. For example, trailing 40 beside a 30 line adds 10.
                    maxHeight += Math.Max(trailingViewHeight - lineHeight, 0);

                    if (TrailingIntoLastLine)
                    {
                        lineHeights[lineHeights.Count - 1] = Math.Max(trailingViewHeight, lineHeight);
                    }
                }

                // size right to the edge of the parent, since we want to extend Trailing as much as possible
                lineMaxWidth = originalWidthWithoutPadding;
            }

            // Padding is added back because lineMaxWidth was built from the inner width.
            lineMaxWidth += PaddingLeft + PaddingRight;

            // With an Exactly width this reports the spec size, padding included.
            SetMeasuredDimension((widthMode == MeasureSpecMode.Exactly) ? MeasureSpec.GetSize(widthMeasureSpec) : lineMaxWidth,
                                 (heightMode == MeasureSpecMode.Exactly) ? originalHeig : maxHeight);
        }

        protected override void OnLayout(Boolean changed, Int32 l, Int32 t, Int32 r, Int32 b)
        {
            // Rebuilt on every layout, one left start per line.
            lineMargins.Clear();

            // Width includes padding, so padding is subtracted below to measure the alignment
            // slack against the inner width.
            var childrenLayoutWidth = Width;

            int lineWidth = 0;
            int lineHeight = 0;

            for (int k = 0, i = lines.Count; k < i; k++)
            {
                // Line width is recomputed from the measured widths plus horizontal margins of the
                // children grouped during measure.
                lineWidth = lines[k].Sum(v => v.MeasuredWidth + ((FlowLayout.LayoutParams)(v.LayoutParameters)).LeftMargin + ((FlowLayout.LayoutParams)(v.LayoutParameters)).RightMargin);

                // The mask drops the relative-direction bit. Start therefore reads as Left and End
                // as Right, and neither is mirrored for right-to-left layouts.
                var proposedHorizontalAlignment = gravity & GravityFlags.HorizontalGravityMask;

                float horizontalAlignRate;
                switch (proposedHorizontalAlignment)
                {
                    case GravityFlags.CenterHorizontal:
                        horizontalAlignRate = .5f;
                        break;
                    case GravityFlags.Right: // wtf Android? why is this not "GravityFlags.End"
                        horizontalAlignRate = 1;
                        break;
                    default:
                        horizontalAlignRate = 0;
                        break;
                }

                lineMargins.Add((int)((childrenLayoutWidth - PaddingLeft - PaddingRight - lineWidth) * horizontalAlignRate) + PaddingLeft);
            }


            // Stays 0 because only Top is accepted for the layout as a whole.
            var verticalAlignOffset = 0;

            var proposedVerticalAlignment = gravity & GravityFlags.VerticalGravityMask;

            // Gravity Center also lands here, since its vertical bits equal CenterVertical.
            if (proposedVerticalAlignment == GravityFlags.CenterVertical ||
                proposedVerticalAlignment == GravityFlags.Bottom)
            {
                throw new Exception("FlowLayout is currently only supporting vertical gravity Top");
            }

            var max = lines.Count;

            int childTop = PaddingTop;

            for (int i = 0; i < max; i++)
            {
                lineHeight = lineHeights[i];

                var lineViews = lines[i];

                var max2 = lineViews.Count;

                var horizontalPosition = lineMargins[i];

                for (int j = 0; j < max2; j++)
                {
                    var childView = lineViews[j];
                    // Gone children were already left out during measure. This check only matters
                    // if visibility changed after that pass.
                    if (childView.Visibility == ViewStates.Gone) continue;

                    FlowLayout.LayoutParams lp = (FlowLayout.LayoutParams)childView.LayoutParameters;

                    if (lp.Height == ViewGroup.LayoutParams.MatchParent)
                    {
                        var childWidthMode = MeasureSpecMode.AtMost;
                        var childWidthSize = childrenLayoutWidth - PaddingLeft - PaddingRight;

                        if (lp.Width == ViewGroup.LayoutParams.MatchParent)
                        {
                            childWidthMode = MeasureSpecMode.Exactly;
                            childWidthSize -= lp.LeftMargin + lp.RightMargin;
                        }
                        else if (lp.Width >= 0)
                        {
                            childWidthMode = MeasureSpecMode.Exactly;
                            childWidthSize = lp.Width;
                        }

                        childView.Measure(
                            MeasureSpec.MakeMeasureSpec(childWidthSize, childWidthMode),
                            MeasureSpec.MakeMeasureSpec(lineHeight - lp.TopMargin - lp.BottomMargin, MeasureSpecMode.Exactly));
                    }

                    var childWidth = childView.MeasuredWidth;
                    var childHeight = childView.MeasuredHeight;

                    var childVerticalOffset = 0;

                    var childVerticalAlignment = lp.Gravity;
                    // A child without vertical gravity keeps offset 0, which puts it at the top of
                    // its line.
                    if (Gravity.IsVertical(childVerticalAlignment))
                    {
                        proposedVerticalAlignment = lp.Gravity & GravityFlags.VerticalGravityMask;

                        switch (proposedVerticalAlignment)
                        {
                            case GravityFlags.CenterVertical:
                            case GravityFlags.Center:
                                childVerticalOffset = (lineHeight - childHeight - lp.TopMargin - lp.BottomMargin) / 2; // weirdly enough this can be negative
                                break;
                            case GravityFlags.Bottom:
                                childVerticalOffset = (lineHeight - childHeight - lp.TopMargin - lp.BottomMargin); // weirdly enough this can be negative
                                break;
                        }
                    }

                    childView.Layout(
                        horizontalPosition + lp.LeftMargin,
                        childTop + lp.TopMargin + childVerticalOffset + verticalAlignOffset,
                        horizontalPosition + lp.LeftMargin + childWidth,
                        childTop + lp.TopMargin + childVerticalOffset + verticalAlignOffset + childHeight);

                    // The next child starts after this child's width and both horizontal margins,
                    // matching the sum used for the line width.
                    horizontalPosition += childWidth + lp.LeftMargin + lp.RightMargin;
                }

                // Lines stack by their stored heights, including any height raised by
                // TrailingIntoLastLine.
                childTop += lineHeight;
            }

            if (trailingView != null)
            {
                FlowLayout.LayoutParams trailingViewLayoutParams = (FlowLayout.LayoutParams)trailingView.LayoutParameters;
                // The trailing view is placed from the layout's own bottom-right inner corner,
                // regardless of where the lines end.
                trailingView.Layout(
                    childrenLayoutWidth - PaddingRight - trailingViewLayoutParams.RightMargin - trailingView.MeasuredWidth,
                    Height - PaddingBottom - trailingViewLayoutParams.BottomMargin - trailingView.MeasuredHeight,
                    childrenLayoutWidth - PaddingRight - trailingViewLayoutParams.RightMargin,
                    Height - PaddingBottom - trailingViewLayoutParams.BottomMargin);
            }
        }

        protected override ViewGroup.LayoutParams GenerateLayoutParams(ViewGroup.LayoutParams p)
        {
            // Width and height come from the source. Gravity is copied only from LinearLayout or
            // FrameLayout params.
            return new FlowLayout.LayoutParams(p);
        }

        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs)
        {
            return new FlowLayout.LayoutParams(this.Context, attrs);
        }

        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams()
        {
            // A child added without params gets MatchParent both ways. It takes a full-width line
            // of its own and is resized to that line's height in OnLayout.
            return new FlowLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
        }

        protected override bool CheckLayoutParams(ViewGroup.LayoutParams p)
        {
            return base.CheckLayoutParams(p) && p is FlowLayout.LayoutParams;
        }

        public class LayoutParams : MarginLayoutParams
        {
            /// <summary>
            /// -1 when read from XML without a value, and 0 when built from a width and height.
            /// </summary>
            public GravityFlags Gravity;
            public bool Trailing;

            public LayoutParams(Context c, IAttributeSet attrs)
                : base(c, attrs)
            {
                TypedArray a = c.ObtainStyledAttributes(attrs, Resource.Styleable.FlowLayout_Layout);

                try
                {
                    // Index 0 is the child's gravity and index 1 its Trailing flag in the
                    // FlowLayout_Layout styleable.
                    Gravity = (GravityFlags)a.GetInt(0, -1);
                    Trailing = a.GetBoolean(1, false);
                }
                finally
                {
                    a.Recycle();
                }
            }

            public LayoutParams(int width, int height)
                : base(width, height)
            { }

            public LayoutParams(ViewGroup.LayoutParams source)
                : base(source)
            {
                if (source is LinearLayout.LayoutParams)
                    Gravity = ((LinearLayout.LayoutParams)source).Gravity;

                if (source is FrameLayout.LayoutParams)
                    Gravity = ((FrameLayout.LayoutParams)source).Gravity;
            }
        }

    }
}
