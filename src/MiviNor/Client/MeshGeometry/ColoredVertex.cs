/*
 * Holds one vertex position paired with a three-byte colour.
 */
using System;
using OpenTK;

namespace MiviNor.Client.MeshGeometry
{
    public class ColoredVertex
    {
        public Vector3 Position { get; set; }
        public Tuple<byte, byte, byte> Color { get; set; }
    }
}
