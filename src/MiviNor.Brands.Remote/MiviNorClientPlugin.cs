using MiviNor.Brands.Remote.FeatureTree;
using MiviNor.Brands.Remote.IndustrySolution;
using MiviNor.Brands.Remote.PropertiesLoader;
using MiviNor.Brands.Remote.ToolProductTree;
using MiviNor.Client.BrandInterface;
using MiviNor.Client.ServicesInterface.Branding;
using MiviNor.Client.ServicesInterface.Remote;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.Client.Serializable.Api;
using MiviNor.Client.Services.Remote;
using MiviNor.Client.Services.Utility;
using MiviNor.Common;
using MiviNor.Common.Core;
using MiviNor.Common.DrateDex.Property;
using MiviNor.DataContracts;
using MiviNor.DataContracts.MachiningFeature;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.MachiningFeature;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Data;
using MiviNor.Enumerations.Enum;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;

namespace MiviNor.Brands.Remote
{
    /// <summary>
    /// Base for brand catalog plugins. Trees and the property cache are shared per concrete plugin
    /// type or across all plugins, while the other loaded data lives on each instance.
    /// </summary>
    public abstract class MiviNorClientPlugin : IBrandCatalog
    {
        private volatile object _treeCacheLock = new object();    // Lock for tree cache
        private volatile object _industrySolutiontreeCacheLock = new object();    // Lock for tree cache
        /// <summary>
        /// Static, like _propCache, so every brand plugin shares one property cache and one lock;
        /// the first brand to load it fills it for all.
        /// </summary>
        private static volatile object _propertyCacheLock = new object();    // Lock for property cache
        private volatile object _materialDescriptionLock = new object();    // Lock for material description
        private volatile object _newToolObjectIdsLock = new object();    // Lock for new tool object ids
        private volatile object _preferredToolObjectIdsLock = new object();    // Lock for preferred tool object ids
        private volatile object _featureTreeDataLock = new object(); // Lock for feature tree data
        /// <summary>
        /// Keyed by the concrete plugin type, so each brand subclass has its own node index even
        /// across instances. The outer Dictionary is not thread-safe, so every access to it locks
        /// on the dictionary itself.
        /// </summary>
        private static Dictionary<Type, ConcurrentDictionary<long, ClientToolProductTreeNode>> _productTreeNodesDictionaryStatic = new Dictionary<Type, ConcurrentDictionary<long, ClientToolProductTreeNode>>();
        /// <summary>
        /// Product trees are stored per concrete plugin type, so two instances of the same brand
        /// plugin see the same tree.
        /// </summary>
        private static Dictionary<Type, ClientIToolProductTree> _productTrees = new Dictionary<Type, ClientIToolProductTree>();
        private ClientIndustrySolutionTree _industrySolutionTree;

        public static PropertyCache _propCache;
        public Dictionary<BrandSettingType, string> _brandSettingToValues = new Dictionary<BrandSettingType, string>();
        protected Dictionary<BrandSettingType, string> DefaultBrandSettingToValues = new Dictionary<BrandSettingType, string>();

        private IList<IMaterialDescription> _materialDescriptions;
        private IList<long> _newToolObjectIds;
        private IPreferredItems _preferredToolObjectIds;
        private IMachiningFeatureNode _featureTreeData;


        /// <summary>
        /// Ctor.
        /// </summary>
        /// <param name="treeLoader">(Optional) Brand specific tree loader</param>
        /// <param name="propertyLoader">(Optional) Brand specific property loader</param>
        /// <param name="featureTreeLoader">(Optional) Brand specific feature tree loader</param>
        protected MiviNorClientPlugin(
            ProductTreeLoader treeLoader = null,
            PropertyLoader propertyLoader = null,
            FeatureTreeLoader featureTreeLoader = null,
            IndustrySolutionTreeLoader industrySolutionTreeLoader = null)
        {
            TreeLoader = treeLoader ?? new ProductTreeLoader();
            PropertyLoader = propertyLoader ?? new PropertyLoader();
            FeatureTreeLoader = featureTreeLoader ?? new FeatureTreeLoader();
            IndustrySolutionTreeLoader = industrySolutionTreeLoader ?? new IndustrySolutionTreeLoader();
            // The fallback help address is used only when the brand settings give no value for
            // HelpEmail.
            DefaultBrandSettingToValues.Add(BrandSettingType.HelpEmail, "support@toolvendor.example");
        }

