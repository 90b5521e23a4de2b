/*
 * Holds path prefixes for bundled icons and desktop image resources, which the helpers combine
 * into icon paths.
 */
namespace MiviNor.CommonMobile.Helpers
{
    public class Consts
    {
        public const string DesktopIcons = "/Icons/FromDesktop/";
        private const string DesktopIconsWithoutStartingSlash = "Icons/FromDesktop/";
        public const string Icons = "/Icons/";
        public const string DesktopImageResourceUrl = "/MiviNorClientImageResources;component/";

        public static string GetDesktopIconPath(string imageFileName)
        {
            // Only the file name is lowercased, and a null name throws.
            return DesktopIcons + imageFileName.ToLower();
        }
    }
}
