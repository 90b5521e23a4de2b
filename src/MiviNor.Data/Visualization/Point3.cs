using MiviNor.Interface.Visualization;

namespace MiviNor.Data.Visualization
{
    /// <summary>
    /// A point in 3D space.
    /// </summary>
    public class Point3 : IPoint3
    {
        public Point3(float x, float y, float z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public float X { get; set; }

        public float Y { get; set; }

        public float Z { get; set; }

        /// <summary>
        /// The point moved by the vector.
        /// </summary>
        public static Point3 operator +(Point3 point, Vector3 vector)
        {
            return new Point3(point.X + vector.X, point.Y + vector.Y, point.Z + vector.Z);
        }
    }
}
