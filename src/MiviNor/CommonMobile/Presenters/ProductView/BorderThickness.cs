using MiviNor.CommonMobile.Models;

namespace MiviNor.CommonMobile.Presenters.ProductView
{
    /// <summary>
    /// Per-side border widths plus a single color for all sides. Since this is a struct, changing a
    /// copy taken from a property does not change the cell.
    /// </summary>
    public struct BorderThickness
    {
        /// <summary>
        /// Gets or sets the left.
        /// </summary>
        /// <value>The left.</value>
        public float Left { get; set; }

        /// <summary>
        /// Gets or sets the top.
        /// </summary>
        /// <value>The top.</value>
        public float Top { get; set; }

        /// <summary>
        /// Gets or sets the right.
        /// </summary>
        /// <value>The right.</value>
        public float Right { get; set; }

        /// <summary>
        /// Gets or sets the bottom.
        /// </summary>
        /// <value>The bottom.</value>
        public float Bottom { get; set; }

        public Color BorderColor
        {
            get;
            set;
        }
    }
}
