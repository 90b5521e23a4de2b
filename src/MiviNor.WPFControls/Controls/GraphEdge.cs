using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;

namespace MiviNor.WPFControls.Controls
{
    /// <summary>
    /// A line or arrow between two points of the panel it is added to, connecting the nodes of a
    /// drawn tree.
    /// </summary>
    public class GraphEdge : Shape
    {
        private const double ArrowHeadLength = 5;

        private Geometry _geometry = Geometry.Empty;

        public GraphEdge()
        {
            Stroke = Brushes.Gray;
            StrokeThickness = 1;
            IsHitTestVisible = false;
            HorizontalAlignment = HorizontalAlignment.Left;
            VerticalAlignment = VerticalAlignment.Top;
        }

        public Point Source { get; set; }

        public Point Destination { get; set; }

        protected override Geometry DefiningGeometry
        {
            get { return _geometry; }
        }

        /// <summary>
        /// Draws a plain line from Source to Destination.
        /// </summary>
        public void DrawLine()
        {
            SetGeometry(new LineGeometry(Source, Destination));
        }

        /// <summary>
        /// Draws a line from Source to Destination with an arrowhead at Destination.
        /// </summary>
        public void DrawArrow()
        {
            var geometry = new GeometryGroup();
            geometry.Children.Add(new LineGeometry(Source, Destination));
            var back = Source - Destination;
            if (back.Length > 0)
            {
                back.Normalize();
                back *= ArrowHeadLength;
                var rotation = Matrix.Identity;
                rotation.Rotate(30);
                geometry.Children.Add(new LineGeometry(Destination, Destination + rotation.Transform(back)));
                rotation.Rotate(-60);
                geometry.Children.Add(new LineGeometry(Destination, Destination + rotation.Transform(back)));
            }
            SetGeometry(geometry);
        }

        private void SetGeometry(Geometry geometry)
        {
            _geometry = geometry;
            InvalidateMeasure();
            InvalidateVisual();
        }
    }
}
