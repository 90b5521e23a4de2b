/*
 * Paints each visible row's background under the RecyclerView's items. The drawable is chosen from
 * the row's parity, then overridden by its state flags from `DataSource`, and the row rectangles
 * come from `PositionSource`. A long-pressed row uses a transition drawable that is started once
 * when a long press first appears. While drawing backgrounds, `OnDraw` also records where a
 * drop-indicator line belongs, based on the target row set by `SetDropTarget`. `OnDrawOver` then
 * draws that line above the items, in green if the drop is allowed or red if not. The line
 * rectangle is shared state between the two passes, so `OnDraw` must run first in each frame.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Support.V7.Widget;
using MiviNor.AndroidViews;
using MiviNor.CommonMobile.Helpers;
using static MiviNor.CommonMobile.Logger;
using Color = Android.Graphics.Color;
using Rectangle = System.Drawing.Rectangle;

namespace MiviNor.UI.Droid.Infrastructure.SpreadSheet
{
    public class SpreadSheetItemDecoration : AnimatedItemDecoration
    {
        /// <summary>
        /// The flags combine. `OnDraw` gives them the priority Dragged, LongPressed, Pressed, then
        /// Selected.
        /// </summary>
        [Flags]

        public enum RowStates
        {
            None = 0,
            Selected = 1,
            Pressed = 2,
            LongPressed = 4,

            Dragged = 8
        }

        public interface IRowDecorationSource
        {
            RowStates GetRowStates(int row);
        }

        public interface IRowPositionSource
        {
            IEnumerable<int[]> GetRowVisibleRects();
        }

        private static string LogTag = "SpreadSheetItemDecoration";

        private Drawable _odd;
        private Drawable _even;

        public IRowDecorationSource DataSource { get; set; }

        public SpreadSheetLayoutManager PositionSource { get; set; }

        private Paint _red;
        private Paint _green;

        private Paint _rowLinePaint;

        /// <summary>
        /// The row before which the drop line appears, or -1 when no drop target is set.
        /// </summary>
        private int _dropBeforeRow = -1;

        /// <summary>
        /// One dp in pixels. Row backgrounds stop this far above each row's bottom edge.
        /// </summary>
        private int _rowLineThickness;
        private int _dropLeftOffest;
        private Rectangle _lineRect;
        private Paint _linePaint;
        /// <summary>
        /// Records whether the previous frame drew a long-pressed row, so the transition starts
        /// once per press rather than every frame.
        /// </summary>
        private bool _hadTransition;

        internal SpreadSheetItemDecoration(Context ctx)
        {
            _red = new Paint()
            {
                Color = new Color(255, 0, 0),
                StrokeWidth = ViewHelper.DpToPx(4f)
            };
            _green = new Paint()
            {
                Color = new Color(0, 255, 0),
                StrokeWidth = ViewHelper.DpToPx(4f)
            };

            // The theme's row line color falls back to transparent when the attribute is unset.
            // The styled attributes are recycled once read.
            var sharedAttrs = ctx.Theme.ObtainStyledAttributes(new int[] { Resource.Attribute.spreadsheetRowLineColor });
            _rowLineThickness = ViewHelper.DpToPx(1f);
            _rowLinePaint = new Paint
            {
                Color = sharedAttrs.GetColor(0, (int)Color.Transparent),
                StrokeWidth = _rowLineThickness
            };
            sharedAttrs.Recycle();
        }

        public bool HasVariableOffsets { get; set; }

        protected override void SetCallback(Drawable.ICallback callback)
        {
            try
            {
                // If the long-press drawable has already been disposed, the exception is ignored
                // instead of failing.
                LongPress.SetCallback(callback);
            }
            catch (ObjectDisposedException)
            {
            }
        }

        protected override bool VerifyDrawable(Drawable who)
        {
            // `LongPress` is the only drawable accepted here, since it is the one that animates
            // and asks for redraws.
            return who == LongPress;
        }

        public void SetRowBackgroundDrawables(Drawable odd, Drawable even)
        {
            _odd = odd;
            _even = even;
        }
        public Drawable Selected { get; set; }

        public TransitionDrawable LongPress { get; set; }

        public Drawable Pressed { get; set; }

        public Drawable Lifted
        {
            get; set;
        }

        public override void OnDraw(Canvas c, RecyclerView parent, RecyclerView.State state)
        {
            bool hasActiveTransition = false;
            // The line is cleared every frame, so a stale drop line is not redrawn. A width of 0
            // makes `OnDrawOver` skip the line.
            _lineRect.X = _lineRect.Y = _lineRect.Width = _lineRect.Height = 0;
            try
            {
                var rows = PositionSource.RowVisibleRects;
                for (var i = 0; i < rows.Size(); i++)
                {
                    // The collection is keyed by row index, with each row's `Rect` as the value.
                    var rowIndex = rows.KeyAt(i);
                    var rect = (Rect)rows.ValueAt(i);
                    // Parity: row 0, 2 and so on take `_odd`, and row 1, 3 and so on take `_even`,
                    // unless a state flag overrides the choice.
                    var backgroundDrawable = rowIndex % 2 == 0 ? _odd : _even;
                    var states = DataSource.GetRowStates(rowIndex);
                    if ((states & RowStates.Dragged) != 0)
                    {
                        backgroundDrawable = Lifted;
                    }
                    else if ((states & RowStates.LongPressed) != 0)
                    {
                        backgroundDrawable = LongPress;
                    }
                    else if ((states & RowStates.Pressed) != 0)
                    {
                        backgroundDrawable = Pressed;
                    }
                    else if ((states & RowStates.Selected) != 0)
                    {
                        backgroundDrawable = Selected;
                    }

                    backgroundDrawable.SetBounds(rect.Left, rect.Top, rect.Right, rect.Bottom - _rowLineThickness);

                    if (backgroundDrawable == LongPress)
                    {
                        // The transition starts only if no long-pressed row was drawn last frame
                        // or earlier in this one. It runs over the system long-press timeout.
                        if (!_hadTransition && !hasActiveTransition)
                        {
                            LongPress.StartTransition(Android.Views.ViewConfiguration.LongPressTimeout);
                        }
                        hasActiveTransition = true;
                    }

                    backgroundDrawable.Draw(c);
                    // A drop before row 0 puts the line on row 0's top edge. Otherwise a drop
                    // before row n+1 puts it on row n's bottom edge: for example, `_dropBeforeRow`
                    // 3 places it under row 2.
                    if (rowIndex == 0 && _dropBeforeRow == 0)
                    {
                        _lineRect.X = rect.Left + _dropLeftOffest;
                        _lineRect.Width = rect.Right - _lineRect.X;
                        _lineRect.Y = rect.Top;
                    }
                    else if (_dropBeforeRow == rowIndex + 1)
                    {
                        _lineRect.X = rect.Left + _dropLeftOffest;
                        _lineRect.Width = rect.Right - _lineRect.X;
                        _lineRect.Y = rect.Bottom;
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure, such as an unset source or drawable, is logged and the remaining
                // rows are skipped for this frame.
                Log.Debug("ItemDecoration.OnDraw: {0}", e.Message);
            }

            // This is updated even after a failure, so a transition already running is not
            // restarted next frame.
            _hadTransition = hasActiveTransition;
        }

        public override void OnDrawOver(Canvas c, RecyclerView parent, RecyclerView.State state)
        {
            // The line is drawn only when a target is set and `OnDraw` found the matching row on
            // screen.
            if (_linePaint != null && _lineRect.Width > 0)
            {
                c.DrawLine(_lineRect.X, _lineRect.Y, _lineRect.Right, _lineRect.Y, _linePaint);
            }

            base.OnDrawOver(c, parent, state);
        }

        public void SetDropTarget(int beforeRowIndex, int leftOffset, bool allowed)
        {
            _dropBeforeRow = beforeRowIndex;
            _dropLeftOffest = leftOffset;
            // A negative index clears the target. Otherwise the paint is green when the drop is
            // allowed and red when it is not.
            _linePaint = beforeRowIndex < 0 ? null : allowed ? _green : _red;
        }
    }
}
