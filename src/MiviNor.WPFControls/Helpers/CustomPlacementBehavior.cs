/*
 * Repositions context menus and popups so they line up with an edge of the element they open from.
 * Setting IsSupported true on a ContextMenu hooks Loaded and rewrites Right or Bottom placement as
 * Relative with computed offsets. On a Popup whose child is a SystemDropShadowChrome it hooks
 * Opened, then re-applies placement on each layout pass of the chrome until the popup closes,
 * aligning it to the enclosing ComboBox. On a non-primary monitor, an offset that lands at or left
 * of screen X 0 is reset to 0.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Microsoft.Windows.Themes;
using Screen = System.Windows.Forms.Screen;

namespace MiviNor.WPFControls.Helpers
{
    /// <summary>
    /// Behaviour for handling right-click Context Menu's location
    /// </summary>
    public class CustomPlacementBehavior
    {
        #region DependencyPropety

        /// <summary>
        /// Used to specify wether or not we need to apply the custom placement
        /// </summary>
        public static readonly DependencyProperty IsSupportedProperty = DependencyProperty.RegisterAttached("IsSupported", typeof(bool),
            typeof(CustomPlacementBehavior), new FrameworkPropertyMetadata(OnIsSupportedChangedCallback));

        public static bool GetIsSupported(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsSupportedProperty);
        }

        public static void SetIsSupported(DependencyObject obj, bool value)
        {
            obj.SetValue(IsSupportedProperty, value);
        }

        /// <summary>
        /// Converts the horizontal offset, truncated to an int, from control to screen coordinates
        /// and asks System.Windows.Forms.Screen which monitor holds that point; true means it is
        /// not the primary one. PointToScreen requires the control to be connected to a
        /// presentation source.
        /// </summary>
        public static bool IsSecondaryMonitor(Control control, double horizontalOffset)
        {
            Point screen = control.PointToScreen(new Point((int)horizontalOffset, 0));
            return !Screen.FromPoint(new System.Drawing.Point((int)screen.X, (int)screen.Y)).Primary;
        }

        #endregion
        #region Private access methods

        /// <summary>
        /// Callback method for dependency property
        /// </summary>
        private static void OnIsSupportedChangedCallback(DependencyObject depObject, DependencyPropertyChangedEventArgs eventArgs)
        {
            // Only a change to true attaches handlers; ContextMenu and Popup are the only types
            // handled.
            if ((bool)eventArgs.NewValue)
            {
                if (depObject is ContextMenu)
                {
                    var contextMenu = (ContextMenu)depObject;
                    // The lambda captures the menu, so placement is recomputed each time it loads,
                    // using the sizes known at that moment.
                    contextMenu.Loaded += (sender1, eventArgs1) => HandlePlacementForContextMenu(contextMenu);
                }
                else if (depObject is Popup)
                {
                    var popup = (Popup)depObject;
                    popup.Opened += (sender1, eventArgs1) => HandlePlacementForPopup(popup);
                }
            }
        }

        private static void HandlePlacementForContextMenu(ContextMenu cm)
        {
            var placementTarget = cm.PlacementTarget as FrameworkElement;
            if (placementTarget != null)
            {
                // The menu's left edge is put on the target's right edge, one pixel up; a 120-wide
                // target gives HorizontalOffset 120.
                if (cm.Placement == PlacementMode.Right)
                {
                    cm.Placement = PlacementMode.Relative;
                    cm.HorizontalOffset = placementTarget.ActualWidth;
                    cm.VerticalOffset = -1;
                }
                else if (cm.Placement == PlacementMode.Bottom)
                {
                    // The menu sits below the target with right edges aligned: a 120-wide target
                    // and a 200-wide menu give HorizontalOffset -80 and VerticalOffset equal to
                    // the target height.
                    cm.Placement = PlacementMode.Relative;
                    cm.HorizontalOffset = placementTarget.ActualWidth - cm.ActualWidth;
                    cm.VerticalOffset = placementTarget.ActualHeight;
                }
            }
        }

        private static void HandlePlacementForPopup(Popup popup)
        {
            var sdsc = popup.Child as SystemDropShadowChrome;
            // cb is null when the popup has no ComboBox ancestor; HandlePlacement then leaves the
            // placement untouched.
            var cb = UIHelper.FindVisualParent<ComboBox>(popup);
            if (sdsc != null)
            {
                // The popup re-runs placement on every layout pass of its chrome while it is open.
                // A LayoutUpdated handler is added each time the popup opens and removed when it closes.
                EventHandler layoutHandler = (sender1, eventArgs1) => HandlePlacement(popup, sdsc, cb);
                // Declared as null first so the lambda can refer to itself when unsubscribing.
                EventHandler closedHandler = null;
                closedHandler = (sender2, eventArgs2) =>
                {
                    sdsc.LayoutUpdated -= layoutHandler;
                    popup.Closed -= closedHandler;
                };
                sdsc.LayoutUpdated += layoutHandler;
                popup.Closed += closedHandler;
            }
        }

        private static void HandlePlacement(Popup popup, SystemDropShadowChrome sdsc, ComboBox cb)
        {
            // Layout passes that occur while the popup is closed leave the placement alone.
            if (!popup.IsOpen)
            {
                return;
            }

            // Relative is accepted too because the first pass switches Bottom to Relative, and
            // later passes must keep recomputing the offsets.
            if (popup.Placement == PlacementMode.Bottom || popup.Placement == PlacementMode.Relative)
            {
                if (cb != null)
                {
                    popup.Placement = PlacementMode.Relative;
                    // Right-aligns the popup under the ComboBox: a 150-wide box and a 220-wide
                    // chrome give HorizontalOffset -70.
                    popup.HorizontalOffset = cb.ActualWidth - sdsc.ActualWidth;
                    popup.VerticalOffset = cb.ActualHeight;
                    
                    if (PresentationSource.FromVisual(cb) != null)
                    {
                        // With the new offset, this is the screen position of the popup's left
                        // edge.
                        Point point = cb.PointToScreen(new Point(popup.HorizontalOffset, 0));
                        // On a non-primary monitor a left edge at or before screen X 0 is pulled
                        // back to the ComboBox's own left edge.
                        if (IsSecondaryMonitor(cb, popup.HorizontalOffset) && point.X <= 0)
                        {
                            popup.HorizontalOffset = 0;
                        }
                    }
                }
            }
        }

        #endregion
    }
}
