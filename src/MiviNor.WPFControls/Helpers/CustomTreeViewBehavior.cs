using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using MiviNor.Client.Infrastructure.View_Models.Items;
using MiviNor.WPFControls.Controls;

namespace MiviNor.WPFControls.Helpers
{
    /// <summary>
    /// This class implements custom behaviors for Tree view
    /// </summary>
    public class CustomTreeViewBehavior
    {
        #region Private Member Variables

        /// <summary>
        /// tree view
        /// </summary>
        private readonly TreeView _treeView;

        /// <summary>
        /// reference of all tree view nodes
        /// </summary>
        private List<TreeViewItem> _allTreeNodeItemContainers;

        #endregion

        #region Public Member Variables

        /// <summary>
        /// This attached property is for drawing of connecting lines on TreeView
        /// </summary>
        public static readonly DependencyProperty DrawConnectingLinesProperty =
            DependencyProperty.RegisterAttached(name: "DrawConnectingLines", propertyType: typeof(bool),
                                                ownerType: typeof(CustomTreeViewBehavior),
                                                defaultMetadata: new PropertyMetadata(defaultValue: false,
                                                                                      propertyChangedCallback:
                                                                                      PropertyChangedCallback));

        #endregion

        #region Private Properties

        /// <summary>
        /// gets the top most grid of tree view
        /// </summary>
        private readonly Grid TopMostGrid;

        #endregion

        #region Public Static Methods

        /// <summary>
        /// This is static function to set dependency property drawConnectingLine in xaml file
        /// </summary>
        /// <param name="element">tree view element</param>
        /// <param name="value">value</param>
        public static void SetDrawConnectingLines(DependencyObject element, bool value)
        {
            element.SetValue(dp: DrawConnectingLinesProperty, value: value);
        }

        /// <summary>
        /// returns the current value of property 'DrawConnectingLines'
        /// </summary>
        /// <param name="element">tree view</param>
        public static bool GetDrawConnectingLines(DependencyObject element)
        {
            return (bool) element.GetValue(dp: DrawConnectingLinesProperty);
        }

