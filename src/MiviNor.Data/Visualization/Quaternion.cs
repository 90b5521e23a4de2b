using System;
using MiviNor.Interface.Visualization;

namespace MiviNor.Data.Visualization
{
    /// <summary>
    /// A rotation as a quaternion (X, Y, Z vector part, W scalar part). The parameterless one is
    /// the identity. Normalize and Conjugate change this quaternion.
    /// </summary>
    public class Quaternion : IQuaternion
    {
        public Quaternion() : this(0f, 0f, 0f, 1f)
        {
        }

        public Quaternion(float x, float y, float z, float w)
        {
            X = x;
            Y = y;
            Z = z;
            W = w;
        }

        public Quaternion(IQuaternion quaternion) : this(quaternion.X, quaternion.Y, quaternion.Z, quaternion.W)
        {
        }

        /// <summary>
        /// Rotation by angle (radians) about the axis; the axis need not be of unit length.
        /// </summary>
        public Quaternion(IVector3 axis, float angle)
        {
            var unitAxis = new Vector3(axis).Normalize();
            var sin = (float)Math.Sin(angle / 2);
            X = unitAxis.X * sin;
            Y = unitAxis.Y * sin;
            Z = unitAxis.Z * sin;
            W = (float)Math.Cos(angle / 2);
        }

        public float X { get; set; }

        public float Y { get; set; }

        public float Z { get; set; }

        public float W { get; set; }

        public void Normalize()
        {
            var length = (float)Math.Sqrt(X * X + Y * Y + Z * Z + W * W);
            if (length > 0)
            {
                X /= length;
                Y /= length;
                Z /= length;
                W /= length;
            }
        }

        public void Conjugate()
        {
            X = -X;
            Y = -Y;
            Z = -Z;
        }

        /// <summary>
        /// Hamilton product: the rotation right followed by left.
        /// </summary>
        public static Quaternion operator *(Quaternion left, Quaternion right)
        {
            return new Quaternion(
                left.W * right.X + left.X * right.W + left.Y * right.Z - left.Z * right.Y,
                left.W * right.Y - left.X * right.Z + left.Y * right.W + left.Z * right.X,
                left.W * right.Z + left.X * right.Y - left.Y * right.X + left.Z * right.W,
                left.W * right.W - left.X * right.X - left.Y * right.Y - left.Z * right.Z);
        }
    }
}
