/*
 * Builds Android background drawables from the shared brush and color models. GetBackground turns
 * a solid color or a linear gradient into a GradientDrawable2 and can add a border sized in dp.
 * GetFrame builds a state list that shows a thin outline normally and a thick one when checked or
 * selected. ToAndroidColor converts colors for both methods.
 */
using Android.Graphics;
using Android.Views;
using Android.Graphics.Drawables;

using MiviNor.AndroidViews;
using MiviNor.CommonMobile.Models;
using Color = Android.Graphics.Color;
using LinearGradient = MiviNor.CommonMobile.Models.LinearGradient;

using System.Linq;
using System;

namespace MiviNor.UI.Droid.Infrastructure
{
    public static class DrawableHelper
    {
        public static readonly Color BottomColor = Color.White;
        public static readonly Color TopColor = Color.Argb(255, 234, 234, 234);
        public static readonly Color BorderColor = Color.Black;

        /// <summary>
        /// Eight orientations, one per 45-unit step of a gradient direction; GetBackground indexes
        /// this array with the rounded direction divided by 45.
        /// </summary>
        private static readonly GradientDrawable2.Orientation[] OrientationArray = new GradientDrawable2.Orientation[]
        {
            GradientDrawable2.Orientation.TopBottom,
            GradientDrawable2.Orientation.TlBr,
            GradientDrawable2.Orientation.LeftRight,
            GradientDrawable2.Orientation.BlTr,
            GradientDrawable2.Orientation.BottomTop,
            GradientDrawable2.Orientation.BrTl,
            GradientDrawable2.Orientation.RightLeft,
            GradientDrawable2.Orientation.TrBl
        };

        public static Drawable GetBackground(IBrush brush, MiviNor.CommonMobile.Models.Color borderColor, float thickness = 1f)
        {
            // A null brush becomes a transparent solid fill, so the result can still carry a
            // border.
            if (brush == null)
            {
                brush = new SolidColor(MiviNor.CommonMobile.Models.Color.Transparent);
            }

            GradientDrawable2 backgroundGradient;

            if (brush is SolidColor)
            {
                SolidColor solidColor = (SolidColor)brush;

                backgroundGradient = new GradientDrawable2();
                backgroundGradient.SetColor((int)(solidColor.Color.ToAndroidColor()));
            }
            else if (brush is LinearGradient)
            {
                LinearGradient linearGradient = (LinearGradient)brush;
                // Adding 22.5 before integer division rounds to the nearest multiple of 45. For
                // example, Direction 100 gives 122 / 45 = 2, which is LeftRight. Direction 360
                // gives 382 / 45 = 8, and % 8 wraps that back to TopBottom.
                var orientationIndex = (int)(linearGradient.Direction + 22.5) / 45;
                var orientation = OrientationArray[orientationIndex % 8];

                // Stop colors and offsets are converted in their own order and passed as two
                // separate arrays.
                int[] colors = linearGradient.Stops.Select(x => (int)x.ToAndroidColor()).ToArray();
                float[] offsets = linearGradient.Offsets.Select(d => (float)d).ToArray();

                backgroundGradient = new GradientDrawable2(orientation, colors, offsets);
            }
            else
            {
                throw new NotImplementedException("Unknown IBrush implementation!");
            }

            // A border color with zero alpha adds no stroke. Thickness is in dp and is converted
            // to pixels here.
            if (borderColor.Alpha != 0)
            {
                backgroundGradient.SetStroke(ViewHelper.DpToPx(thickness), (int)borderColor.ToAndroidColor());
            }

            return backgroundGradient;
        }

        public static StateListDrawable GetFrame(Color normalColor, Color checkedColor)
        {
            var normal = new GradientDrawable();
            normal.SetStroke(1, normalColor);
            var selected = new GradientDrawable();
            // Stroke widths here are raw pixels (1 and 4), not dp as in GetBackground.
            selected.SetStroke(4, checkedColor);
            StateListDrawable res = new StateListDrawable();
            res.AddState(new int[] { Android.Resource.Attribute.StateChecked }, selected);
            res.AddState(new int[] { Android.Resource.Attribute.StateSelected }, selected);
            // A StateListDrawable uses the first entry that matches. This entry applies only when
            // the view is neither checked nor selected.
            res.AddState(new int[] { -Android.Resource.Attribute.StateChecked, -Android.Resource.Attribute.StateSelected }, normal);

            return res;
        }

        public static Color ToAndroidColor(this MiviNor.CommonMobile.Models.Color color)
        {
            return Color.Argb(color.Alpha, color.R, color.G, color.B);
        }
    }
}
