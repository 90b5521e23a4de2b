/*
 * Turns off the ANSI quick search and advanced workpiece options for the Fenvito brand, inheriting
 * every other feature setting from DefaultFeatures.
 */
using MiviNor.Brands.Remote;

namespace MiviNor.Brands.Fenvito
{
    public class FenvitoFeatures : DefaultFeatures
    {
        public override bool DisplayANSIQuickSearch
        {
            get
            {
                return false;
            }
        }

        public override bool DisplayAdvancedWorkpieceOptions
        {
            get
            {
                return false;
            }
        }
    }
}