        /// <summary>
        /// Initialize service client.
        /// </summary>
        /// <param name="mcClient">MC service client</param>
        /// <param name="currentSettings">The current app settings.</param>
        public void Initialize(IMiviNorClient mcClient, IApplicationSettings currentSettings)
        {
            MiviNorClient = mcClient;
            CurrentAppSettings = currentSettings;
        }

        /// <summary>
        /// Initializes brand catalog
        /// </summary>
        /// <param name="brandPluginSettings">brand plugin settings to be set</param>
        public void InitializeBrandPluginSettings(IBrandSettings brandPluginSettings)
        {
            if (brandPluginSettings != null)
            {
                // Replaces the whole settings map rather than merging; keys missing from the new
                // settings then fall back to the defaults.
                _brandSettingToValues = brandPluginSettings.SingleStringSettings;
            }
        }

        public static bool DisableOnlineChat { get; set; }

        /// <summary>
        /// Gets the setting value set at brand level
        /// </summary>
        /// <param name="settingType">types of brand level setting which are supported by the brand</param>
        /// <returns>setting value</returns>
        public string GetBrandPluginSettingValue(BrandSettingType settingType)
        {
            // Unknown always yields an empty string, even if a default exists for it.
            if (settingType == BrandSettingType.Unknown)
            {
                return "";
            }
 
            string brandSettingValue = "";
            // When DisableOnlineChat is set, LegalPageLink is always reported empty, overriding
            // both brand and default values.
            if (settingType == BrandSettingType.LegalPageLink && DisableOnlineChat)
            {
                //Disable online chat
                return "";
            }

            // TryGetValue leaves the value null when the key is absent, so the check below treats
            // missing and empty the same way.
            _brandSettingToValues.TryGetValue(settingType, out brandSettingValue);
            if (brandSettingValue.IsNullOrEmpty())
            {
                // If there is no default either, null is returned, not an empty string.
                DefaultBrandSettingToValues.TryGetValue(settingType, out brandSettingValue);
            }
            return brandSettingValue;
        }

        /// <summary>
        /// Check if the key is in the system
        /// </summary>
        /// <param name="settingKey">Brand xml setting type being queried for</param>
        /// <returns>True if found, false otherwise</returns>
        public bool IsBrandPluginKeyExist(BrandSettingType settingKey)
        {
            // Checks only the brand's own settings; a key that exists only in the defaults gives
            // false.
            return _brandSettingToValues.ContainsKey(settingKey);
        }

        /// <summary>
        /// Opens the hyperlink of a material number. Does nothing by default.
        /// </summary>
        /// <param name="hyperlink">The hyperlink to open</param>
        public virtual void OpenMaterialNumberHyperlink(string hyperlink)
        {
        }

        public abstract Brand PluginBrand { get; }
        public abstract IBrandImageResources ImageResources { get; }
        public abstract IBrandCatalogFeatures Features { get; }
        public abstract string EULA { get; }

        /// <summary>
        /// The lock guards only the read of the shared per-type tree; the tree itself may still be
        /// in use by other threads.
        /// </summary>
        public ClientIToolProductTree ProductTree
        {
            get
            {
                lock (_treeCacheLock)
                {
                    return _productTree;
                }
            }
        }

        public ClientIndustrySolutionTree IndustrySolutionTree
        {
            get
            {
                lock (_industrySolutiontreeCacheLock)
                {
                    return _industrySolutionTree;
                }
            }
        }

        public IList<IMaterialDescription> MaterialDescriptions
        {
            get
            {
                lock (_materialDescriptionLock)
                {
                    return _materialDescriptions;
                }
            }
        }

        public IList<long> NewToolObjectIds
        {
            get
            {
                lock (_newToolObjectIdsLock)
                {
                    return _newToolObjectIds;
                }
            }
        }

        public IPreferredItems PreferredToolObjectIds
        {
            get
            {
                lock (_preferredToolObjectIdsLock)
                {
                    return _preferredToolObjectIds;
                }
            }
        }

        public IMachiningFeatureNode FeatureTreeData
        {
            get
            {
                lock (_featureTreeDataLock)
                {
                    return _featureTreeData;
                }
            }
        }

        public PropertyCache PropertyCache
        {
            get
            {
                lock (_propertyCacheLock)
                {
                    return _propCache;
                }
            }
        }

        /// <summary>
        /// Gets whether or not products tree is loaded
        /// </summary>
        public bool IsCatalogTreeLoaded
        {
            get
            {
                lock (_treeCacheLock)
                {
                    return _productTree != null;
                }
            }
        }

