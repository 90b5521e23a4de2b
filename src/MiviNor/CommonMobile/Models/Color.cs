/*
 * Defines an RGBA colour value with named presets, each built through FromRgb. Its properties can
 * be set only inside the struct, so a value never changes after it is created.
 */
namespace MiviNor.CommonMobile.Models
{
    public struct Color
    {
        public byte R { get; private set; }
        public byte G { get; private set; }
        public byte B { get; private set; }
        /// <summary>
        /// Alpha 255 is fully opaque and 0 is fully transparent.
        /// </summary>
        public byte Alpha { get; private set; }

        /// <summary>
        /// Presets are properties, so each access builds a fresh value.
        /// </summary>
        public static Color SteelMaterial
        {
            get { return FromRgb(0x00, 0xb0, 0xf0); }
        }

        public static Color Yellow
        {
            get { return FromRgb(0xff, 0xff, 0x00); }
        }

        public static Color CastIron
        {
            get { return FromRgb(0xff, 0x50, 0x50); }
        }

        public static Color NonFerrous
        {
            get { return FromRgb(0x00, 0xb0, 0x50); }
        }

        public static Color HighTempAlloys
        {
            get { return FromRgb(0xff, 0xc0, 0x00); }
        }

        public static Color Hardened
        {
            get { return FromRgb(0xbf, 0xbf, 0xbf); }
        }

        public static Color CFRPMaterials
        {
            get { return FromRgb(0x83, 0x32, 0x21); }
        }

        /// <summary>
        /// Unlike the property presets, this is a public static field that is set once when the
        /// type initialises.
        /// </summary>
        public static Color OMaterials = FromRgb(0x70, 0x71, 0x72);

        public static Color White
        {
            get
            {
                return FromRgb(255, 255, 255);
            }
        }

        public static Color Black
        {
            get { return FromRgb(0, 0, 0); }
        }

        public static Color Transparent
        {
            // This is the only preset with alpha below 255.
            get { return FromRgb(0, 0, 0, 0); }
        }

        public static Color Gray
        {
            get { return FromRgb(128, 128, 128); }
        }

        public static Color LightGray
        {
            get { return FromRgb(211, 211, 211); }
        }

        public static Color Red
        {
            get { return FromRgb(255, 0, 0); }
        }

        public static Color OrangeRed
        {
            get { return FromRgb(255, 69, 0); }
        }

        public static Color Blue
        {
            get { return FromRgb(0, 0, 255); }
        }

        public static Color Sienna
        {
            get { return FromRgb(160, 82, 45); }
        }

        public static Color WhiteSmoke
        {
            get { return FromRgb(245, 245, 245); }
        }

        public static Color DarkGray
        {
            get { return FromRgb(169, 169, 169); }
        }

        /// <summary>
        /// Alpha defaults to 255, which is opaque. The private setters can be used here because the
        /// initializer runs inside the struct.
        /// </summary>
        public static Color FromRgb(byte r, byte g, byte b, byte alpha = 255)
        {
            return new Color() { R = r, G = g, B = b, Alpha = alpha };
        }
    }
}
