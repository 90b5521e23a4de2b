/*
 * Hosts one framework element over the adorned element and positions it against the adorned
 * element's rendered size. Measuring gives the child unlimited room. Arranging turns each axis's
 * placement and the child's own alignment into a position through AtStart and Position, then adds
 * the fixed offset.
 */
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using MiviNor.Enumerations.Constants;

namespace MiviNor.WPFControls.Helpers
{
    /// <summary>
    /// Adorner showing a framework element over the adorned element, placed on each axis by an
    /// AdornerPlacement and moved by an offset: Center centres it, Left puts it at the start edge,
    /// Inside and Outside put it inside or outside the edge its alignment names.
    /// </summary>
    public class ExtendedAdorner : Adorner
    {
        private readonly FrameworkElement _child;
        private readonly AdornerPlacement _horizontalPlacement;
        private readonly AdornerPlacement _verticalPlacement;
        private readonly double _offsetX;
        private readonly double _offsetY;

        public ExtendedAdorner(FrameworkElement child, UIElement adornedElement, AdornerPlacement horizontalPlacement,
            AdornerPlacement verticalPlacement, double offsetX, double offsetY)
            : base(adornedElement)
        {
            _child = child;
            _horizontalPlacement = horizontalPlacement;
            _verticalPlacement = verticalPlacement;
            _offsetX = offsetX;
            _offsetY = offsetY;
            // The child is registered in both the logical and visual trees so WPF renders it, and
            // the overrides below report it as the only child, whatever index is asked for.
            AddLogicalChild(child);
            AddVisualChild(child);
        }

        protected override int VisualChildrenCount
        {
            get { return 1; }
        }

        protected override Visual GetVisualChild(int index)
        {
            return _child;
        }

        protected override Size MeasureOverride(Size constraint)
        {
            // Infinite space lets the child report its natural size, which becomes the adorner's
            // desired size and is the size ArrangeOverride places.
            _child.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            return _child.DesiredSize;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            var size = _child.DesiredSize;
            var adorned = AdornedElement.RenderSize;
            // The child's own alignment selects the edge: Left or Top mean start, Right or Bottom
            // mean end, and any other alignment gives null, which Position centres.
            double x = Position(_horizontalPlacement, AtStart(_child.HorizontalAlignment == HorizontalAlignment.Left, _child.HorizontalAlignment == HorizontalAlignment.Right),
                adorned.Width, size.Width) + _offsetX;
            double y = Position(_verticalPlacement, AtStart(_child.VerticalAlignment == VerticalAlignment.Top, _child.VerticalAlignment == VerticalAlignment.Bottom),
                adorned.Height, size.Height) + _offsetY;
            _child.Arrange(new Rect(x, y, size.Width, size.Height));
            // finalSize is returned unchanged, even when the child is placed outside the adorned
            // bounds.
            return finalSize;
        }

        /// <summary>True for the start edge, false for the end edge, null for the middle.</summary>
        private static bool? AtStart(bool start, bool end)
        {
            return start ? true : end ? false : (bool?)null;
        }

        /// <summary>
        /// Positions are measured from the adorned element's top-left corner. For a 100-wide
        /// element and a 20-wide child, Outside gives -20 at the start and 100 at the end. Center
        /// gives 40. Any other placement gives 0 or 80.
        /// </summary>
        private static double Position(AdornerPlacement placement, bool? atStart, double adornedLength, double childLength)
        {
            if (placement == AdornerPlacement.Left)
            {
                return 0;
            }
            if (placement == AdornerPlacement.Center || atStart == null)
            {
                return (adornedLength - childLength) / 2;
            }
            if (placement == AdornerPlacement.Outside)
            {
                return atStart.Value ? -childLength : adornedLength;
            }
            return atStart.Value ? 0 : adornedLength - childLength;
        }
    }
}
