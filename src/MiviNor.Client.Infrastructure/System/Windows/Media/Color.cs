namespace System.Windows.Media
{
    /// <summary>
    /// Stands in for the WPF colour outside WPF: red, green, blue and alpha channels, as the mobile
    /// views read them.
    /// </summary>
    public class Color
    {
        public byte R { get; private set; }
        public byte G { get; private set; }
        public byte B { get; private set; }
        public byte Alpha { get; private set; }

        public static Color FromRgb(byte r, byte g, byte b)
        {
            return new Color { R = r, G = g, B = b, Alpha = 255 };
        }
    }
}