        /// <summary>
        /// Returns true if product tree is loading or already loaded.  Otherwise, returns false.
        /// </summary>
        public virtual bool IsCatalogTreeAvailable
        {
            get { return true; }
        }

        /// <summary>
        /// Gets whether or not Industry Solution tree is loaded
        /// </summary>
        public bool IsIndustrySolutionTreeLoaded
        {
            get
            {
                lock (_industrySolutiontreeCacheLock)
                {
                    // Always false whatever the tree state, so callers never see the industry
                    // solution tree as loaded.
                    return false;
                }
            }
        }

        /// <summary>
        /// Gets whether or not new tool object ids is loaded.
        /// </summary>
        public bool IsNewToolObjectsIdsLoaded
        {
            get
            {
                lock (_newToolObjectIdsLock)
                {
                    return _newToolObjectIds != null;
                }
            }
        }

        /// <summary>
        /// Gets whether or not preferred tool object ids is loaded.
        /// </summary>
        public bool IsPreferredToolObjectsIdsLoaded
        {
            get
            {
                lock (_preferredToolObjectIdsLock)
                {
                    return _preferredToolObjectIds != null;
                }
            }
        }

        /// <summary>
        /// Gets whether or not property cache is loaded.
        /// </summary>
        public bool IsPropertyCacheLoaded
        {
            get
            {
                lock (_propertyCacheLock)
                {
                    return _propCache != null;
                }
            }
        }

        /// <summary>
        /// Gets whether or not material descriptions are loaded
        /// </summary>
        public bool IsMaterialDescriptionsLoaded
        {
            get
            {
                lock (_materialDescriptionLock)
                {
                    return _materialDescriptions != null;
                }
            }
        }

        /// <summary>
        /// Determines whether [is feature tree data loaded].
        /// </summary>
        public bool IsFeatureTreeDataLoaded
        {
            get
            {
                lock (_featureTreeDataLock)
                {
                    return _featureTreeData != null;
                }
            }
        }

        /// <summary>
        /// Gets the custom solution help instructions for a brand.
        /// </summary>
        public virtual string CustomSolutionHelpString
        {
            get { return ""; }
        }

        /// <summary>
        /// Gets the MC client being used by this plugin
        /// </summary>
        protected IMiviNorClient MiviNorClient { get; private set; }

        /// <summary>
        /// Gets the CurrentAppSettings being used by this plugin
        /// </summary>
        protected IApplicationSettings CurrentAppSettings { get; private set; }

        /// <summary>
        /// Gets or sets the tree loader object.  Defaults to an object that routs requests to web
        /// services.
        /// </summary>
        protected ProductTreeLoader TreeLoader { get; set; }

        /// <summary>
        /// Gets or sets the Industry Solution tree loader object.  Defaults to an object that routs requests to web
        /// services.
        /// </summary>
        protected IndustrySolutionTreeLoader IndustrySolutionTreeLoader { get; set; }

        /// <summary>
        /// Gets or sets the property loader object.  Defaults to an object that routs requests to web
        /// services.
        /// </summary>
        protected PropertyLoader PropertyLoader { get; set; }

        /// <summary>
        /// Gets or sets the feature tree loader object.  Defaults to an object that routes requests to web
        /// services.
        /// </summary>
        protected FeatureTreeLoader FeatureTreeLoader { get; set; }

        /// <summary>
        /// Gets the Optional tree nodes dictionary.
        /// </summary>
        public ConcurrentDictionary<long, ClientToolProductTreeNode> ProductTreeNodesDictionary
        {
            get { return _productTreeNodesDictionary; }
        }

        private ConcurrentDictionary<long, ClientToolProductTreeNode> _productTreeNodesDictionary
        {
            get
            {
                // GetType() gives the runtime subclass, so each brand gets its own dictionary from
                // the shared static map.
                var type = GetType();
                lock (_productTreeNodesDictionaryStatic)
                {
                    if (!_productTreeNodesDictionaryStatic.ContainsKey(type))
                    {
                        _productTreeNodesDictionaryStatic[type] = new ConcurrentDictionary<long, ClientToolProductTreeNode>();
                    }
                    return _productTreeNodesDictionaryStatic[type];
                }
            }
            set
            {
                var type = GetType();
                lock (_productTreeNodesDictionaryStatic)
                {
                    _productTreeNodesDictionaryStatic[type]= value;
                }
            }

        }

