/*
 * Overrides part of DefaultFeatures for the Melvirix brand; every member not overridden here keeps
 * the base class value.
 */
using MiviNor.Brands.Remote;

namespace MiviNor.Brands.Melvirix
{
    public class MelvirixFeatures : DefaultFeatures
    {
        public override bool AdjustCalloutTagProperties => true;

        public override bool DisplayUndefinedItemGroups => true;

        public override bool DisplayAdvancedWorkpieceOptions => false;

        /// <summary>
        /// The order-number header shows the EDPNumber resource text, and the catalog-number header
        /// shows the OrderNumber resource text.
        /// </summary>
        public override string OrderNumberColumnHeader => Common.ClientLocalizableResources.Resource.EDPNumber;

        public override string CatalogNumberColumnHeader => Common.ClientLocalizableResources.Resource.OrderNumber;

        public override bool AllowUnitToggle => true;

        public override bool CanAccessECommerce => true;
    }
}
