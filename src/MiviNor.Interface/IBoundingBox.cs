/*
 * Abstract box that exposes a center point and eight corners, each corner returned as an IPoint3
 * by GetPoint for a Corners value.
 */
using MiviNor.Interface.Visualization;

namespace MiviNor.Interface
{
    public abstract class IBoundingBox
    {
        /// <summary>
        /// The members take the values 0 to 7 in declared order, so reordering them changes any
        /// stored numeric value.
        /// </summary>
        public enum Corners
        {
            BottomBackLeft,
            BottomBackRight,
            BottomFrontLeft,
            TopBackLeft,
            BottomFrontRight,
            TopBackRight,
            TopFrontLeft,
            TopFrontRight
        }

        public abstract IPoint3 Center { get; }

        public abstract IPoint3 GetPoint(Corners corner);
    }
}
