/*
 * Mutable 3D vector. Normalize and Inverse change the instance in place and return it for
 * chaining, while CrossProduct and the scaling operator build a new Vector3. Quaternion's
 * axis-angle constructor copies its axis into one of these and normalizes the copy.
 */
using System;
using MiviNor.Interface.Visualization;

namespace MiviNor.Data.Visualization
{
    /// <summary>
    /// A direction in 3D space. Normalize and Inverse change this vector and return it.
    /// </summary>
    public class Vector3 : IVector3
    {
        public Vector3(float x, float y, float z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        /// <summary>
        /// Copies the components, so normalizing the copy leaves the source vector unchanged.
        /// </summary>
        public Vector3(IVector3 vector) : this(vector.X, vector.Y, vector.Z)
        {
        }

        public float X { get; set; }

        public float Y { get; set; }

        public float Z { get; set; }

        /// <summary>
        /// For (3, 4, 0) this gives 5.
        /// </summary>
        public float Length => (float)Math.Sqrt(X * X + Y * Y + Z * Z);

        /// <summary>
        /// A zero vector is left as it is.
        /// </summary>
        public IVector3 Normalize()
        {
            var length = Length;
            if (length > 0)
            {
                // Each component is divided by the same length, so (3, 4, 0) becomes (0.6, 0.8,
                // 0).
                X /= length;
                Y /= length;
                Z /= length;
            }

            return this;
        }

        public IVector3 Inverse()
        {
            X = -X;
            Y = -Y;
            Z = -Z;
            return this;
        }

        /// <summary>
        /// Order matters: (1, 0, 0) × (0, 1, 0) gives (0, 0, 1), and swapping the arguments negates
        /// the result.
        /// </summary>
        public static Vector3 CrossProduct(Vector3 left, Vector3 right)
        {
            return new Vector3(left.Y * right.Z - left.Z * right.Y,
                               left.Z * right.X - left.X * right.Z,
                               left.X * right.Y - left.Y * right.X);
        }

        public static Vector3 operator *(Vector3 vector, float factor)
        {
            return new Vector3(vector.X * factor, vector.Y * factor, vector.Z * factor);
        }
    }
}
