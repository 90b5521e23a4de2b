/*
 * Loads a binary little-endian PLY file whose vertices carry an RGB color, and splits its
 * triangles into one mesh per color. Read opens the file and runs ReadHeader, ReadVertices,
 * ReadFaces and GenerateMeshes in that order over the shared _reader. Vertices must be loaded
 * before faces, because each face takes its color from a stored vertex. Faces are grouped by color
 * in _indices, and GenerateMeshes renumbers each group's vertex indices so every mesh holds only
 * the positions it uses. The collections are never cleared, so each file needs a fresh instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using OpenTK;
using MiviNor.Client.MeshGeometry;
using MiviNor.ThreeDCore;

namespace MiviNor.Client.Infrastructure.Model3D
{
    public class ColorMeshReader
    {
        private readonly List<ColoredVertex> _vertices = new List<ColoredVertex>();
        /// <summary>
        /// Triangle corner indices grouped by face color, three entries per triangle. Tuple
        /// compares by value, so faces with equal red, green and blue bytes share one list.
        /// </summary>
        private readonly Dictionary<Tuple<byte, byte, byte>, List<int>> _indices = new Dictionary<Tuple<byte, byte, byte>, List<int>>();

        /// <summary>
        /// Set by Read and used by every Read* helper; it is only usable inside Read's using block.
        /// </summary>
        private BinaryReader _reader;
        private uint _vertexCount;
        private uint _faceCount;

        /// <summary>
        /// Returns null for a missing or empty file, otherwise one mesh per distinct face color.
        /// Any read or parse failure reaches the caller as a FileLoadException that carries the
        /// path and the inner exception.
        /// </summary>
        public async Task<List<Mesh>> Read(string path)
        {
            if (!File.Exists(path))
            {
                return null;
            }
            List<Mesh> meshes = null;
            try
            {
                using (_reader = new BinaryReader(File.Open(path, FileMode.Open, FileAccess.Read)))
                {
                    if (_reader.BaseStream.Length == 0)
                    {
                        return null;
                    }
                    ReadHeader();
                    ReadVertices();
                    ReadFaces();
                    meshes =  GenerateMeshes();
                }
            }
            catch (Exception e)
            {
                // Here meshes is still null whenever GenerateMeshes did not complete, so the
                // parse error is passed on to the caller with its cause.
                if (meshes != null && meshes.Any())
                {
                    return meshes;
                }
                throw new FileLoadException(string.Format("Error reading {0} - {1}", path, e.Message), e);
            }

            return meshes;
        }

        /// <summary>
        /// The first two lines must be exactly "ply" and the binary little-endian format line. The
        /// loop then scans to "end_header" and takes counts only from "element vertex N" and
        /// "element face N". Property lines and other elements are skipped, so the record layouts
        /// read later are fixed and are not driven by the header.
        /// </summary>
        private void ReadHeader()
        {
            string line = ReadHeaderString();
            if (line != "ply")
            {
                throw new Exception("Invalid PLY file. PLY files must start with the word \"ply\" on a single line.");
            }

            line = ReadHeaderString();
            if (line != "format binary_little_endian 1.0")
            {
                throw new Exception("Invalid PLY file. Incorrect format.");
            }

            for (line = ReadHeaderString(); line != "end_header"; line = ReadHeaderString())
            {
                var lineParts = line.Split(' ');
                if (lineParts[0] != "element")
                {
                    continue;
                }
                switch (lineParts[1])
                {
                    case "vertex":
                        // An element line with no count throws IndexOutOfRangeException, and a
                        // non-numeric count throws FormatException; Read reports both.
                        _vertexCount = uint.Parse(lineParts[2]);
                        break;
                    case "face":
                        _faceCount = uint.Parse(lineParts[2]);
                        break;
                }
            }
        }

        private void ReadVertices()
        {
            for (var i = 0; i < _vertexCount; i++)
            {
                _vertices.Add(ReadVertex());
            }
        }

        /// <summary>
        /// Each face record is 13 bytes: a count byte followed by three Int32 vertex indices.
        /// </summary>
        private void ReadFaces()
        {
            for (var i = 0; i < _faceCount; i++)
            {
                var face = ReadFace(); // Color
                // The first face of a color gives its own list to the dictionary, and later faces
                // of that color append to that list.
                if (_indices.ContainsKey(face.Key))
                {
                    _indices[face.Key].AddRange(face.Value);
                }
                else
                {
                    _indices.Add(face.Key, face.Value);
                }
            }
        }

        /// <summary>
        /// For each color group, indices are renumbered in order of first appearance. The group [7,
        /// 2, 7, 9] becomes indices [0, 1, 0, 2] with oldLookup {0:7, 1:2, 2:9}, and the positions
        /// of vertices 7, 2 and 9 are copied in that order. Vertex colors are dropped, and the
        /// group color becomes the material.
        /// </summary>
        private List<Mesh> GenerateMeshes()
        {
            List<Mesh> result = new List<Mesh>();
            foreach (var indexSet in _indices)
            {
                List<int> indices = new List<int>();
                var remappedLookup = new Dictionary<int, int>();
                var oldLookup = new Dictionary<int, int>();
                List<Vector3> vertices = new List<Vector3>();
                foreach (var index in indexSet.Value)
                {
                    if (!remappedLookup.ContainsKey(index))
                    {
                        // oldLookup maps each new index back to its source index. Both
                        // dictionaries gain an entry together, so their Count is the next new
                        // index.
                        oldLookup[oldLookup.Count] = index;
                        remappedLookup[index] = remappedLookup.Count;
                    }
                    indices.Add(remappedLookup[index]);
                }
                for (var i = 0; i < oldLookup.Count; i++)
                {
                    vertices.Add(_vertices[oldLookup[i]].Position);
                }
                var mesh = new Mesh(vertices, indices, MaterialFromColor(indexSet.Key));
                result.Add(mesh);
            }
            return result;
        }

        /// <summary>
        /// Collects bytes up to a line feed (byte 10), excluding it, and decodes them as UTF-8.
        /// Only byte 10 ends a line, so a carriage return before it stays in the string. Running
        /// past the end of the stream throws EndOfStreamException.
        /// </summary>
        private string ReadHeaderString()
        {
            List<byte> lineBytes = new List<byte>();
            var byteRead = _reader.ReadByte();
            while (byteRead != 10) // Line feed
            {
                lineBytes.Add(byteRead);
                byteRead = _reader.ReadByte();
            }

            return System.Text.Encoding.UTF8.GetString(lineBytes.ToArray());
        }

        /// <summary>
        /// Each vertex record is 15 bytes: three little-endian floats for X, Y and Z, then one byte
        /// each for red, green and blue.
        /// </summary>
        private ColoredVertex ReadVertex()
        {
            var x = _reader.ReadSingle();
            var y = _reader.ReadSingle();
            var z = _reader.ReadSingle();

            Vector3 point = new Vector3(x, y, z);

            var r = _reader.ReadByte();
            var g = _reader.ReadByte();
            var b = _reader.ReadByte();
            var color = new Tuple<byte, byte, byte>(r, g, b);

            return new ColoredVertex { Position = point, Color = color };
        }

        private KeyValuePair<Tuple<byte, byte, byte>, List<int>> ReadFace()
        {
            // Only a count of 3 is accepted; any other value aborts the whole read.
            var indexCount = (int)_reader.ReadChar();
            if (indexCount != 3)
            {
                throw new Exception("Invalid face");
            }
            List<int> indices = new List<int>();
            for (int i = 0; i < indexCount; ++i)
            {
                indices.Add(_reader.ReadInt32());
            }

            // The face's color is the color of its last vertex. An index beyond the vertex list
            // throws here.
            return new KeyValuePair<Tuple<byte, byte, byte>, List<int>>(_vertices[indices.Last()].Color, indices);
        }

        private MaterialProperties MaterialFromColor(Tuple<byte,byte,byte> color)
        {
            var r = color.Item1;
            var g = color.Item2;
            var b = color.Item3;
            
            // Diffuse comes from the face color, and specular is always white.
            return new MaterialProperties
            {
                Diffuse = Color.FromRgb(r, g, b),
                Specular = Colors.White
            };
        }
    }
}
