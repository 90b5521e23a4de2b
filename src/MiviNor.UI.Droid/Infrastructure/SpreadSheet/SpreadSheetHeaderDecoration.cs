/*
 * Draws a 1 dp vertical divider at the right edge of each visible spreadsheet header cell, on top
 * of the cells after they are drawn. The colour is read once from the theme in the constructor and
 * falls back to transparent.
 */
using System.Drawing;
using Android.Graphics;
using Android.Support.V7.Widget;
using Color = Android.Graphics.Color;

namespace MiviNor.UI.Droid.Infrastructure.SpreadSheet
{
    internal class SpreadSheetHeaderDecoration : RecyclerView.ItemDecoration
    {
        private readonly Paint _linePaint;

        public SpreadSheetHeaderDecoration(Android.Content.Context ctx)
        {

            Android.Content.Res.TypedArray styledAttributes = ctx.Theme.ObtainStyledAttributes(new[] { Resource.Attribute.spreadsheetHeaderLineColor });
            _linePaint = new Paint()
            {
                Color = styledAttributes.GetColor(0, (int)Color.Transparent),
                StrokeWidth = Infrastructure.ViewHelper.DpToPx(1f),
            };
            // The TypedArray is recycled only after the colour has been read, because it must not
            // be used once recycled.
            styledAttributes.Recycle();
        }

        public override void OnDrawOver(Canvas cValue, RecyclerView parent, RecyclerView.State state)
        {
            base.OnDrawOver(cValue, parent, state);
            for (int childIndex = 0; childIndex < parent.ChildCount; childIndex++)
            {
                var child = parent.GetChildAt(childIndex);
                // Only cells whose right edge is on screen get a divider, so no line is drawn past
                // the view's width.
                if (child.Right <= parent.Width)
                {
                    // The line spans the child's full height at its right edge.
                    cValue.DrawLine(child.Right, child.Top, child.Right, child.Bottom, _linePaint);
                }
            }
        }
    }
}
