/*
 * Draws a tab-shaped outline on a Path that sits inside a ContextMenu or a SystemDropShadowChrome,
 * leaving a gap in the border where the menu meets the element it was opened from. Turning
 * IsSupported on for the Path finds the enclosing menu or chrome, its placement element and a
 * sibling Panel. It packs them with the drop-shadow flag into a Tuple stored in the menu or
 * chrome's Tag, then hooks Loaded (menu) or SizeChanged (chrome). Those handlers read the Tuple
 * back and call HandleGeometryCreation, which sizes the Path and builds an open five-point figure,
 * or a plain rectangle when the menu would not fit on the work area.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Shapes;
using Microsoft.Windows.Themes;

namespace MiviNor.WPFControls.Helpers
{
    /// <summary>
    /// Behavior for creating the Context Menu with the tab geometry
    /// </summary>
    public class CreateTabGeometryBehavior
    {
        /// <summary>
        /// Used to specify wether or not we need to create the tab around the context menu
        /// </summary>
        public static readonly DependencyProperty IsSupportedProperty = DependencyProperty.RegisterAttached("IsSupported", typeof(bool),
            typeof(CreateTabGeometryBehavior), new FrameworkPropertyMetadata(OnIsSupportedChangedCallback));

        /// <summary>
        /// Getter for IsSupported attached property.
        /// </summary>
        public static bool GetIsSupported(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsSupportedProperty);
        }

        /// <summary>
        /// Setter for IsSupported attached property.
        /// </summary>
        public static void SetIsSupported(DependencyObject obj, bool value)
        {
            obj.SetValue(IsSupportedProperty, value);
        }

        /// <summary>
        /// Callback for the DependencyProperty IsSupported
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        private static void OnIsSupportedChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Path targetPath = (Path)d;

            // Only a change to true does any work; a change to false returns without touching
            // handlers or geometry.
            if ((bool)e.NewValue)
            {
                // A ContextMenu ancestor is preferred; the chrome is searched for only when no
                // menu is found.
                FrameworkElement targetElement = UIHelper.FindVisualParent<ContextMenu>(targetPath);
                if (targetElement == null)
                {
                    targetElement = UIHelper.FindVisualParent<SystemDropShadowChrome>(targetPath);
                }
                FrameworkElement placementElement = GetPlacementElement(targetElement);
                FrameworkElement sibblingElement = UIHelper.FindSibbling<Panel>(targetPath);

                // If any of the three lookups fails, nothing is stored or hooked and the Path
                // keeps whatever Data it already had.
                if (targetElement != null && placementElement != null && sibblingElement != null)
                {
                    // The Tag is how the shared static handlers get these values back, so it must
                    // be set before Loaded or SizeChanged can fire.
                    targetElement.Tag = new Tuple<Path, FrameworkElement, FrameworkElement, FrameworkElement, bool>(targetPath, targetElement,
                        placementElement, sibblingElement, GetHasDropShadow(targetElement));
                    if (targetElement is ContextMenu)
                    {
                        targetElement.Loaded += OnTargetElementLoaded;
                        // The lambda captures targetElement, so the Loaded handler is removed from
                        // that same menu once the placement element unloads.
                        placementElement.Unloaded += (sender, args) =>
                            {
                                targetElement.Loaded -= OnTargetElementLoaded;
                            };
                    }
                    else
                    {
                        // For the chrome the outline is rebuilt on every size change rather than
                        // on Loaded.
                        targetElement.SizeChanged += OnTargetElementSizeChanged;
                        placementElement.Unloaded += (sender, args) =>
                            {
                                targetElement.Loaded -= OnTargetElementLoaded;
                                targetElement.SizeChanged -= OnTargetElementSizeChanged;
                            };
                        // SizeChanged on the Path is subscribed only after the Path loads, so
                        // resizes of the Path also trigger a redraw through the enclosing chrome.
                        targetPath.Loaded += (sender, args) =>
                            {
                                targetPath.SizeChanged += OnTargetPathSizeChanged;
                            };
                        targetPath.Unloaded += (sender, args) =>
                            {
                                // Clearing Data and Height drops the locally set outline and size,
                                // returning both to their default or styled values.
                                targetPath.ClearValue(Path.DataProperty);
                                targetPath.ClearValue(FrameworkElement.HeightProperty);
                                targetPath.SizeChanged -= OnTargetPathSizeChanged;
                            };
                    }
                }
            }
        }

        private static void OnTargetElementLoaded(object sender, RoutedEventArgs e)
        {
            // The as cast yields null if Tag holds anything else, in which case no geometry is
            // built.
            var tuple = ((FrameworkElement)sender).Tag as Tuple<Path, FrameworkElement, FrameworkElement, FrameworkElement, bool>;
            if (tuple != null)
            {
                HandleGeometryCreation(tuple.Item1, tuple.Item2, tuple.Item3, tuple.Item4, tuple.Item5);
            }
        }

        private static void OnTargetElementSizeChanged(object sender, SizeChangedEventArgs e)
        {
            OnTargetElementLoaded(sender, e);
        }

        private static void HandleGeometryCreation(Path targetPath, FrameworkElement targetElement, FrameworkElement placementElement, FrameworkElement sibblingElement,
            bool hasDropShadow)
        {
            // Placement is read from the ContextMenuService attached property on the placement
            // element, not from the menu's own Placement.
            PlacementMode placement = ContextMenuService.GetPlacement(placementElement);

            // For a ContextMenu the size comes from the sibling panel's measured DesiredSize; for
            // the chrome its rendered ActualWidth and ActualHeight are used instead.
            double width = sibblingElement.DesiredSize.Width;
            double height = sibblingElement.DesiredSize.Height;

            if (targetElement is SystemDropShadowChrome)
            {
                width = targetElement.ActualWidth;
                height = targetElement.ActualHeight;
            }

            targetPath.Width = width;
            targetPath.Height = height;

            var pg = new PathGeometry();
            var pf = new PathFigure();

            Point[] points = new Point[0];
            // The figure runs clockwise from the top-left corner and stops at (0, minHeight),
            // leaving the left edge open beside the placement element. Example: width 200, height
            // 100, placement height 30 gives (0,0),(200,0),(200,100),(0,100),(0,30), so the left
            // edge from y 0 to 30 is not drawn. minHeight is capped at height so the end point
            // stays on the figure.
            if (placement == PlacementMode.Right)
            {
                double minHeight = placementElement.ActualHeight;
                if (minHeight > height)
                {
                    minHeight = height;
                }
                points = new Point[]
                    {
                        new Point(0, 0), new Point(width, 0), new Point(width, height), new Point(0, height), new Point(0, minHeight)
                    };
            }
            else if (placement == PlacementMode.Bottom)
            {
                // The figure starts at the top-right corner and ends short of it, leaving a gap
                // the width of the placement element at the right end of the top edge. Example:
                // width 200, placement width 80, no shadow gives
                // (200,0),(200,h),(0,h),(0,0),(120,0), so x 120 to 200 on top stays open; with a
                // drop shadow every x shifts 5 to the left.
                double minWidth = placementElement.ActualWidth;
                double resWidthPadding = 0;
                if (hasDropShadow)
                {
                    resWidthPadding = 5;
                }
                points = new Point[]
                    {
                        new Point(width - resWidthPadding, 0), new Point(width - resWidthPadding, height), new Point(0 - resWidthPadding, height),
                        new Point(0 - resWidthPadding, 0), new Point(width - resWidthPadding - minWidth, 0)
                    };
            }

            // Make sure the Context Menu is actually created first
            if (PresentationSource.FromVisual(placementElement) != null)
            {
                // PointToScreen needs the element to be connected to a presentation source, which
                // the check above ensures.
                Point watchedPoint = new Point();
                bool fitsHorizontally = false;
                if (placement == PlacementMode.Right)
                {
                    // The menu opens at the placement element's top-right corner, so it fits if
                    // that screen X plus the menu width stays below the work area width.
                    watchedPoint = placementElement.PointToScreen(new Point(placementElement.ActualWidth, 0));
                    fitsHorizontally = watchedPoint.X + width < SystemParameters.WorkArea.Width;
                }
                else if (placement == PlacementMode.Bottom)
                {
                    // The bottom-right corner is watched, and only that corner's X is compared,
                    // without adding the menu width.
                    watchedPoint = placementElement.PointToScreen(new Point(placementElement.ActualWidth, placementElement.ActualHeight));
                    fitsHorizontally = watchedPoint.X < SystemParameters.WorkArea.Width;
                }

                bool fitsVertically = watchedPoint.Y + height < SystemParameters.WorkArea.Height;
                if (!fitsHorizontally || !fitsVertically)
                {
                    // When either check fails the gap is dropped and a full rectangle ending back
                    // at its start point is drawn instead.
                    points = new Point[]
                    {
                        new Point(0, 0), new Point(width, 0), new Point(width, height), new Point(0, height), new Point(0, 0)
                    };
                }
            }

            pf.StartPoint = points[0];
            for (int i = 1; i < points.Length; i++)
            {
                pf.Segments.Add(new LineSegment(points[i], true));
            }
            // Keeping the figure open stops the last point from being joined back to the first,
            // which is what forms the gap.
            pf.IsClosed = false;
            pg.Figures.Add(pf);
            targetPath.Data = pg;
        }

        /// <summary>
        /// A null or any other element type yields null, which makes the callback skip all setup.
        /// </summary>
        private static FrameworkElement GetPlacementElement(FrameworkElement targetElement)
        {
            if (targetElement is ContextMenu)
            {
                return ((ContextMenu)targetElement).PlacementTarget as FrameworkElement;
            }
            if (targetElement is SystemDropShadowChrome)
            {
                // For the chrome the placement target is read from the ContextMenuService attached
                // property set on the chrome itself.
                return ContextMenuService.GetPlacementTarget(targetElement) as FrameworkElement;
            }
            return null;
        }

        private static bool GetHasDropShadow(FrameworkElement targetElement)
        {
            if (targetElement is ContextMenu)
            {
                return ((ContextMenu)targetElement).HasDropShadow;
            }
            if (targetElement is SystemDropShadowChrome)
            {
                return ContextMenuService.GetHasDropShadow(targetElement);
            }
            return false;
        }

        private static void OnTargetPathSizeChanged(object sender, SizeChangedEventArgs args)
        {
            // Re-runs the chrome's size-change handling so the Tuple stored on the chrome is
            // reused to rebuild the outline.
            var sdc = UIHelper.FindVisualParent<SystemDropShadowChrome>((Path)sender);
            OnTargetElementSizeChanged(sdc, args);
        }
    }
}
