/*
 * Holds a pass-through GLSL shader pair for the background: positions are used as given, and each
 * vertex color is interpolated and written unchanged.
 */
namespace MiviNor.ThreeDCore
{
    static partial class Shaders
    {
        public static class Background
        {
            public const string Vertex = @"
attribute vec4 position;
attribute vec4 color;

varying vec4 fragmentColor;

void main(void)
{
   fragmentColor = color;
   gl_Position = position;
}
";
            public const string Fragment = @"
precision mediump float;
uniform vec4 vColor;

varying vec4 fragmentColor;

void main (void)
{
    gl_FragColor = fragmentColor;
}
";
        }
    }
}
