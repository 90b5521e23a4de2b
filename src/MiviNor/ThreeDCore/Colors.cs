/*
 * Named colours, built on demand; White is opaque, with alpha 255.
 */
namespace MiviNor.ThreeDCore
{
    public static class Colors
    {
        public static Color White
        {
            get { return Color.FromRgb(255, 255, 255); }
        }
    }
}
