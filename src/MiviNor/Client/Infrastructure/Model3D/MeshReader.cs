/*
 * Loads a binary little-endian PLY file whose triangles each name a material, and returns one mesh
 * per material id. Read runs ReadHeader, ReadVertices, ReadFaces, ReadMaterials and GenerateMeshes
 * in that order on the shared _reader, because the binary sections follow one another with no
 * markers between them. Faces are grouped by material id in _indices. The material table is read
 * after all faces, and GenerateMeshes renumbers each group's indices so each mesh holds only the
 * positions it uses. The collections are never cleared, so each file needs a fresh instance.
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
    public class MeshReader
    {
        private readonly List<Vector3> _vertices = new List<Vector3>();
        /// <summary>
        /// Triangle corner indices keyed by material id, three entries per face, in file order.
        /// </summary>
        private readonly Dictionary<int, List<int>> _indices = new Dictionary<int, List<int>>();
        /// <summary>
        /// Material table filled by ReadMaterials; a material's position in this list is the id
        /// that faces refer to.
        /// </summary>
        private readonly List<MaterialProperties> _materials = new List<MaterialProperties>();

        private BinaryReader _reader;
        private uint _vertexCount;
        private uint _faceCount;
        private uint _materialCount;

        /// <summary>
        /// Returns null for a missing or empty file. Otherwise every failure is wrapped in an
        /// Exception that names the path and keeps the original as its inner exception.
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
                using (var file = File.Open(path, FileMode.Open, FileAccess.Read))
                using (_reader = new BinaryReader(file))
                {
                    if (_reader.BaseStream.Length == 0)
                    {
                        return null;
                    }

                    ReadHeader();
                    ReadVertices();
                    ReadFaces();
                    ReadMaterials();
                    meshes = GenerateMeshes();
                }
            }
            catch (Exception e)
            {
                // When GenerateMeshes did not complete, meshes is still null, so the error is
                // passed on to the caller with its cause.
                if (meshes != null && meshes.Any())
                {
                    return meshes;
                }
                throw new Exception(string.Format("Error reading {0} - {1}", path, e.Message), e);
            }

            return meshes;
        }

        /// <summary>
        /// Counts come only from "element vertex", "element face" and "element material" lines. A
        /// section with no element line keeps a count of zero and is read as empty.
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
                        _vertexCount = uint.Parse(lineParts[2]);
                        break;
                    case "face":
                        _faceCount = uint.Parse(lineParts[2]);
                        break;
                    case "material":
                        _materialCount = uint.Parse(lineParts[2]);
                        break;
                }
            }
        }

        /// <summary>
        /// Each vertex record is 12 bytes: three little-endian floats.
        /// </summary>
        private void ReadVertices()
        {
            for (var i = 0; i < _vertexCount; i++)
            {
                _vertices.Add(ReadPoint3());
            }
        }

        /// <summary>
        /// Faces are 17-byte records: a count byte, three Int32 indices and an Int32 material id.
        /// The first face of an id gives its list to the dictionary, and later faces with that id
        /// append to it.
        /// </summary>
        private void ReadFaces()
        {
            for (var i = 0; i < _faceCount; i++)
            {
                var face = ReadFace();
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
        /// Each material is 16 bytes: four colors of four bytes each. C# evaluates object
        /// initializers in written order, so the colors are read as ambient, diffuse, emissive,
        /// then specular. Reordering the assignments would change which bytes go to which color.
        /// </summary>
        private void ReadMaterials()
        {
            for (var i = 0; i < _materialCount; i++)
            {
                var material = new MaterialProperties()
                {
                    Amibient = ReadMaterialColor(),
                    Diffuse = ReadMaterialColor(),
                    Emissive = ReadMaterialColor(),
                    Specular = ReadMaterialColor()
                };

                _materials.Add(material);
            }
        }

        /// <summary>
        /// Example: the group [4, 4, 1] for material 2 becomes indices [0, 0, 1] over the positions
        /// of vertices 4 and 1, paired with _materials[2].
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
                        // oldLookup is the reverse of remappedLookup. Both gain an entry together,
                        // so Count is the next compact index.
                        oldLookup[oldLookup.Count] = index;
                        remappedLookup[index] = remappedLookup.Count;
                    }
                    indices.Add(remappedLookup[index]);
                }
                for (var i = 0; i < oldLookup.Count; i++)
                {
                    vertices.Add(_vertices[oldLookup[i]]);
                }
                // The material id is used directly as an index into the material table. An id
                // outside the table throws, and the catch block passes that on to the caller.
                var mesh = new Mesh(vertices, indices, _materials[indexSet.Key]);
                result.Add(mesh);
            }
            return result;
        }

        /// <summary>
        /// Reads bytes up to a line feed (byte 10), excluding it, and decodes them as UTF-8.
        /// Running off the end of the stream throws, and Read reports the error.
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

        private Vector3 ReadPoint3()
        {
            var x = _reader.ReadSingle();
            var y = _reader.ReadSingle();
            var z = _reader.ReadSingle();

            return new Vector3(x, y, z);
        }

        private KeyValuePair<int, List<int>> ReadFace()
        {
            // Only a count of 3 passes. For that value, ReadChar consumes a single byte.
            var indexCount = (int)_reader.ReadChar();
            if (indexCount != 3)
            {
                throw new Exception("Invalid face");
            }
            var indices = new List<int>();
            for (int i = 0; i < indexCount; i++)
            {
                indices.Add(_reader.ReadInt32());
            }
            // The material id follows the indices. It is not checked here, only when
            // GenerateMeshes looks it up.
            var materialId = _reader.ReadInt32();
    
            return new KeyValuePair<int, List<int>>(materialId, indices);
        }

        /// <summary>
        /// Bytes are stored red, green, blue, alpha, but FromArgb takes alpha first. For example,
        /// the bytes 255, 0, 0, 128 give red with alpha 128.
        /// </summary>
        private Color ReadMaterialColor()
        {
            var r = _reader.ReadByte();
            var g = _reader.ReadByte();
            var b = _reader.ReadByte();
            var a = _reader.ReadByte();

            return Color.FromArgb(a, r, g, b);
        }

    }
}
