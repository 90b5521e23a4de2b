using MiviNor.Enumerations;
using MiviNor.Enumerations.Enum;

using System.Collections.ObjectModel;

namespace MiviNor.Client.BrandInterface
{
    /// <summary>
    /// contains a collection of BrandCatalog entities organized by key PluginBrand
    /// </summary>
    public class BrandCatalogKeyedCollection : KeyedCollection<Brand, IBrandCatalog>
    {
        /// <summary>
        /// KeyedCollection calls this on insert; two catalogs with the same PluginBrand throw
        /// ArgumentException, so each brand holds one catalog.
        /// </summary>
        protected override Brand GetKeyForItem(IBrandCatalog catalog)
        {
            return catalog.PluginBrand;
        }
    }
}