        /// <summary>
        /// Returns the preferred icon image name, to display item as preferred, for the each brand. 
        /// this icon will be displayed instead of the preferred text header.
        /// null returned if icon is not defined for the brand, and default text header will be displayed.
        /// </summary>
        public virtual string PreferredItemIconImageName
        {
            get { return null; }
        }

        private ClientIToolProductTree _productTree
        {
            get
            {
                // Returns null until LoadToolTree has stored a tree for this concrete type.
                var type = GetType();
                lock (_productTrees)
                {
                    if (!_productTrees.ContainsKey(type))
                    {
                        return null;
                    }

                    return _productTrees[type];
                }
            }
            set
            {
                var type = GetType();
                lock (_productTrees)
                {
                    _productTrees[type] = value;
                }
            }
        }

        /// <summary>
        /// Starts the loading of the property cache using the supplied service proxy to
        /// connect to the cached properties file on the server.  Uses the
        /// client for executing the search requests.
        /// </summary>
        public void LoadPropertyCache()
        {
            try
            {
                lock (_propertyCacheLock)                 // Only one thread at a time
                {
                    // Loads only once per process, since the cache is static; later calls return
                    // at once for every brand.
                    if (_propCache != null)                     // Already loaded?
                    {
                        return;
                    }

                    // Get the cache path
                    var path = GetPropertyCachePath();

                    // The cache file name depends only on the language, not the brand, which
                    // matches the single shared cache.
                    var propCache = PropertyLoader.LoadProperties(PluginBrand, MiviNorClient.DataServiceClient, path, CurrentAppSettings);
                    _propCache = propCache;
                }
            }
            catch (AggregateException ex)
            {
                Logger.Current.Log("LoadPropertyCache", ex, true);
            }
        }
            
        /// <summary>
        /// Loads the new tool object ids once, to display NEW tags when the catalog tree is loaded.
        /// </summary>
        public void LoadNewToolObjectIds()
        {
            try
            {
                lock (_newToolObjectIdsLock)                 // Only one thread at a time
                {
                    // Loads only while the field is null; a null result from the service would
                    // cause a retry on the next call.
                    if (_newToolObjectIds == null)                     // Already loaded?
                    {
                        // A null lastUpdated asks for the full list; the returned timestamp is
                        // discarded, so there is no incremental refresh here.
                        DateTime? lastUpdated = null;
                        DateTime? newLastUpdated;
                        _newToolObjectIds = new ToolProductServiceClient(MiviNorClient)
                            .GetNewToolObjectIds(CurrentAppSettings, PluginBrand, ref lastUpdated, out newLastUpdated, null);
                    }
                }
            }
            catch (AggregateException ex)
            {
                Logger.Current.Log("LoadNewToolObjectIds", ex, true);
            }
        }

        /// <summary>
        /// Loads the preferred tool object ids once, to display Preferred tags when the catalog tree is loaded.
        /// </summary>
        public void LoadPreferredToolObjectIds()
        {
            try
            {
                lock (_preferredToolObjectIdsLock)                 // Only one thread at a time
                {
                    if (_preferredToolObjectIds == null)                     // Already loaded?
                    {
                        DateTime? lastUpdated = null;
                        DateTime? newLastUpdated;
                        _preferredToolObjectIds = new ToolProductServiceClient(MiviNorClient)
                            .GetPreferredToolObjectIds(CurrentAppSettings, PluginBrand, ref lastUpdated, out newLastUpdated, null);
                    }
                }
            }
            catch (AggregateException ex)
            {
                Logger.Current.Log("LoadPreferredToolObjectIds", ex, true);
            }
        }

        /// <summary>
        /// Starts the loading of the products tree and optional data using the supplied service proxy to
        /// connect to the catalog product tree data on the server.  Uses the
        /// client for executing the search requests.
        /// </summary>
        public void LoadToolTree()
        {
            try
            {
                // Unlike the other loaders, this reloads the tree on every call instead of
                // returning early once loaded.
                lock (_treeCacheLock)                 // Only one thread at a time
                {
                    var path = GetClientTreePath();
                    _productTree = TreeLoader.LoadProductTree(PluginBrand, MiviNorClient.ToolProductServiceClient, path, CurrentAppSettings);
                    // A missing or non-numeric SecondaryRootNodeId setting parses to 0.
                    long.TryParse(GetBrandPluginSettingValue(BrandSettingType.SecondaryRootNodeId), out long secondaryRootNodeId);
                    _productTree.SecondaryRootNodeId = secondaryRootNodeId;
                }
                // Clearing and refilling happen outside the tree lock, so a concurrent reader can
                // briefly see a partial index. This also throws if the loader returned null for
                // the tree.
                _productTreeNodesDictionary.Clear();
                FillTreeNodesDictionary(_productTree.RootNode);
            }
            catch (AggregateException ex)
            {
                Logger.Current.Log("LoadToolTree", ex, true);
            }
        }

