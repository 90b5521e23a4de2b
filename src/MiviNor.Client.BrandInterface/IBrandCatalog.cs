/*
 * Defines what each brand plugin must provide: its brand identity, image resources, feature set,
 * setup from a client and application settings, and lookups of brand-specific settings. It also
 * covers catalog data such as the tool product tree, industry solution tree, property cache,
 * material descriptions, feature tree and new or preferred tool ids, most of which come with a
 * Load method and an Is...Loaded flag. BrandCatalogKeyedCollection holds several catalogs and
 * looks them up by brand.
 */
using Enum = MiviNor.Enumerations.Enum;
using MiviNor.Client.Serializable.Api;
using MiviNor.Client.ServicesInterface.Branding;
using MiviNor.Client.ServicesInterface.Remote;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.Common.DrateDex.Property;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.MachiningFeature;
using MiviNor.Enumerations.Data;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace MiviNor.Client.BrandInterface
{
    public partial interface IBrandCatalog
    {
        Enum.Brand PluginBrand { get; }
        IBrandImageResources ImageResources { get; }
        IBrandCatalogFeatures Features { get; }

        void Initialize(IMiviNorClient mcClient, IApplicationSettings currentSettings);
        void InitializeBrandPluginSettings(IBrandSettings brandPluginSettings);
        string GetBrandPluginSettingValue(BrandSettingType settingType);
        bool IsBrandPluginKeyExist(BrandSettingType settingKey);

        #region members that encapsulate CloudCatalog

        bool IsCatalogTreeLoaded { get; }
        bool IsCatalogTreeAvailable { get; }
        bool IsIndustrySolutionTreeLoaded { get; }
        bool IsPropertyCacheLoaded { get; }
        bool IsMaterialDescriptionsLoaded { get; }
        bool IsFeatureTreeDataLoaded { get; }
        bool IsNewToolObjectsIdsLoaded { get; }
        bool IsPreferredToolObjectsIdsLoaded { get; }
        IList<long> NewToolObjectIds { get; }
        IPreferredItems PreferredToolObjectIds { get; }
        ClientIToolProductTree ProductTree { get; }
        /// <summary>
        /// Because this is a ConcurrentDictionary, callers on several threads can read and add
        /// entries without their own locking.
        /// </summary>
        ConcurrentDictionary<long, ClientToolProductTreeNode> ProductTreeNodesDictionary { get; }
        ClientIndustrySolutionTree IndustrySolutionTree { get; }
        PropertyCache PropertyCache { get; }
        IList<IMaterialDescription> MaterialDescriptions { get; }
        IMachiningFeatureNode FeatureTreeData { get; }
        string EULA { get; }

        void LoadToolTree();
        void LoadIndustrySolutionTree();
        void LoadPropertyCache();
        void LoadMaterialDescriptions(string groupFilter);
        void LoadFeatureTreeData();
        void LoadNewToolObjectIds();
        void LoadPreferredToolObjectIds();

        #endregion members that encapsulate CloudCatalog

        string CustomSolutionHelpString { get; }
        void OpenMaterialNumberHyperlink(string hyperlink);
        string PreferredItemIconImageName { get; }
    }

    public class BrandCatalogKeyedCollection : KeyedCollection<Enum.Brand, IBrandCatalog>
    {
        /// <summary>
        /// KeyedCollection takes each catalog's PluginBrand as its key, so adding a second catalog
        /// with the same brand throws ArgumentException. If a stored catalog's PluginBrand changes,
        /// the collection's key goes stale unless ChangeItemKey is called.
        /// </summary>
        protected override Enum.Brand GetKeyForItem(IBrandCatalog catalog)
        {
            return catalog.PluginBrand;
        }
    }
}
