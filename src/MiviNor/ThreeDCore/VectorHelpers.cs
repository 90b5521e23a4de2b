/*
 * Static helpers over OpenTK Vector3: per-axis maximum and minimum of two vectors, and squared
 * length without a square root.
 */
using OpenTK;

namespace MiviNor.ThreeDCore
{
    public static class VectorHelpers
    {
        public static Vector3 Max(Vector3 a, Vector3 b)
        {
            // Each axis is compared on its own, so (1,5,0) and (3,2,0) give (3,5,0).
            return Vector3.ComponentMax(a, b);
        }

        public static Vector3 Min(Vector3 a, Vector3 b)
        {
            return Vector3.ComponentMin(a, b);
        }

        public static float LengthSquared(Vector3 v)
        {
            return v.LengthSquared;
        }
    }
}
