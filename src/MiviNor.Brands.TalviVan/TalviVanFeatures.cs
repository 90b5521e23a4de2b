/*
 * Feature flags for the TalviVan brand catalog, which inherit DefaultFeatures and switch off two
 * of its options.
 */
using MiviNor.Enumerations.Enum;
using MiviNor.Brands.Remote;
using MiviNor.Brands.Remote.ToolProductTree;


namespace MiviNor.Brands.TalviVan
{
    public class TalviVanFeatures : DefaultFeatures
    {
        /// <summary>
        /// Hides the ANSI quick search for this brand.
        /// </summary>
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
