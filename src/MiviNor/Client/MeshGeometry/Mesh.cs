/*
 * Holds a triangle mesh as vertex positions, an index list read in consecutive triples, optional
 * per-vertex normals and a material. CalculateNormals fills Normals with one unit vector per
 * vertex by adding up the face normals of every triangle that uses that vertex; CalculateNormal
 * supplies each face normal. The same pass also records the bounding box and the vertex farthest
 * from the origin, which callers read afterwards. The copy constructor copies the vertex, normal
 * and index lists into new lists but shares the same MaterialProperties instance.
 */
using MiviNor.ThreeDCore;
using OpenTK;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MiviNor.Client.MeshGeometry
{
    public class MaterialProperties
    {
        public Color Amibient { get; set; }
        public Color Diffuse { get; set; }
        public Color Emissive { get; set; }
        public Color Specular { get; set; }
    }

    /// <summary>
    /// This Mesh represents an object to be displayed with OpenGL (Android)
    /// </summary>
    public class Mesh
    {
        /// <summary>
        /// Positions addressed by the values in Indices; CalculateNormals expects every position
        /// here to be referenced at least once.
        /// </summary>
        public IList<Vector3> Vertices { get; }

        /// <summary>
        /// Stays null until it is passed to the four-argument constructor or CalculateNormals runs;
        /// after CalculateNormals it has exactly one entry per vertex, in vertex order.
        /// </summary>
        public IList<Vector3> Normals { get; private set; }

        /// <summary>
        /// Read in consecutive groups of three, each group being one triangle; CalculateNormal
        /// depends on this grouping.
        /// </summary>
        public IList<int> Indices { get; }

        public MaterialProperties Material { get; }

        public Mesh(IList<Vector3> vertices, IList<int> indices, MaterialProperties materialProperties)
        {
            Vertices = vertices;
            Indices = indices;
            Material = materialProperties;
        }

        public Mesh(IList<Vector3> vertices, IList<Vector3> normals, IList<int> indices, MaterialProperties materialProperties) : this(vertices, indices, materialProperties)
        {
            Normals = normals;
        }

        public Mesh(Mesh other)
        {
            Vertices = other.Vertices.Select(v => new Vector3(v.X, v.Y, v.Z)).ToList();
            // The null-conditional keeps a null Normals list null in the copy instead of throwing.
            Normals = other.Normals?.Select(n => new Vector3(n.X, n.Y, n.Z)).ToList();
            Indices = other.Indices.ToList();
            Material = other.Material;
        }

        /// <summary>
        /// MaxVector, MinVector and MaxLength hold their default zero vectors until
        /// CalculateNormals has run.
        /// </summary>
        public Vector3 MaxVector { get; private set; }

        public Vector3 MinVector { get; private set; }

        public Vector3 MaxLength { get; private set; }

        public void CalculateNormals()
        {
            var normalCalcs = new List<Vector3>(Vertices.Count);
            var max = new Vector3(float.MinValue, float.MinValue, float.MinValue);
            var min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
            var maxLengthVector = new Vector3();

            // Maps each vertex number to every position in Indices where it occurs, e.g. Indices
            // {0,1,2, 2,1,3} gives 1 -> [1,4] and 2 -> [2,3].
            var indexLocations = new Dictionary<int, List<int>>(); // indices in the normal calc array for each index in the index buffer
            //first gather a dictionary relating normal points to indices
            for (int i = 0; i < Indices.Count; i++)
            {
                if (!indexLocations.ContainsKey(Indices[i]))
                {
                    indexLocations.Add(Indices[i], new List<int> { i });
                }
                else
                {
                    indexLocations[Indices[i]].Add(i);
                }
            }
            for (int index = 0; index < Vertices.Count; index++)
            {
                var v = Vertices[index];
                max = VectorHelpers.Max(max, v);
                min = VectorHelpers.Min(min, v);

                // Squared lengths are compared, which gives the same ordering as true lengths
                // without a square root.
                if (VectorHelpers.LengthSquared(maxLengthVector) < VectorHelpers.LengthSquared(v))
                    maxLengthVector = v;

                var normal = new Vector3();
                // Throws KeyNotFoundException if a vertex is never referenced by Indices.
                var normalTriangles = indexLocations[index];
                // calculate only for triangles containing point at index
                for (int normalTriangleIndex = 0; normalTriangleIndex < normalTriangles.Count; normalTriangleIndex++)
                {
                    // The cross products are added before normalising, and their length is twice
                    // the triangle area, so larger triangles pull the vertex normal further.
                    normal += CalculateNormal(normalTriangles[normalTriangleIndex]);
                }
                //final normal is the average of all triangles' normals containing the point
                normalCalcs.Add(Vector3.Normalize(normal));
            }

            MaxVector = max;
            MinVector = min;
            MaxLength = maxLengthVector;

            Normals = normalCalcs;
        }

        private Vector3 CalculateNormal(int index)
        {
            // Rounds the position down to the start of its triple, e.g. position 7 gives 7 - 1 =
            // 6, so the triangle is Indices[6], Indices[7], Indices[8].
            var firstI = index - (index % 3); // first index of this triangle
            var first = Vertices[Indices[firstI]]; // first vertex
            var third = Vertices[Indices[firstI + 2]]; // third vertex
            // By the right-hand rule the result points toward the viewer when the three vertices
            // run counter-clockwise; it is not normalised, so its length scales with the triangle
            // area.
            return Vector3.Cross(Vertices[Indices[firstI + 1]] - first, third - first); // dir is Cross(*3 - *1)
        }
    }
}
