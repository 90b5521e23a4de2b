/*
 * Overrides a set of default catalog feature flags for one brand. It turns on callout tag
 * adjustment and display of undefined item groups, hides advanced workpiece options and ANSI quick
 * search, and forces metric units. It also relabels the catalog number column. Every getter
 * returns a fixed value.
 */
using MiviNor.Brands.Remote;
using MiviNor.Enumerations.Constants;
using MiviNor.Common.ClientLocalizableResources;

namespace MiviNor.Brands.ZenneLia
{
    public class ZenneLiaFeatures : DefaultFeatures
    {
        public override bool AdjustCalloutTagProperties
        {
            get
            {
                return true;
            }
        }
        public override bool DisplayUndefinedItemGroups
        {
            get
            {
                return true;
            }
        }
        public override bool DisplayAdvancedWorkpieceOptions
        {
            get
            {
                return false;
            }
        }
        public override Units UnitOverride
        {
            get
            {
                return Units.Metric;
            }
        }
        public override string CatalogNumberColumnHeader
        {
            get
            {
                // The header text is read from the localizable resource class rather than written
                // as a literal string.
                return Resource.Designation;
            }
        }
        public override bool DisplayANSIQuickSearch
        {
            get
            {
                return false;
            }
        }
    }
}