        /// <summary>
        /// calls when drawConnectingLineProperty is changes
        /// </summary>
        /// <param name="dependencyObject">dependency property object</param>
        /// <param name="dependencyPropertyChangedEventArgs">property changed event args</param>
        private static void PropertyChangedCallback(DependencyObject dependencyObject,
                                                    DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            var treeView = dependencyObject as TreeView;
            if (treeView == null)
            {
                return;
            }

            if ((bool) dependencyPropertyChangedEventArgs.NewValue)
            {
                // A new instance is created on each change to true and nothing removes an earlier
                // one, so setting true twice attaches two sets of handlers that both redraw;
                // setting false detaches nothing.
                var treeViewBehaviour = new CustomTreeViewBehavior(treeView: treeView);
                treeViewBehaviour.AttachHandlers();
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// instantiate the object of CustomTreeViewBehavior
        /// </summary>
        /// <param name="treeView">tree view to draw connecting line</param>
        public CustomTreeViewBehavior(TreeView treeView)
        {
            _treeView = treeView;
            // Arrows are added as children of the tree view's direct parent, so the tree view must
            // sit directly inside a Grid; otherwise this is null and every redraw fails when it
            // removes or adds edges.
            TopMostGrid = _treeView.Parent as Grid;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// attach handler events of tree view
        /// </summary>
        private void AttachHandlers()
        {
            _treeView.SizeChanged += TreeViewSizeChanged;
            _treeView.Unloaded += TreeViewUnloaded;
            // Scroll changes bubble up from the inner ScrollViewer as a routed event, so the
            // handler is added on the tree view instead of through a CLR event.
            _treeView.AddHandler(routedEvent: ScrollViewer.ScrollChangedEvent,
                                 handler: new ScrollChangedEventHandler(
                                     TreeViewOnScrollChanged));
        }

        /// <summary>
        /// detach handler events of tree view
        /// </summary>
        private void DetachHandlers()
        {
            if (_treeView == null)
            {
                return;
            }

            _treeView.SizeChanged -= TreeViewSizeChanged;
            _treeView.Unloaded -= TreeViewUnloaded;
            // Removal compares delegates by target and method, so a new delegate over the same
            // instance method still removes the handler added earlier.
            _treeView.RemoveHandler(routedEvent: ScrollViewer.ScrollChangedEvent,
                                    handler: new ScrollChangedEventHandler(TreeViewOnScrollChanged));
        }

        /// <summary>
        /// detach all handlers when tree view is unloaded
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">arguments</param>
        private void TreeViewUnloaded(object sender, RoutedEventArgs e)
        {
            // Only this instance's handlers are removed; they are attached again when the tree
            // view is loaded again.
            DetachHandlers();
            _treeView.Loaded += TreeViewLoaded;
        }

        /// <summary>
        /// attach handlers again when tree view is loaded after being unloaded
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">arguments</param>
        private void TreeViewLoaded(object sender, RoutedEventArgs e)
        {
            _treeView.Loaded -= TreeViewLoaded;
            AttachHandlers();
        }

        /// <summary>
        /// draw the tree connecting lines when scrolling
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">arguments</param>
        private void TreeViewOnScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            DrawTreeLines();
        }

        /// <summary>
        /// draw the tree connecting lines when tree view size is changed
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">arguments</param>
        private void TreeViewSizeChanged(object sender, SizeChangedEventArgs e)
        {
            DrawTreeLines();
        }

        /// <summary>
        /// draw the connecting lines of all tree node items
        /// </summary>
        private void DrawTreeLines()
        {
            // The search also expands every collapsed node, so redrawing leaves the whole tree
            // open, and every node's container exists for the lookups below.
            _allTreeNodeItemContainers = _treeView.FindTreeViewItems();

            if (_allTreeNodeItemContainers == null)
            {
                return;
            }

            // Earlier edges are removed before drawing so that scrolling or resizing does not
            // stack copies; ToList takes a snapshot because the children collection cannot change
            // while it is being enumerated.
            foreach (var graphEdge in TopMostGrid.Children.OfType<GraphEdge>().ToList())
            {
                TopMostGrid.Children.Remove(graphEdge);
            }

            if (_treeView.Items.Count == 0)
            {
                return;
            }

            // Item 0 is taken as the root; the tree arrows are drawn first and the two side
            // arrows after them.
            DrawArrowFromParentToChild(parentNodeDataContext: _treeView.Items[0] as ToolItemHierarchicalGroupViewModel);
            DrawArrowFromRootNodeToLeafNode(rootNode: _treeView.Items[0] as ToolItemHierarchicalGroupViewModel);
        }

        /// <summary>
        /// draws the arrow from root node to leaf node.
        /// </summary>
        /// <param name="rootNode">root node.</param>
        private void DrawArrowFromRootNodeToLeafNode(ToolItemHierarchicalGroupViewModel rootNode)
        {
            var rootTreeViewItem =
                _allTreeNodeItemContainers.FirstOrDefault(predicate: x => x.DataContext == rootNode);

            if (rootTreeViewItem != null)
            {
                // The first container with no child nodes is the leaf the side arrows point to;
                // every container's data context must be a ToolItemHierarchicalGroupViewModel or
                // the cast throws.
                var leafNode =
                    _allTreeNodeItemContainers.Where(predicate: x => !((ToolItemHierarchicalGroupViewModel) x.DataContext).ChildNodes.Any()).ToList()
                                              .FirstOrDefault();
                if (leafNode != null)
                {
                    var leftBottomLocation = GetToolItemVisualLeftBottomLocation(item: rootTreeViewItem);
                    var leftArrowDirection = new GraphEdge();
                    var leafNodeAbsoluteLocation = leafNode.TransformToVisual(visual: TopMostGrid)
                                                           .Transform(point: new Point(x: 0, y: 0));
                    // Both side arrows start 10 below the root's border and sit 20 inside its left
                    // and right edges, then run straight down to the top of the leaf.
                    leftArrowDirection.Source = new Point(x: leftBottomLocation.X + 20,
                                                          y: leftBottomLocation.Y + 10);
                    leftArrowDirection.Destination = new Point(x: leftBottomLocation.X + 20,
                                                               y: leafNodeAbsoluteLocation.Y);
                    leftArrowDirection.DrawArrow();
                    TopMostGrid.Children.Add(element: leftArrowDirection);

                    var rightBottomLocation = GetToolItemVisualRightBottomLocation(item: rootTreeViewItem);
                    var rightArrowDirection = new GraphEdge();
                    rightArrowDirection.Source = new Point(x: rightBottomLocation.X - 20,
                                                           y: rightBottomLocation.Y + 10);
                    rightArrowDirection.Destination = new Point(x: rightBottomLocation.X - 20,
                                                                y: leafNodeAbsoluteLocation.Y);
                    rightArrowDirection.DrawArrow();
                    TopMostGrid.Children.Add(element: rightArrowDirection);
                }
            }
        }

        /// <summary>
        /// draw the tree connecting lines
        /// </summary>
        /// <param name="parentNodeDataContext">parent node of grid which contains all the tree nodes</param>
        private void DrawArrowFromParentToChild(ToolItemHierarchicalGroupViewModel parentNodeDataContext)
        {
            var parentNode =
                _allTreeNodeItemContainers?.FirstOrDefault(predicate: x => x.DataContext == parentNodeDataContext);
            if (parentNode == null)
            {
                return;
            }

            if (parentNodeDataContext != null && parentNodeDataContext.ChildNodes.Any())
            {
                // A single child gets one straight arrow from the parent's bottom centre to the
                // child's top centre, ending 5 above it so the arrowhead stays clear of the
                // border.
                if (parentNodeDataContext.ChildNodes.Count == 1)
                {
                    var parentBottomMidLocation = GetToolItemVisualMidBottomLocation(item: parentNode);
                    var intermediateArrowForward = new GraphEdge();
                    intermediateArrowForward.Source = new Point(x: parentBottomMidLocation.X,
                                                                y: parentBottomMidLocation.Y + 10);

                    var nextNode =
                        _allTreeNodeItemContainers.FirstOrDefault(predicate: x => x.DataContext == parentNodeDataContext.ChildNodes[index: 0]);
                    if (nextNode != null)
                    {
                        var nextNodeTopMidLocation = GetToolItemVisualMidTopLocation(item: nextNode);
                        intermediateArrowForward.Destination = new Point(x: nextNodeTopMidLocation.X,
                                                                         y: nextNodeTopMidLocation.Y - 5);
                        intermediateArrowForward.DrawArrow();
                        TopMostGrid.Children.Add(element: intermediateArrowForward);

                        // Recursion happens only when the child's container was found, so a
                        // subtree whose container is missing gets no arrows.
                        foreach (var childNode in parentNodeDataContext.ChildNodes)
                        {
                            //draw connecting lines recursively
                            DrawArrowFromParentToChild(parentNodeDataContext: childNode);
                        }
                    }
                }

                else
                {
                    var firstTreeViewItem =
                        _allTreeNodeItemContainers.FirstOrDefault(predicate: x =>
                                          x.DataContext == parentNodeDataContext.ChildNodes[index: 0]);

                    var lastTreeViewItem =
                        _allTreeNodeItemContainers.FirstOrDefault(
                                                 predicate: x =>
                                                     x.DataContext ==
                                                     parentNodeDataContext
                                                         .ChildNodes[index: parentNodeDataContext.ChildNodes.Count - 1]);

                    var horizontalLine = new GraphEdge();

                    if (firstTreeViewItem != null && lastTreeViewItem != null)
                    {
                        var firstTreeViewItemAbsoluteLocation =
                            firstTreeViewItem.TransformToVisual(visual: TopMostGrid)
                                             .Transform(point: new Point(x: 0, y: 0));
                        var lastTreeViewItemAbsoluteLocation =
                            lastTreeViewItem.TransformToVisual(visual: TopMostGrid)
                                            .Transform(point: new Point(x: 0, y: 0));

                        // The bar runs from 10 past the first child's centre to 10 short of the
                        // last child's centre, 4 below their tops; with the first child at x 100
                        // and 80 wide it starts at x 150.
                        horizontalLine.Source = new Point(x: firstTreeViewItemAbsoluteLocation.X +
                                                             (firstTreeViewItem.ActualWidth / 2.0) + 10,
                                                          y: firstTreeViewItemAbsoluteLocation.Y + 4);
                        horizontalLine.Destination = new Point(x: lastTreeViewItemAbsoluteLocation.X +
                                                                  (lastTreeViewItem.ActualWidth / 2.0) - 10,
                                                               y: lastTreeViewItemAbsoluteLocation.Y + 4);
                        horizontalLine.DrawLine();
                        TopMostGrid.Children.Add(element: horizontalLine);
                    }

                    foreach (var childNode in parentNodeDataContext.ChildNodes)
                    {
                        var childTreeViewItem =
                            _allTreeNodeItemContainers.FirstOrDefault(
                                predicate: x => x.DataContext == childNode);
                        if (childTreeViewItem != null)
                        {
                            var childAboveLocation =
                                GetToolItemVisualMidTopLocation(item: childTreeViewItem);
                            var verticalLine = new GraphEdge();
                            verticalLine.Source = new Point(x: childAboveLocation.X,
                                                            y: childAboveLocation.Y - 10);
                            // Each drop line runs from 10 above a child's top up to 10 below the
                            // bar's start height; that height stays 0 when the first or last
                            // container was missing.
                            verticalLine.Destination = new Point(x: childAboveLocation.X,
                                                                 y: horizontalLine.Source.Y + 10);
                            verticalLine.DrawLine();
                            TopMostGrid.Children.Add(element: verticalLine);
                        }
                    }

                    var parentTreeViewItem =
                        _allTreeNodeItemContainers.FirstOrDefault(predicate: x => x.DataContext == parentNodeDataContext);

                    if (parentTreeViewItem != null)
                    {
                        var parentBottomMidLocation = GetToolItemVisualMidBottomLocation(item: parentTreeViewItem);
                        var intermediateArrowForward = new GraphEdge();
                        intermediateArrowForward.Source = new Point(x: parentBottomMidLocation.X,
                                                                    y: parentBottomMidLocation.Y + 10);

                        // The arrow from the parent stops 5 above the bar, leaving room for its
                        // arrowhead.
                        intermediateArrowForward.Destination = new Point(x: parentBottomMidLocation.X,
                                                                         y: horizontalLine.Source.Y - 5);
                        intermediateArrowForward.DrawArrow();
                        TopMostGrid.Children.Add(element: intermediateArrowForward);

                        foreach (var childNode in parentNodeDataContext.ChildNodes)
                        {
                            //draw connecting lines recursively
                            DrawArrowFromParentToChild(parentNodeDataContext: childNode);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// gets the left bottom location of tree node item
        /// </summary>
        /// <param name="item">tree view item</param>
        /// <returns>left bottom location of tree node item</returns>
        private Point GetToolItemVisualLeftBottomLocation(TreeViewItem item)
        {
            // Every node template must hold a Border named _MainBorder, or this cast or the
            // transform below throws.
            var border = (Border) item.Template.FindName(name: "_MainBorder", templatedParent: item);
            var borderLocation = border.TransformToVisual(visual: TopMostGrid)
                                       .Transform(point: new Point(x: 0, y: 0));
            return new Point(x: borderLocation.X, y: borderLocation.Y + border.ActualHeight);
        }

        /// <summary>
        /// gets the right bottom location of tree node item
        /// </summary>
        /// <param name="item">tree view item</param>
        /// <returns>right bottom location of tree node item</returns>
        private Point GetToolItemVisualRightBottomLocation(TreeViewItem item)
        {
            var border = (Border) item.Template.FindName(name: "_MainBorder", templatedParent: item);
            var borderLocation = border.TransformToVisual(visual: TopMostGrid)
                                       .Transform(point: new Point(x: 0, y: 0));
            return new Point(x: borderLocation.X + border.ActualWidth, y: borderLocation.Y + border.ActualHeight);
        }

        /// <summary>
        /// gets the mid bottom location of tree node item
        /// </summary>
        /// <param name="item">tree view item</param>
        /// <returns>mid bottom location of tree node item</returns>
        private Point GetToolItemVisualMidBottomLocation(TreeViewItem item)
        {
            var border = (Border) item.Template.FindName(name: "_MainBorder", templatedParent: item);
            var borderLocation = border.TransformToVisual(visual: TopMostGrid)
                                       .Transform(point: new Point(x: 0, y: 0));
            return new Point(x: borderLocation.X + (border.ActualWidth / 2), y: borderLocation.Y + border.ActualHeight);
        }

        /// <summary>
        /// gets the mid top location of tree node item
        /// </summary>
        /// <param name="item">tree view item</param>
        /// <returns>mid top location of tree node item</returns>
        private Point GetToolItemVisualMidTopLocation(TreeViewItem item)
        {
            var border = (Border) item.Template.FindName(name: "_MainBorder", templatedParent: item);
            var borderLocation = border.TransformToVisual(visual: TopMostGrid)
                                       .Transform(point: new Point(x: 0, y: 0));
            return new Point(x: borderLocation.X + (border.ActualWidth / 2), y: borderLocation.Y);
        }
        #endregion
    }
}
