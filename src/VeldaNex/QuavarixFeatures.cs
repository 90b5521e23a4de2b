/*
 * Adjusts Quavarix catalog features: the order-number column takes the catalog-number heading, the
 * catalog-number column takes the designation heading, and advanced workpiece options are hidden.
 */
using MiviNor.Brands.Remote;
using MiviNor.Common.ClientLocalizableResources;

namespace VeldaNex
{
    public class QuavarixFeatures : DefaultFeatures
    {
        public override string OrderNumberColumnHeader
        {
            get { return Resource.CatalogNumber; }
        }

        public override string CatalogNumberColumnHeader
        {
            get { return Resource.Designation; }
        }

        public override bool DisplayAdvancedWorkpieceOptions
        {
            get { return false; }
        }      
    }
}
