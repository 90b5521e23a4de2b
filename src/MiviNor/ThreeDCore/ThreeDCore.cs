/*
 * Renders STL models with OpenGL ES 2.0 in front of a gradient background and keeps the camera
 * state that the public methods change. Setup must run first on the GL thread: it links a lit
 * program and a background program, looks up their attribute and uniform locations and uploads the
 * background quad. LoadStl reads meshes, computes their normals, uploads a position, normal and
 * index buffer for each, then centres the model and derives a fit-to-view scale. Draw composes
 * centring, zoom, accumulated rotation and camera into the matrices used for every mesh.
 * ResetCameraView, Rotate, Scale, Translate and the Aspect setter only change fields that Draw
 * reads on its next call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MiviNor.Client.Infrastructure.Model3D;

using OpenTK;
using OpenTK.Graphics.ES20;
using Math = System.Math;

namespace MiviNor.ThreeDCore
{
    public abstract class ThreeDCore
    {
        private GLProgram _program;
        private GLProgram _programBackground;

        /// <summary>
        /// Attribute and uniform locations filled in by Setup after linking; they stay zero if
        /// linking fails.
        /// </summary>
        private int _vertexPosAttribute;
        private int _vertexNormAttribute;

        private int _matrixMv;
        private int _matrixMvp;
        private int _matrixNorm;

        private int _ambientColor;
        private int _diffuseColor;
        private int _specularColor;

        private int _specularPower;

        /// <summary>
        /// Uniform locations for the four light positions, in the same order as the Lights array.
        /// </summary>
        private int[] _lightPositions;
        private int _lightColor;

        private int _backgroundPositionAttribute;
        private int _backgroundColorAttribute;

        /// <summary>
        /// User zoom factor, changed by Scale and reset to 1 by ResetCameraView.
        /// </summary>
        private float _scale = 1f;
        private float _aspect = 1f;
        /// <summary>
        /// Fit-to-view factor recomputed by UpdateBaseScale from the model extents and the aspect
        /// ratio.
        /// </summary>
        private float _baseScaleForAspect = BaseScale;
        /// <summary>
        /// Half-extents written by LoadStl; they stay 1 until a model has been loaded.
        /// </summary>
        private float _modelMaxWidth = 1f;
        private float _modelMaxHeight = 1f;

        private Matrix4 _camera;
        private List<Vbo> _objectBuffers = new List<Vbo>();

        private const float Shininess = 2f;

        private static readonly Vector4 LightColor = new Vector4(0.41f, 0.41f, 0.41f, 1);
        /// <summary>
        /// Light positions with w = 1; Draw transforms them by the model-view matrix every frame.
        /// </summary>
        private static Vector4[] Lights = new[]
        {
            new Vector4(-100, -400, 100, 1),
            new Vector4(100, -100, -100, 1),
            new Vector4(-100, 100, 100, 1),
            new Vector4(100, 400, -100, 1)
        };

        private const float InitialRotationAngle = -(float)Math.PI / 9;
        private const float BaseScale = 0.5f;

        /// <summary>
        /// Draw skips model rendering while this is false, including while LoadStl is awaiting the
        /// file read.
        /// </summary>
        private bool _isModelLoaded;

        private int _backgroundVertices;
        private int _backgroundColors;
        private Matrix4 _initialTranslation = Matrix4.Identity;
        /// <summary>
        /// Rotations collected from ResetCameraView and Rotate, applied between the zoom and the
        /// camera in Draw.
        /// </summary>
        private Matrix4 _rotationAccumulator;

        protected ThreeDCore()
        {
            // Sets _camera and _rotationAccumulator so that Draw has valid matrices before any
            // other call.
            ResetCameraView(CameraAngle.Default);
        }

        protected abstract void StopAnimation();

        private static void EnableGl()
        {
            GL.Enable(EnableCap.DepthTest);
            GL.Enable(EnableCap.CullFace);
            GL.Enable(EnableCap.Blend);
        }

        private static void DisableGl()
        {
            GL.Disable(EnableCap.DepthTest);
            GL.Disable(EnableCap.CullFace);
            GL.Disable(EnableCap.Blend);
        }

        public float Aspect
        {
            set
            {
                // Values under 0.01, including zero and negative ones, are ignored and the
                // previous aspect stays in force, which keeps the division in UpdateBaseScale
                // finite.
                if (value < 0.01f) return;
                _aspect = value;
                UpdateBaseScale();
            }
        }

        public void Setup()
        {
            _program = new GLProgram(false);
            _programBackground = new GLProgram(true);
            // The attribute names are added before Link is called; their indices are read only
            // after a successful link.
            _programBackground.AddAttribute("position");
            _programBackground.AddAttribute("color");

            _program.AddAttribute("vertexPos");
            _program.AddAttribute("vertexNorm");
            
            
            // On failure the logs of both programs are printed and rendering is stopped; the
            // background buffers and all locations are then left unset, and Draw relies on the
            // null-conditional calls.
            if (!_program.Link() || !_programBackground.Link())
            {
                Console.WriteLine("Link failed.");
                Console.WriteLine("Program Log: \n {0} \n {1}", _program.ProgramLog(), _programBackground.ProgramLog());
                Console.WriteLine("Fragment Log: \n {0} \n {1}", _program.FragmentShaderLog(), _programBackground.FragmentShaderLog());
                Console.WriteLine("Vertex Log: \n {0} \n {1}", _program.VertexShaderLog(), _programBackground.VertexShaderLog());

                StopAnimation();
                _program = null;
                return;
            }

            _backgroundPositionAttribute = _programBackground.GetAttributeIndex("position");
            _backgroundColorAttribute = _programBackground.GetAttributeIndex("color");

            // Four corners of a quad written directly in x, y, z, drawn later as a triangle strip.
            var points = new float[] { -1, 1, 0, 1, 1, 0, -1, -1, 0, 1, -1, 0 };//positive z is towards look eye!
            // Three floats per corner: the top two corners are white and the bottom two are 0.7
            // grey, giving a vertical gradient.
            var colors = new[] { 1, 1, 1, 1, 1, 1, .7f, .7f, .7f, .7f, .7f, .7f};
            GL.GenBuffers(1, out _backgroundVertices);
            GL.BindBuffer(BufferTarget.ArrayBuffer, _backgroundVertices);
            // Byte size is the float count times 4, e.g. 12 floats give 48 bytes.
            GL.BufferData(BufferTarget.ArrayBuffer, (IntPtr)(points.Length * 4), points, BufferUsage.StaticDraw);
            GL.BindBuffer(BufferTarget.ArrayBuffer, 0);
            GL.GenBuffers(1, out _backgroundColors);
            GL.BindBuffer(BufferTarget.ArrayBuffer, _backgroundColors);
            GL.BufferData(BufferTarget.ArrayBuffer, (IntPtr)(colors.Length * 4), colors, BufferUsage.StaticDraw);
            GL.BindBuffer(BufferTarget.ArrayBuffer, 0);
            
            _vertexPosAttribute = _program.GetAttributeIndex("vertexPos");
            _matrixMvp = _program.GetUniformIndex("matrixMvp");

            _vertexNormAttribute = _program.GetAttributeIndex("vertexNorm");
            _matrixMv = _program.GetUniformIndex("matrixMv");

            _ambientColor = _program.GetUniformIndex("ambientColor");
            _diffuseColor = _program.GetUniformIndex("diffuseColor");
            _specularColor = _program.GetUniformIndex("specularColor");
            _specularPower = _program.GetUniformIndex("specularPower");
            _matrixNorm = _program.GetUniformIndex("matrixNorm");

            _lightPositions = new[]
            {
                _program.GetUniformIndex("lightPosition1"),
                _program.GetUniformIndex("lightPosition2"),
                _program.GetUniformIndex("lightPosition3"),
                _program.GetUniformIndex("lightPosition4")
            };

            _lightColor = _program.GetUniformIndex("lightColor");

            EnableGl();
            // Source One with destination Zero replaces the framebuffer colour, so blending is
            // enabled but output stays opaque.
            GL.BlendFunc(BlendingFactorSrc.One, BlendingFactorDest.Zero);
        }

        public void Draw()
        {
            GL.Clear(ClearBufferMask.ColorBufferBit | ClearBufferMask.DepthBufferBit);
            GL.ClearColor(1, 1, 1, 1);

            // Depth test, culling and blending are off for the background, so the quad neither
            // hides nor clips the model drawn after it.
            DisableGl();
            _programBackground?.Use();
            GL.BindBuffer(BufferTarget.ArrayBuffer, 0);
            GL.BindBuffer(BufferTarget.ElementArrayBuffer, 0);
            GL.EnableVertexAttribArray(_backgroundPositionAttribute);
            GL.BindBuffer(BufferTarget.ArrayBuffer, _backgroundVertices);
            GL.VertexAttribPointer(_backgroundPositionAttribute, 3, VertexAttribPointerType.Float, false, 0, IntPtr.Zero);

            GL.EnableVertexAttribArray(_backgroundColorAttribute);
            GL.BindBuffer(BufferTarget.ArrayBuffer, _backgroundColors);
            GL.VertexAttribPointer(_backgroundColorAttribute, 3, VertexAttribPointerType.Float, false, 0, IntPtr.Zero);

            // Four vertices in a strip make two triangles covering the whole quad.
            GL.DrawArrays(BeginMode.TriangleStrip, 0, 4);
            GL.BindBuffer(BufferTarget.ArrayBuffer, 0);
            GL.BindBuffer(BufferTarget.ElementArrayBuffer, 0);
            GL.DisableVertexAttribArray(_backgroundPositionAttribute);
            GL.DisableVertexAttribArray(_backgroundColorAttribute);

            if (!_isModelLoaded) return;

            EnableGl();
            _program?.Use();
            GL.Uniform1(_specularPower, Shininess);
            GL.Uniform4(_lightColor, LightColor);

            // OpenTK multiplies row vectors from the left, so the zoom is applied first, then the
            // rotation, then the camera.
            var modelView = Matrix4.Scale(_scale * _baseScaleForAspect) * _rotationAccumulator * _camera;
            // Putting the centring translation first makes rotation and zoom act around the middle
            // of the model's bounding box.
            var finalM = _initialTranslation * modelView;

            // Normals are transformed by the inverse transpose of the model-view matrix so they
            // stay perpendicular to surfaces under non-uniform transforms.
            var transposeMv = Matrix4.Transpose(finalM);
            transposeMv.Invert();

            // The orthographic volume is _aspect wide and 1 tall, with depth from -10 to 10.
            var finalMvp = finalM * Matrix4.CreateOrthographic(_aspect, 1, -10, 10);

            GL.UniformMatrix4(_matrixMv, false, ref finalM);
            GL.UniformMatrix4(_matrixNorm, false, ref transposeMv);
            GL.UniformMatrix4(_matrixMvp, false, ref finalMvp);

            for (int i = 0; i < 4; i++)
            {
                // The lights use modelView, which leaves out the centring translation, so they
                // rotate and zoom together with the model.
                var light = new Vector3(Vector4.Transform(Lights[i], modelView));
                GL.Uniform3(_lightPositions[i], ref light);
            }

            GL.EnableVertexAttribArray(_vertexPosAttribute);
            GL.EnableVertexAttribArray(_vertexNormAttribute);

            foreach (var buffer in _objectBuffers)
            {
                // Each mesh sets its own ambient, diffuse and specular colours before its draw
                // call.
                GL.Uniform4(_ambientColor, buffer.Material.ambientMat);
                GL.Uniform4(_diffuseColor, buffer.Material.diffuseMat);
                GL.Uniform4(_specularColor, buffer.Material.specMat);

                GL.BindBuffer(BufferTarget.ArrayBuffer, 0);
                GL.BindBuffer(BufferTarget.ElementArrayBuffer, 0);

                GL.BindBuffer(BufferTarget.ArrayBuffer, buffer.NormalBufferId);
                GL.VertexAttribPointer(_vertexNormAttribute, 3, VertexAttribPointerType.Float, false, 0, IntPtr.Zero);
                GL.BindBuffer(BufferTarget.ArrayBuffer, buffer.VertexBufferId);
                GL.VertexAttribPointer(_vertexPosAttribute, 3, VertexAttribPointerType.Float, false, 0, IntPtr.Zero);

                GL.BindBuffer(BufferTarget.ElementArrayBuffer, buffer.IndexBufferId);
                // Indices are read as 16-bit values, matching the ushort array that LoadStl
                // uploads.
                GL.DrawElements(BeginMode.Triangles, buffer.IndicesCount, DrawElementsType.UnsignedShort, IntPtr.Zero);
            }

            GL.BindBuffer(BufferTarget.ArrayBuffer, 0);
            GL.BindBuffer(BufferTarget.ElementArrayBuffer, 0);

            GL.DisableVertexAttribArray(_vertexPosAttribute);
            GL.DisableVertexAttribArray(_vertexNormAttribute);
        }

        public void Translate(float x, float y, float z)
        {
            // Multiplies onto the existing camera matrix, so translations add up across calls
            // until ResetCameraView rebuilds _camera.
            _camera = Matrix4.Mult(Matrix4.CreateTranslation(x, y, z), _camera);
        }

        /// <summary>
        /// GL buffer names and index count for one uploaded mesh, together with its material
        /// colours.
        /// </summary>
        private struct Vbo
        {
            public int IndicesCount;
            public int VertexBufferId;
            public int NormalBufferId;
            public int IndexBufferId;
            public MaterialDefinition Material;
        }

        struct MaterialDefinition
        {
            public Vector4 ambientMat;
            public Vector4 diffuseMat;
            public Vector4 emissiveMat;
            public Vector4 specMat;
        }

        static Matrix4 CreateInitialRotationMatrix()
        {
            return Matrix4.CreateRotationX(InitialRotationAngle);
        }

        public void ResetCameraView(CameraAngle resetTo)
        {
            // Camera sits at (0, -1, 0) looking at the origin with +Z as up.
            _camera = Matrix4.LookAt(new Vector3(0, -1, 0), new Vector3(0, 0, 0), Vector3.UnitZ);

            if (resetTo == CameraAngle.Default)
            {
                // Custom default camera angle:
                _rotationAccumulator = CreateInitialRotationMatrix();
            }
            else
            {
                _rotationAccumulator = Matrix4.Identity;
                switch (resetTo)
                {
                    case CameraAngle.Front:
                        break;
                    case CameraAngle.Back:
                        Rotate(0, (float)Math.PI, 0);
                        break;
                    case CameraAngle.Left:
                        Rotate(0, (float)Math.PI / 2, 0);
                        break;
                    case CameraAngle.Right:
                        Rotate(0, -(float)Math.PI / 2, 0);
                        break;
                    case CameraAngle.Top:
                        Rotate((float)Math.PI / 2, 0, 0);
                        break;
                    case CameraAngle.Bottom:
                        Rotate(-(float)Math.PI / 2, 0, 0);
                        break;
                    case CameraAngle.Isometric:
                        // Default axis angle to match coordinates orientation:
                        Rotate(0, (float)Math.PI / 4, 0);
                        // Rotate 35.264 degrees
                        Rotate(0.6154729f, 0, 0);
                        break;
                    default:
                        // Thrown before _scale is reset; _rotationAccumulator has already been set
                        // to identity at this point.
                        throw new ArgumentException(@"Unknown CameraAngle!");
                }
            }
            // Every reset also discards the user zoom.
            _scale = 1f;
        }

        public void Rotate(float angleX, float angleY, float angleZ)
        {
            // Each call multiplies onto the right of the stored rotations in order X, Z, Y; the
            // second argument drives the Z-axis rotation and the third drives the Y-axis rotation.
            _rotationAccumulator = Matrix4.Mult(_rotationAccumulator, Matrix4.CreateRotationX(angleX));
            _rotationAccumulator = Matrix4.Mult(_rotationAccumulator, Matrix4.CreateRotationY(angleZ));
            _rotationAccumulator = Matrix4.Mult(_rotationAccumulator, Matrix4.CreateRotationZ(angleY));
        }

        public void Scale(float s)
        {
            // Zoom in only while _scale is below 10 and zoom out only while it is above 0.1; one
            // step can overshoot, e.g. 9 × 2 gives 18, after which further zoom-in is ignored. s
            // == 1 changes nothing.
            if (s > 1 && _scale < 10)
                _scale *= s;

            if (s < 1 && _scale > 0.1f)
                _scale *= s;
        }

        public async Task LoadStl(string fileName)
        {
            // Hides the old model from Draw and frees its buffers before the asynchronous read
            // starts.
            _isModelLoaded = false;
            ClearModel();

            var colorReader = new ColorMeshReader();
            var meshes = await colorReader.Read(fileName);

            var max = new Vector3(float.MinValue, float.MinValue, float.MinValue);
            var min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
            var maxLengthVector = new Vector3();
            foreach (var mesh in meshes)
            {
                mesh.CalculateNormals();

                // Merges each mesh's bounding box and farthest vertex into totals for the whole
                // model.
                max = Vector3.ComponentMax(mesh.MaxVector, max);
                min = Vector3.ComponentMin(mesh.MinVector, min);
                if (mesh.MaxLength.LengthSquared > maxLengthVector.LengthSquared)
                    maxLengthVector = mesh.MaxLength;

                var newObject = new Vbo();
                
                // Convert.ToUInt16 throws OverflowException for any index above 65535 or below
                // zero, because Draw reads indices as 16-bit values.
                var indicesToUpload = mesh.Indices.Select(Convert.ToUInt16).ToArray();
                
                GL.GenBuffers(1, out newObject.NormalBufferId);
                GL.BindBuffer(BufferTarget.ArrayBuffer, newObject.NormalBufferId);
                var normalArray = mesh.Normals.ToArray();
                GL.BufferData(BufferTarget.ArrayBuffer, (IntPtr)(mesh.Normals.Count * Vector3.SizeInBytes), normalArray, BufferUsage.StaticDraw);
                int verify;
                // Reads back the size of the bound buffer and compares it with the expected byte
                // count; a mismatch aborts the load with ApplicationException.
                GL.GetBufferParameter(BufferTarget.ArrayBuffer, BufferParameterName.BufferSize, out verify);
                if (mesh.Normals.Count * Vector3.SizeInBytes != verify)
                    throw new ApplicationException("Normal array not uploaded correctly");
                GL.BindBuffer(BufferTarget.ArrayBuffer, 0);

                GL.GenBuffers(1, out newObject.VertexBufferId);
                GL.BindBuffer(BufferTarget.ArrayBuffer, newObject.VertexBufferId);
                var vertexArray = mesh.Vertices.ToArray();
                GL.BufferData(BufferTarget.ArrayBuffer, (IntPtr)(mesh.Vertices.Count * Vector3.SizeInBytes), vertexArray, BufferUsage.StaticDraw);
                GL.GetBufferParameter(BufferTarget.ArrayBuffer, BufferParameterName.BufferSize, out verify);
                if (mesh.Vertices.Count * Vector3.SizeInBytes != verify)
                    throw new ApplicationException("Vertex array not uploaded correctly");
                GL.BindBuffer(BufferTarget.ArrayBuffer, 0);

                GL.GenBuffers(1, out newObject.IndexBufferId);
                GL.BindBuffer(BufferTarget.ElementArrayBuffer, newObject.IndexBufferId);
                GL.BufferData(BufferTarget.ElementArrayBuffer, (IntPtr)(indicesToUpload.Length * sizeof(ushort)), indicesToUpload, BufferUsage.StaticDraw);
                GL.GetBufferParameter(BufferTarget.ElementArrayBuffer, BufferParameterName.BufferSize, out verify);
                if (mesh.Indices.Count * sizeof(ushort) != verify)
                    throw new ApplicationException("Index array not uploaded correctly");
                GL.BindBuffer(BufferTarget.ElementArrayBuffer, 0);

                newObject.IndicesCount = mesh.Indices.Count;
                newObject.Material = new MaterialDefinition
                {
                    ambientMat = mesh.Material.Amibient.ToVector4(),
                    diffuseMat = mesh.Material.Diffuse.ToVector4(),
                    emissiveMat = mesh.Material.Emissive.ToVector4(),
                    specMat = mesh.Material.Specular.ToVector4(),
                };

                _objectBuffers.Add(newObject);
            }

            GL.BindBuffer(BufferTarget.ArrayBuffer, 0);
            GL.BindBuffer(BufferTarget.ElementArrayBuffer, 0);

            // Centre of the combined bounding box, used both for the extents and for the centring
            // translation.
            var middle = new Vector3((min.X + max.X) / 2, (min.Y + max.Y) / 2, (min.Z + max.Z) / 2);

            // Subtracting the centre turns max into half-extents, which are then tilted by the
            // default view rotation.
            max = Vector3.Subtract(max, middle);
            max = Vector3.TransformPosition(max, CreateInitialRotationMatrix());
            
            // If the farthest vertex lies within the ellipse of the X and Y half-extents (with a
            // 1.1 margin), the larger half-extent is used; otherwise the XY diagonal. E.g.
            // half-extents (2, 1) with vertex (1, 0.5) give 0.25 + 0.25 = 0.5, so width 2;
            // otherwise √5 ≈ 2.236.
            var modelMaxWidth = CheckIfInside(maxLengthVector.X, maxLengthVector.Y, max.X, max.Y)
                ? Math.Max(max.X, max.Y)
                : max.Xy.Length;
            
            _modelMaxWidth = modelMaxWidth;
            // Height combines the Z half-extent with the width, e.g. width 2 and Z 1.5 give √6.25
            // = 2.5.
            _modelMaxHeight = (float) Math.Sqrt(max.Z*max.Z + modelMaxWidth*modelMaxWidth);

            UpdateBaseScale();
            
            // Moves the bounding-box centre to the origin; Draw applies this before everything
            // else.
            _initialTranslation = Matrix4.CreateTranslation(Vector3.Multiply(middle, -1f));
            
            // Set only once all buffers are uploaded; an exception earlier leaves the flag false.
            _isModelLoaded = true;
        }

        private void UpdateBaseScale()
        {
            const float heightMargin = 1.2f;
            // Height gets a 20% margin, and width is divided by the aspect to convert it to the
            // same units as height.
            var modelMaxHeight = _modelMaxHeight*heightMargin;
            var modelMaxWidth = _modelMaxWidth / _aspect;

            // The larger dimension fits half the view, e.g. width 2, height 1 and aspect 1 give
            // max(2, 1.2) = 2, so 0.5 / 2 = 0.25.
            _baseScaleForAspect = BaseScale / Math.Max(modelMaxWidth, modelMaxHeight);
        }

        private static bool CheckIfInside(float x, float y, float rx, float ry)
        {
            const float radiusMargin = 1.1f;
            // Ellipse test: the point (x, y) passes if its normalised squared distance is at most
            // 1.1.
            return x*x/(rx*rx) + y*y/(ry*ry) <= radiusMargin;
        }

        public void ClearModel()
        {
            var objectBuffers = _objectBuffers;
            // Swaps in an empty list before deleting, so Draw never iterates buffers that are
            // being deleted; the background buffers are left alone.
            _objectBuffers = new List<Vbo>();

            for (int i = 0, l = objectBuffers.Count; i < l; i++)
            {
                var buffer = objectBuffers[i];
                GL.DeleteBuffers(1, ref buffer.IndexBufferId);
                GL.DeleteBuffers(1, ref buffer.NormalBufferId);
                GL.DeleteBuffers(1, ref buffer.VertexBufferId);
            }
        }
    }
}
