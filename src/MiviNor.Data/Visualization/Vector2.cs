using System;
using MiviNor.Interface.Visualization;

namespace MiviNor.Data.Visualization
{
    /// <summary>
    /// A direction in the plane, such as a mouse movement. Normalize and Inverse change this vector
    /// and return it.
    /// </summary>
    public class Vector2 : IVector2
    {
        public Vector2(float x, float y)
        {
            X = x;
            Y = y;
        }

        public float X { get; set; }

        public float Y { get; set; }

        public float Length => (float)Math.Sqrt(X * X + Y * Y);

        public IVector2 Normalize()
        {
            var length = Length;
            if (length > 0)
            {
                X /= length;
                Y /= length;
            }

            return this;
        }

        public IVector2 Inverse()
        {
            X = -X;
            Y = -Y;
            return this;
        }

        public static Vector2 operator *(Vector2 vector, float factor)
        {
            return new Vector2(vector.X * factor, vector.Y * factor);
        }
    }
}
