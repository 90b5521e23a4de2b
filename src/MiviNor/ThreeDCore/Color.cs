using OpenTK;

namespace MiviNor.ThreeDCore
{
    /// <summary>
    /// An RGBA colour of byte channels for mesh materials; the default value is transparent black.
    /// </summary>
    public struct Color
    {
        public byte A { get; private set; }
        public byte R { get; private set; }
        public byte G { get; private set; }
        public byte B { get; private set; }

        public static Color FromArgb(byte a, byte r, byte g, byte b)
        {
            return new Color { A = a, R = r, G = g, B = b };
        }

        public static Color FromRgb(byte r, byte g, byte b)
        {
            return FromArgb(255, r, g, b);
        }

        /// <summary>
        /// Channels scaled to 0..1 in the order the shaders take them: red, green, blue, alpha.
        /// </summary>
        public Vector4 ToVector4()
        {
            return new Vector4(R / 255f, G / 255f, B / 255f, A / 255f);
        }
    }
}
