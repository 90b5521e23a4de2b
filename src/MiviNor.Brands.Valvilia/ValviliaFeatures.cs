/*
 * Turns on callout tag property adjustment and catalog number hyperlinks, and turns off advanced
 * workpiece options; every other feature keeps its default.
 */
using MiviNor.Brands.Remote;

namespace MiviNor.Brands.Valvilia
{
    public class ValviliaFeatures : DefaultFeatures
    {
        public override bool AdjustCalloutTagProperties
        {
            get { return true; }
        }

        public override bool DisplayAdvancedWorkpieceOptions
        {
            get { return false; }
        }

        public override bool CanHyperlinkCatalogNumber
        {
            get { return true; }
        }
    }
}
