/*
 * Holds one GL program handle and its two shader handles. The constructor compiles both shaders
 * and attaches them, then AddAttribute, Link and Use follow in that order. Link reports only the
 * link status; the three log methods return the program and shader info logs for finding out why
 * it failed.
 */
using System.Collections.Generic;
using OpenTK.Graphics.ES20;

namespace MiviNor.ThreeDCore
{
    /// <summary>
    /// An OpenGL ES 2.0 program built from the Background shaders or the Model shaders. Attributes
    /// are bound to locations in the order they are added, so add them before Link.
    /// </summary>
    class GLProgram
    {
        private readonly int _program;
        private readonly int _vertexShader;
        private readonly int _fragmentShader;
        private readonly List<string> _attributes = new List<string>();

        public GLProgram(bool background)
        {
            _program = GL.CreateProgram();
            _vertexShader = CompileShader(ShaderType.VertexShader, background ? Shaders.Background.Vertex : Shaders.Model.Vertex);
            _fragmentShader = CompileShader(ShaderType.FragmentShader, background ? Shaders.Background.Fragment : Shaders.Model.Fragment);
            GL.AttachShader(_program, _vertexShader);
            GL.AttachShader(_program, _fragmentShader);
        }

        private static int CompileShader(ShaderType type, string source)
        {
            var shader = GL.CreateShader(type);
            GL.ShaderSource(shader, source);
            GL.CompileShader(shader);
            return shader;
        }

        public void AddAttribute(string name)
        {
            // Duplicate names are ignored, so each name keeps its first location and locations
            // stay consecutive.
            if (_attributes.Contains(name)) return;
            _attributes.Add(name);
            // The location is the list index: the first name added gets 0, the second gets 1, and
            // so on.
            GL.BindAttribLocation(_program, _attributes.Count - 1, name);
        }

        public bool Link()
        {
            GL.LinkProgram(_program);
            int status;
            GL.GetProgram(_program, GetProgramParameterName.LinkStatus, out status);
            // A LinkStatus of zero means linking failed.
            return status != 0;
        }

        public void Use()
        {
            GL.UseProgram(_program);
        }

        public int GetAttributeIndex(string name)
        {
            // This equals the bound location, or -1 for a name that was never added, as
            // List.IndexOf returns.
            return _attributes.IndexOf(name);
        }

        public int GetUniformIndex(string name)
        {
            // Queries GL on each call; uniform locations exist only after a successful Link.
            return GL.GetUniformLocation(_program, name);
        }

        public string ProgramLog()
        {
            return GL.GetProgramInfoLog(_program);
        }

        public string VertexShaderLog()
        {
            return GL.GetShaderInfoLog(_vertexShader);
        }

        public string FragmentShaderLog()
        {
            return GL.GetShaderInfoLog(_fragmentShader);
        }
    }
}