        /// <summary>
        /// Starts the loading of the Industry Solutions tree and optional data using the supplied service proxy to
        /// connect to the trees on the server.  Uses the
        /// client for executing the search requests.
        /// </summary>
        public void LoadIndustrySolutionTree()
        {
            try
            {
                lock (_industrySolutiontreeCacheLock)                 // Only one thread at a time
                {
                    // Reloaded on every call, with no already-loaded check.
                    _industrySolutionTree = IndustrySolutionTreeLoader.LoadIndustrySolutionTree(PluginBrand, MiviNorClient.IndustrySolutionServiceClient, CurrentAppSettings);
                }
            }
            catch (AggregateException ex)
            {
                MiviNor.Client.Services.Utility.Logger.Current.Log("LoadIndustrySolutionTree", ex, true);
            }
        }

        /// <summary>
        /// Load material descriptions into the plugin using the supplied service proxy to
        /// connect to the material descriptions on the server.
        /// </summary>
        /// <param name="groupFilter">A comma seperated string of major material group types to filter the results with.</param>
        public void LoadMaterialDescriptions(string groupFilter)
        {
            try
            {
                lock (_materialDescriptionLock)                 // Only one thread at a time
                {
                    // groupFilter is used only on the first successful load; later calls with a
                    // different filter keep the first result.
                    if (_materialDescriptions == null)
                    {
                        _materialDescriptions = new MaterialServiceClient(MiviNorClient, CurrentAppSettings)
                            .ListMaterialDescription(CurrentAppSettings, groupFilter, PluginBrand);
                    }
                }
            }
            catch (AggregateException ex)
            {
                MiviNor.Client.Services.Utility.Logger.Current.Log("LoadMaterialDescriptions", ex, true);
            }
        }

        /// <summary>
        /// Starts the loading of the Feature Tree data using the supplied service proxy to
        /// connect to the server.
        /// </summary>
        public void LoadFeatureTreeData()
        {
            try
            {
                lock (_featureTreeDataLock)                 // Only one thread at a time
                {
                    if (_featureTreeData == null)                     // Already loaded?
                    {
                        // Get the cache path
                        var path = GetFeatureTreeCachePath();
                        _featureTreeData = FeatureTreeLoader.LoadFeatureTree(PluginBrand, MiviNorClient.RuleEngineServiceClient, path, CurrentAppSettings);
                    }
                }
            }
            catch (AggregateException ex)
            {
                Logger.Current.Log("LoadFeatureTreeData", ex, true);
            }
        }

        private string GetPropertyCachePath()
        {
            // One property cache file per language, e.g. language "en" gives
            // MiviNorPropertyen.pData.
            return Path.Combine(CommonUtil.GetCachePath(), String.Format("MiviNorProperty{0}.pData", CurrentAppSettings.CurrentLanguage));
        }

        private string GetFeatureTreeCachePath()
        {
            // Brand and language are joined into the file name, so each combination caches
            // separately.
            return Path.Combine(CommonUtil.GetCachePath(), string.Format("MiviNorFeatureTree{0}{1}.ftData", PluginBrand, CurrentAppSettings.CurrentLanguage));
        }

        private string GetClientTreePath()
        {
            return Path.Combine(CommonUtil.GetCachePath(), string.Format("MiviNorClientTree{0}{1}.ecData", PluginBrand, CurrentAppSettings.CurrentLanguage));
        }

        /// <summary>
        /// Gather any client tree nodes with optional data and tag each one
        /// </summary>
        /// <param name="node"></param>
        private void FillTreeNodesDictionary(ClientToolProductTreeNode node)
        {
            // Locks on the dictionary instance itself; each access re-reads it through the
            // per-type getter.
            lock (_productTreeNodesDictionary)
            {
                // When a node id appears more than once, the first node reached in depth-first
                // order is kept.
                if (!_productTreeNodesDictionary.ContainsKey(node.ID))
                {
                    _productTreeNodesDictionary[node.ID] = node;
                }
            }

            // Recursion depth equals tree depth; a very deep tree could overflow the stack, and a
            // null ChildNodes would throw.
            foreach (var childNode in node.ChildNodes)
            {
                FillTreeNodesDictionary(childNode);
            }
        }
    }
}
