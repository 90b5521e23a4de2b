/*
 * Writes small binary PLY files to temporary paths and reads them back with the two mesh readers.
 * The tests check that faces are split into one mesh per material or per vertex colour, and that
 * each mesh holds only its own vertices, with indices renumbered from zero. Every test deletes its
 * file in a finally block.
 */
using System.Text;
using MiviNor.Client.Infrastructure.Model3D;
using MiviNor.ThreeDCore;
using OpenTK;
using Xunit;

namespace MiviNor.Tests
{
    // Writes small binary PLY files in the layouts the readers take and checks the meshes that
    // ThreeDCore uploads: per-mesh vertices, remapped indices and material colours.
    public class MeshReaderTests
    {
        /// <summary>
        /// The header declares the elements and their counts, and body must write the data in that
        /// same order. BinaryWriter writes little-endian, which matches the declared format.
        /// </summary>
        static string WritePly(string elements, Action<BinaryWriter> body)
        {
            var path = Path.GetTempFileName();
            using (var w = new BinaryWriter(File.Create(path)))
            {
                w.Write(Encoding.ASCII.GetBytes("ply\nformat binary_little_endian 1.0\n" + elements + "end_header\n"));
                body(w);
            }
            return path;
        }

        static void Point(BinaryWriter w, float x, float y, float z) { w.Write(x); w.Write(y); w.Write(z); }

        /// <summary>
        /// A face is a count byte of 3 followed by three int vertex indices.
        /// </summary>
        static void Face(BinaryWriter w, int a, int b, int c) { w.Write((byte)3); w.Write(a); w.Write(b); w.Write(c); }

        [Fact]
        public async Task MeshReaderSplitsFacesByMaterial()
        {
            var path = WritePly("element vertex 4\nelement face 2\nelement material 2\n", w =>
            {
                Point(w, 0, 0, 0); Point(w, 1, 0, 0); Point(w, 0, 1, 0); Point(w, 0, 0, 1);
                // Each face is followed by an int material index: the first face uses material 1
                // and the second uses material 0.
                Face(w, 0, 1, 2); w.Write(1);
                Face(w, 3, 1, 0); w.Write(0);
                w.Write(new byte[] { 0, 0, 0, 255, 255, 0, 0, 255, 0, 0, 0, 255, 0, 0, 0, 255 });
                w.Write(new byte[] { 0, 0, 0, 255, 0, 0, 255, 255, 0, 0, 0, 255, 0, 0, 0, 255 });
            });
            try
            {
                var meshes = await new MeshReader().Read(path);

                Assert.Equal(2, meshes.Count);
                var blue = meshes[0];
                // Face 0 keeps indices 0, 1, 2 and only its three vertices, and the asserts expect
                // the mesh of the first face to come first.
                Assert.Equal(new[] { 0, 1, 2 }, blue.Indices);
                Assert.Equal(new[] { Vector3.Zero, Vector3.UnitX, Vector3.UnitY }, blue.Vertices);
                Assert.Equal(new Vector4(0, 0, 1, 1), blue.Material.Diffuse.ToVector4());
                var red = meshes[1];
                // Face 3, 1, 0 is renumbered 0, 1, 2, with its vertices copied in the face's
                // order.
                Assert.Equal(new[] { Vector3.UnitZ, Vector3.UnitX, Vector3.Zero }, red.Vertices);
                Assert.Equal(new Vector4(1, 0, 0, 1), red.Material.Diffuse.ToVector4());
                red.CalculateNormals();
                // (UnitX−UnitZ)×(Zero−UnitZ) = (1,0,−1)×(0,0,−1) = (0,1,0), which matches the
                // expected normal.
                Assert.Equal(Vector3.UnitY, red.Normals[0]);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public async Task ColorMeshReaderGroupsFacesByVertexColour()
        {
            var path = WritePly("element vertex 4\nelement face 2\n", w =>
            {
                // Each vertex has three colour bytes after its position; the first three vertices
                // share one colour and the fourth has another.
                Point(w, 0, 0, 0); w.Write(new byte[] { 0, 255, 0 });
                Point(w, 1, 0, 0); w.Write(new byte[] { 0, 255, 0 });
                Point(w, 0, 1, 0); w.Write(new byte[] { 0, 255, 0 });
                Point(w, 0, 0, 1); w.Write(new byte[] { 255, 0, 0 });
                Face(w, 0, 1, 2);
                // This face mixes two vertices of the first colour with the fourth vertex; the
                // asserts expect it in the red mesh, with vertices 1 and 2 copied there as well.
                Face(w, 1, 2, 3);
            });
            try
            {
                var meshes = await new ColorMeshReader().Read(path);

                Assert.Equal(2, meshes.Count);
                Assert.Equal(new Vector4(0, 1, 0, 1), meshes[0].Material.Diffuse.ToVector4());
                // A colour mesh gets the vertex colour as its diffuse and a white specular.
                Assert.Equal(new Vector4(1, 1, 1, 1), meshes[0].Material.Specular.ToVector4());
                Assert.Equal(new[] { Vector3.UnitX, Vector3.UnitY, Vector3.UnitZ }, meshes[1].Vertices);
                Assert.Equal(new Vector4(1, 0, 0, 1), meshes[1].Material.Diffuse.ToVector4());
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
