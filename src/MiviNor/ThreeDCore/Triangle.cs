using OpenTK;

namespace MiviNor.ThreeDCore
{
    /// <summary>
    /// A triangle consists of 3 vertices and has a direction (away from the object)
    /// </summary>
    public class Triangle
    {
        /// <summary>
        /// Facet normal supplied by the caller; it is not recomputed from Vertices.
        /// </summary>
        public Vector3 NormalVector { get; private set; }

        public Vector3[] Vertices { get; private set; }

        /// <summary>
        /// Free 16-bit value kept per triangle.
        /// </summary>
        public ushort Attribute { get; set; }

        public Triangle(Vector3 normalVec, Vector3[] vertices, ushort attribute)
        {
            NormalVector = normalVec;
            Vertices = vertices;
            Attribute = attribute;
        }
    }
}
