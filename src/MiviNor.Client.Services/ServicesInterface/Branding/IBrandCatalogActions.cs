/*
 * Per-brand catalog access. Most data kinds come in three members: LoadX fills the data for a
 * brand, IsXLoaded reports whether that has happened, and GetX returns it. The kinds are the
 * feature tree, material descriptions, new and preferred tool ids, the property cache and the tool
 * tree. Beside these sit brand feature flags, plugin setting values, EULA and RSS lookups, and
 * shared image resources.
 */
using MiviNor.Client.Serializable.Api;
using MiviNor.Common.DrateDex.Property;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.MachiningFeature;
using MiviNor.Enumerations.Data;
using MiviNor.Enumerations.Enum;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace MiviNor.Client.ServicesInterface.Branding
{
    public interface IBrandCatalogActions
    {
        IBrandCatalogFeatures GetAvailableFeatures(Brand brand);
        string GetBrandPluginSettingValue(Brand brand, BrandSettingType settingType);
        ClientIToolProductTree GetClientToolProductTree(Brand brand);
        string GetEULA(Brand brand);
        /// <summary>
        /// List forms of the single-brand lookups: they take several brands and return the strings
        /// for them.
        /// </summary>
        IList<string> GetEULAs(IList<Brand> brandList);
        IList<string> GetRssFeedsUrls(IList<Brand> brandList);
        IMachiningFeatureNode GetFeatureTreeData(Brand brand);
        ClientIndustrySolutionTree GetIndustrySolutionTree(Brand brand);
        IList<IMaterialDescription> GetMaterialDescriptions(Brand brand);
        IList<long> GetNewToolObjectIds(Brand brand);
        string GetPreferredItemIconImageName(Brand brand);
        IPreferredItems GetPreferredToolObjectIds(Brand brand);
        /// <summary>
        /// Returns a concurrent dictionary keyed by node object id, so callers may read it while
        /// other threads use it.
        /// </summary>
        ConcurrentDictionary<long, ClientToolProductTreeNode> GetProductTreeNodesDictionary(Brand brand);
        PropertyCache GetPropertyCache(Brand brand);
        IBrandCatalogImageResources ImageResources { get; }
        /// <summary>
        /// Availability and loaded state are separate questions: a tree can be available for a
        /// brand without having been loaded yet.
        /// </summary>
        bool IsBrandCatalogTreeAvailable(Brand brand);
        bool IsBrandCatalogTreeLoaded(Brand brand);
        bool IsBrandFeatureTreeDataLoaded(Brand brand);
        bool IsBrandMaterialDescriptionsLoaded(Brand brand);
        bool IsBrandNewToolObjectsIdsLoaded(Brand brand);
        bool IsBrandPreferredToolObjectsIdsLoaded(Brand brand);
        bool IsBrandPropertyCacheLoaded(Brand brand);
        void LoadFeatureTreeData(Brand brand);
        /// <summary>
        /// Unlike the other loaders, this one also takes a group filter string that narrows which
        /// material descriptions are loaded.
        /// </summary>
        void LoadMaterialDescriptions(Brand brand, string groupFilter);
        void LoadNewToolObjectIds(Brand brand);
        void LoadPreferredToolObjectIds(Brand brand);
        void LoadPropertyCache(Brand brand);
        void LoadToolTree(Brand brand);
        void OpenMaterialNumberHyperlink(Brand brand, string hyperlink);
    }
}
