/*
 * Overrides three catalog feature flags for this brand: ANSI quick search and advanced workpiece
 * options are hidden, and alternate workpiece is shown.
 */
using MiviNor.Brands.Remote;

namespace MiviNor.Brands.Destiny
{
    public class DestinyFeatures : DefaultFeatures
    {
        public override bool DisplayANSIQuickSearch { get { return false; } }
        public override bool DisplayAlternateWorkpiece { get { return true; } }
        public override bool DisplayAdvancedWorkpieceOptions { get { return false; } }
    }
}
