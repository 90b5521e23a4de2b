/*
 * Splits a slider's value changes into light and full recalculation signals by tracking, in one
 * flag, whether the thumb is being dragged. The drag overrides set and clear the flag, and the
 * value-change override reads it to choose which events to raise. The last value change of a drag
 * arrives while the flag is still set, so the full pair comes from drag completion.
 */
using System.Windows;
using System.Windows.Controls.Primitives;

namespace MiviNor.WPFControls
{
    /// <summary>
    /// Slider of one feeds-and-speeds value. While the user drags it, each change raises
    /// RecalculatePartialFeedsSpeeds; a change made at once (click, key) or the end of a drag raises
    /// RecalculateFullFeedsSpeeds and then RecalculateRefreshFeedsSpeeds. All three bubble to the view.
    /// </summary>
    public class FeedsSpeedsSlider : System.Windows.Controls.Slider
    {
        /// <summary>
        /// These bubble from the slider to its ancestors, and handlers attach with AddHandler; the
        /// arguments carry only the source slider.
        /// </summary>
        public static readonly RoutedEvent RecalculatePartialFeedsSpeedsEvent = EventManager.RegisterRoutedEvent(
            "RecalculatePartialFeedsSpeeds", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(FeedsSpeedsSlider));

        public static readonly RoutedEvent RecalculateFullFeedsSpeedsEvent = EventManager.RegisterRoutedEvent(
            "RecalculateFullFeedsSpeeds", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(FeedsSpeedsSlider));

        public static readonly RoutedEvent RecalculateRefreshFeedsSpeedsEvent = EventManager.RegisterRoutedEvent(
            "RecalculateRefreshFeedsSpeeds", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(FeedsSpeedsSlider));

        /// <summary>
        /// Stays false for track clicks, keys, and Value set by code or binding, so all of those
        /// take the full path.
        /// </summary>
        private bool _isDragging;

        protected override void OnThumbDragStarted(DragStartedEventArgs e)
        {
            base.OnThumbDragStarted(e);
            _isDragging = true;
        }

        protected override void OnThumbDragCompleted(DragCompletedEventArgs e)
        {
            base.OnThumbDragCompleted(e);
            // Cleared before raising, so a handler that sets Value goes through the full path.
            _isDragging = false;
            // Raised even when a drag ends on its starting value.
            RaiseFull();
        }

        protected override void OnValueChanged(double oldValue, double newValue)
        {
            base.OnValueChanged(oldValue, newValue);
            // Example: dragging from 10 to 12 raises Partial twice, then Full and Refresh on
            // release.
            if (_isDragging)
            {
                RaiseEvent(new RoutedEventArgs(RecalculatePartialFeedsSpeedsEvent, this));
            }
            else
            {
                RaiseFull();
            }
        }

        private void RaiseFull()
        {
            RaiseEvent(new RoutedEventArgs(RecalculateFullFeedsSpeedsEvent, this));
            // A new arguments object is created, so Refresh is still raised when a Full handler
            // has marked its own event handled.
            RaiseEvent(new RoutedEventArgs(RecalculateRefreshFeedsSpeedsEvent, this));
        }
    }
}
