/*
 * Stores a mesh's vertex list, index list and material, and applies a 3D matrix to every vertex in
 * place, either by method or by operator.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using System.Collections;
using System.Collections.Generic;

namespace MiviNor.Client.MeshGeometry
{
    public class Mesh
    {
        public Mesh(IList<Point3D> vertices, IList<int> indices, MaterialProperties materialProperties)
        {
            // The lists are kept by reference, so the caller's later edits show through and
            // transforms rewrite the caller's list.
            Vertices = vertices;
            Indices = indices;
            Material = materialProperties;
        }

        public IList<Point3D> Vertices { get; private set; }
        public IList<int> Indices { get; private set; }
        public MaterialProperties Material { get; private set; }

        public void Transform(Matrix3D mat)
        {
            for (var i = 0; i < Vertices.Count; i++)
            {
                Vertices[i] = mat.Transform(Vertices[i]);
            }
        }
        // The * operator is overloaded for the mesh class
        public static Mesh operator *(Mesh mesh, Matrix3D mat)
        {
            // Rewrites the operand's vertices and returns that same instance, so mesh * m also
            // changes mesh instead of yielding a copy.
            for (var i = 0; i < mesh.Vertices.Count; i++)
            {
                mesh.Vertices[i] = mat.Transform(mesh.Vertices[i]);
            }
            return mesh;
        }
    }
}
