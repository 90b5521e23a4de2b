/*
 * Sets the Talrodex brand's catalog feature switches as constant overrides of the defaults. It
 * turns on callout tag adjustment, icon borders, availability checks and unit toggling, and hides
 * advanced workpiece options.
 */
using MiviNor.Brands.Remote;
using MiviNor.Common.ClientLocalizableResources;

namespace MiviNor.Brands.Talrodex
{
    public class TalrodexFeatures : DefaultFeatures
    {
        public override bool AdjustCalloutTagProperties
        {
            get { return true; }
        }

        public override bool DisplayApplicationIconBorders
        {
            get { return true; }
        }

        public override bool DisplayAdvancedWorkpieceOptions
        {
            get { return false; }
        }

        public override bool CanCheckAvailability
        {
            get { return true; }
        }

        /// <summary>
        /// The order number column is titled with the localized catalog number label, and the
        /// catalog number column below it with the designation label.
        /// </summary>
        public override string OrderNumberColumnHeader
        {
            get { return Resource.CatalogNumber; }
        }

        public override string CatalogNumberColumnHeader
        {
            get { return Resource.Designation; }
        }

        public override bool AllowUnitToggle
        {
            get { return true; }
        }
    }
}
