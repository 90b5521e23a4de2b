namespace MiviNor.Client.Services.Branding
{
    #region References

    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Linq;

    using MiviNor.Client.BrandInterface;
    using MiviNor.Client.Serializable.Api;
    using MiviNor.Client.ServicesInterface.Branding;
    using MiviNor.Client.ServicesInterface.Remote;
    using MiviNor.Client.ServicesInterface.Settings;
    using MiviNor.Client.Services.Utility;
    using MiviNor.Common.DrateDex.Property;
    using MiviNor.DataContractsInterface;
    using MiviNor.DataContractsInterface.MachiningFeature;
    using MiviNor.Enumerations.Data;
    using MiviNor.Enumerations.Enum;

    using TinyIoC;
    #endregion

    /// <summary>
    /// The brand plugin manager which handles brand based communication.
    /// </summary>
    public class BrandPluginManager : IBrandPluginManager, IBrandCatalogActions
    {
        private readonly BrandCatalogKeyedCollection _pluginCollection = new BrandCatalogKeyedCollection();

        /// <summary>
        ///   Gets the plugin collection.
        /// </summary>
        public BrandCatalogKeyedCollection BrandsCollection
        {
            get
            {
                return _pluginCollection;
            }
        }

        /// <summary>
        /// The _ioc Container
        /// </summary>
        private IIocContainer _iocContainer;

        /// <summary>
        /// Initializes a new instance of the BrandPluginManager class.
        /// </summary>
        /// <param name="iocContainer">
        /// The Ioc Container
        /// </param>
        public BrandPluginManager(IIocContainer iocContainer)
            : this()
        {
            // The constructor chains to the parameterless one, so the image resources already
            // exist before the container is stored.
            _iocContainer = iocContainer;
        }

        /// <summary>
        /// Gets the currently loaded brands.
        /// </summary>
        public IList<Brand> LoadedBrands { get { return _pluginCollection.Select(plugin => plugin.PluginBrand).ToList(); } }

        /// <summary>
        ///   Gets or sets a value indicating whether is brand plugin settings initialized.
        /// </summary>
        public bool IsBrandPluginSettingsInitialized { get; private set; }

        /// <summary>
        ///   Gets the plugin brand image collection.
        /// </summary>
        public IBrandCatalogImageResources ImageResources
        {
            get
            {
                return _imageResources;
            }
        }

        /// <summary>
        ///   Initializes a new instance of the <see cref="BrandPluginManager" /> class.
        /// </summary>
        public BrandPluginManager()
        {
            // The image resources are handed this manager's collection, which is filled and pruned
            // later. They are created in the parameterless constructor so every construction path
            // gets them.
            _imageResources = new BrandCatalogImageResources(_pluginCollection);
        }

        /// <summary>
        ///   The _plugin brand image resources.
        /// </summary>
        private readonly BrandCatalogImageResources _imageResources;

        /// <summary>
        ///   Get Product tree through the brand catalog plugins.
        /// </summary>
        /// <param name="brand">
        ///   The brand.
        /// </param>
        /// <returns>
        ///   The product tree.
        /// </returns>
        public ClientIToolProductTree GetClientToolProductTree(Brand brand)
        {
            // Every brand-specific member uses this guard, so a brand without a plugin fails with
            // one clear message rather than an indexer error.
            if (!_pluginCollection.Contains(brand))
            {
                // Currently an unloaded brand should never be encountered.
                // Otherwise, connection to plugin returned an invalid brand or the plugin did not load do to an exception.
                throw new Exception("Encountered unloaded brand");
            }

            // The tree is returned as the plugin currently holds it. Call LoadToolTree first if it
            // must be populated.
            return _pluginCollection[brand].ProductTree;
        }

        /// <summary>
        ///   Get available features through the brand catalog plugin.
        /// </summary>
        /// <param name="brand">
        ///   The brand.
        /// </param>
        /// <returns>
        ///   The available features.
        /// </returns>
        public IBrandCatalogFeatures GetAvailableFeatures(Brand brand)
        {
            if (!_pluginCollection.Contains(brand))
            {
                // Currently an unloaded brand should never be encountered.
                // Otherwise, connection to plugin returned an invalid brand or the plugin did not load do to an exception.
                throw new Exception("Encountered unloaded brand");
            }

            // The features object is the plugin's own instance and is returned directly.
            return _pluginCollection[brand].Features;
        }

        /// <summary>
        /// Load brand plugins
        /// </summary>
        /// <param name="brandPluginFolder">
        /// The brand plugin folder. 
        /// </param>
        /// <returns>
        /// True if brands loaded, false if not</returns>
        public bool LoadBrandPlugins(string brandPluginFolder)
        {
            try
            {
                // The container supplies every registered IBrandCatalog implementation; the set of
                // plugins comes from the registrations.
                var brands = _iocContainer.ResolveAll<IBrandCatalog>().ToList();

                // An empty registration counts as a failure and goes through the same
                // log-and-rethrow path as any other error. The method therefore never returns
                // false.
                if (!brands.Any())
                {
                    throw new Exception("No plugins");
                }

                foreach (var catalog in brands)
                {
                    _pluginCollection.Add(catalog);    
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and then rethrown unchanged, so the caller still sees
                // the failure and its original stack.
                Logger.Current.Log(ex, true);
                throw;
            }

            // This is reached only when at least one plugin was resolved and every Add succeeded.
            return true;
        }

        /// <summary>
        /// The get supported brand plugins.
        /// </summary>
        /// <param name="brandPluginFolder">
        /// The brand plugin folder.
        /// </param>
        /// <returns>
        /// The <see cref="IList"/>.
        /// </returns>
        public List<Brand> GetSupportedBrandPlugins(string brandPluginFolder)
        {
            // This resolves the catalogs again only to report their brands. It does not add them
            // to the managed collection.
            var brands = _iocContainer.ResolveAll<IBrandCatalog>().ToList();

            if (!brands.Any())
            {
                throw new Exception("No plugins");
            }

            // The result holds one entry per resolved catalog, in resolution order.
            return brands.Select(c => c.PluginBrand).ToList();
        }

        /// <summary>
        /// Initialize interface with client
        /// </summary>
        /// <param name="miviNorClient">
        /// The mivinor client.
        /// </param>
        public void InitializeClientInterface(IMiviNorClient miviNorClient, IApplicationSettings currentSettings)
        {
            // Only plugins currently in the collection are initialized. Call this after
            // LoadBrandPlugins, or no plugin receives the client and settings.
            foreach (var plugin in _pluginCollection)
            {
                plugin.Initialize(
                    miviNorClient,
                    currentSettings);
            }
        }

        /// <summary>
        /// Initialize brand plugin settings with corresponding data
        /// </summary>
        /// <param name="brandPluginSettings">
        /// List of brand plugin setting objects
        /// </param>
        public void InitializeBrandPluginSettings(IList<IBrandSettings> brandPluginSettings)
        {
            foreach (var plugin in _pluginCollection)
            {
                // FirstOrDefault yields null when no settings entry matches the plugin's brand,
                // and the plugin then receives null. Duplicate entries for one brand are resolved
                // to the first one in the list.
                plugin.InitializeBrandPluginSettings(brandPluginSettings.FirstOrDefault(p => p.Brand == plugin.PluginBrand));
            }

            // This is set only after every plugin has accepted its settings. If any plugin throws,
            // the flag stays false.
            IsBrandPluginSettingsInitialized = true;
        }

        /// <summary>
        /// Loads the tool tree.
        /// </summary>
        /// <param name="brand">
        /// The brand.
        /// </param>
        public void LoadToolTree(Brand brand)
        {
            if (!_pluginCollection.Contains(brand))
            {
                // Currently an unloaded brand should never be encountered.
                // Otherwise, connection to plugin returned an invalid brand or the plugin did not load do to an exception.
                throw new Exception("Encountered unloaded brand");
            }

            // Loading is delegated to the plugin. Whether it runs again once the tree is loaded
            // depends on the plugin; use IsBrandCatalogTreeLoaded to avoid reloading.
            _pluginCollection[brand].LoadToolTree();
        }

        /// <summary>
        /// Load Industry Solution Tree
        /// </summary>
        /// <param name="brand">Represents the Brand enum</param>
        public void LoadIndustrySolutionTree(Brand brand)
        {
            if (!_pluginCollection.Contains(brand))
            {
                // Currently an unloaded brand should never be encountered.
                // Otherwise, connection to plugin returned an invalid brand or the plugin did not load do to an exception.
                throw new Exception("Encountered unloaded brand");
            }

            _pluginCollection[brand].LoadIndustrySolutionTree();
        }

        /// <summary>
        /// Loads the catalog property and search lists.
        /// </summary>
        /// <param name="brand">The brand.</param>
        public void LoadPropertyCache(Brand brand)
        {
            if (!_pluginCollection.Contains(brand))
            {
                // Currently an unloaded brand should never be encountered.
                // Otherwise, connection to plugin returned an invalid brand or the plugin did not load do to an exception.
                throw new Exception("Encountered unloaded brand");
            }

            // Call this before GetPropertyCache; the getter does not load anything on demand.
            _pluginCollection[brand].LoadPropertyCache();
        }

        /// <summary>
        /// The get property cache.
        /// </summary>
        /// <param name="brand">
        /// The brand.
        /// </param>
        /// <returns>
        /// The <see cref="PropertyCache"/>.
        /// </returns>
        public PropertyCache GetPropertyCache(Brand brand)
        {
            if (!_pluginCollection.Contains(brand))
            {
                // Currently an unloaded brand should never be encountered.
                // Otherwise, connection to plugin returned an invalid brand or the plugin did not load do to an exception.
                throw new Exception("Encountered unloaded brand");
            }

            // Unlike the product tree nodes, the cache is not loaded here on demand. Check
            // IsBrandPropertyCacheLoaded first.
            return _pluginCollection[brand].PropertyCache;
        }

        /// <summary>
        /// Get rss feeds of the brand.
        /// </summary>
        /// <param name="brandList">
        /// The brands.
        /// </param>
        /// <returns>
        /// The rss feed url <see cref="string"/>.
        /// </returns>
        public IList<string> GetRssFeedsUrls(IList<Brand> brandList)
        {
            // Each entry lines up with the brand at the same position in brandList, and no empty
            // values are dropped. There is no loaded-brand check here, so an unloaded brand fails
            // inside the collection indexer.
            return
                brandList.Select(
                    brand => _pluginCollection[brand].GetBrandPluginSettingValue(BrandSettingType.RSSFeedUrl))
                    .ToList();
        }

        /// <summary>
        /// Get eula desclaimer from brands.
        /// </summary>
        /// <param name="brandList">
        /// The brands.
        /// </param>
        /// <returns>
        /// The eula <see cref="string"/>.
        /// </returns>
        public IList<string> GetEULAs(IList<Brand> brandList)
        {
            // Blank or whitespace-only EULAs are removed. For example, three brands of which one
            // has no EULA give two strings, so a position no longer maps to a brand.
            return brandList.Select(brand => _pluginCollection[brand].EULA).Where(q => !string.IsNullOrWhiteSpace(q)).ToList();
        }

        /// <summary>
        /// Get eula desclaimer from brand
        /// </summary>
        /// <param name="brand">
        /// The brand.
        /// </param>
        /// <returns>
        /// The eula <see cref="string"/>.
        /// </returns>
        public string GetEULA(Brand brand)
        {
            // There is no loaded-brand guard here; a missing brand fails inside the collection
            // indexer, not with the "Encountered unloaded brand" message.
            return _pluginCollection[brand].EULA;
        }

        /// <summary>
        /// Determine if a product tree has been processed from the raw tree data provided from the server.
        /// </summary>
        /// <param name="brand">
        /// The brand catalog being loaded.
        /// </param>
        /// <returns>
        /// True if the brand catalog product tree has been processed, false otherwise.
        /// </returns>
        public bool IsBrandCatalogTreeLoaded(Brand brand)
        {
            // This check comes before the loaded-brand guard, so CustomToolSolutions reports true
            // even when no plugin for it is in the collection.
            if (brand == Brand.CustomToolSolutions)
            {
                return true; // do not attempt to load as dummy plugin is used for it
            }

            if (!_pluginCollection.Contains(brand))
            {
                // Currently an unloaded brand should never be encountered.
                // Otherwise, connection to plugin returned an invalid brand or the plugin did not load do to an exception.
                throw new Exception("Encountered unloaded brand");
            }

            return _pluginCollection[brand].IsCatalogTreeLoaded;
        }

        /// <summary>
        /// Determine if a product tree data is available.
        /// </summary>
        /// <param name="brand">
        /// The brand catalog being loaded.
        /// </param>
        /// <returns>
        /// True if the brand catalog product tree can be processed, false otherwise.
        /// </returns>
        public bool IsBrandCatalogTreeAvailable(Brand brand)
        {
            if (!_pluginCollection.Contains(brand))
            {
                // Currently an unloaded brand should never be encountered.
                // Otherwise, connection to plugin returned an invalid brand or the plugin did not load do to an exception.
                throw new Exception("Encountered unloaded brand");
            }

            return _pluginCollection[brand].IsCatalogTreeAvailable;
        }

        /// <summary>
        /// Determine if a Industry Solution Tree has been processed from the raw tree data provided from the server.
        /// </summary>
        /// <param name="brand">
        /// The brand being loaded.
        /// </param>
        /// <returns>
        /// True if the brand Industry Solution Tree has been processed, false otherwise.
        /// </returns>
        public bool IsIndustrySolutionTreeLoaded(Brand brand)
        {
            if (!_pluginCollection.Contains(brand))
            {
                // Currently an unloaded brand should never be encountered.
                // Otherwise, connection to plugin returned an invalid brand or the plugin did not load do to an exception.
                throw new Exception("Encountered unloaded brand");
            }

            return _pluginCollection[brand].IsIndustrySolutionTreeLoaded;
        }

        /// <summary> 
        ///   The get product tree nodes dictionary. 
        /// </summary> 
        /// <param name="brand"> 
        ///   The brand.
        /// </param> 
        /// <returns> 
        ///   The <see cref="ConcurrentDictionary"/>. 
        /// </returns> 
        public ConcurrentDictionary<long, ClientToolProductTreeNode> GetProductTreeNodesDictionary(Brand brand)
        {
            if (!_pluginCollection.Contains(brand))
            {
                // Currently an unloaded brand should never be encountered.
                // Otherwise, connection to plugin returned an invalid brand or the plugin did not load do to an exception.
                throw new Exception("Encountered unloaded brand");
            }

            // The tree is loaded on first request, so callers get populated nodes without calling
            // LoadToolTree themselves. CustomToolSolutions always reports as loaded, so for that
            // brand the load is never triggered here.
            if (!IsBrandCatalogTreeLoaded(brand))
            {
                // Load tree
                LoadToolTree(brand);
            }

            // After the lazy load above, this returns the plugin's node map keyed by node id.
            return _pluginCollection[brand].ProductTreeNodesDictionary;
        }

        /// <summary>
        /// The get Industry Solution Tree
        /// </summary>
        /// <param name="brand">
        /// The brand.
        /// </param>
        /// <returns>The <see cref="ClientIndustrySolutionTree"/></returns>
        public ClientIndustrySolutionTree GetIndustrySolutionTree(Brand brand)
        {
            if (!_pluginCollection.Contains(brand))
            {
                // Currently an unloaded brand should never be encountered.
                // Otherwise, connection to plugin returned an invalid brand or the plugin did not load do to an exception.
                throw new Exception("Encountered unloaded brand");
            }

            // The industry solution tree is loaded on first request. Later calls return the tree
            // the plugin already holds.
            if (!IsIndustrySolutionTreeLoaded(brand))
            {
                // Load tree
                LoadIndustrySolutionTree(brand);
            }

            return _pluginCollection[brand].IndustrySolutionTree;
        }

        /// <summary>
        /// Determine if a catalog property cache has been processed.
        /// </summary>
        /// <param name="brand">
        /// The brand catalog being loaded.
        /// </param>
        /// <returns>
        /// True if the property cache has been processed.
        /// </returns>
        public bool IsBrandPropertyCacheLoaded(Brand brand)
        {
            if (!_pluginCollection.Contains(brand))
            {
                // Currently an unloaded brand should never be encountered.
                // Otherwise, connection to plugin returned an invalid brand or the plugin did not load do to an exception.
                throw new Exception("Encountered unloaded brand");
            }

            return _pluginCollection[brand].IsPropertyCacheLoaded;
        }

        /// <summary>
        /// Determine if a material descriptions decoder has been processed.
        /// </summary>
        /// <param name="brand">
        /// The brand catalog being loaded.
        /// </param>
        /// <returns>
        /// True if the material descriptions decoder has been processed.
        /// </returns>
        public bool IsBrandMaterialDescriptionsLoaded(Brand brand)
        {
            if (!_pluginCollection.Contains(brand))
            {
                // Currently an unloaded brand should never be encountered.
                // Otherwise, connection to plugin returned an invalid brand or the plugin did not load do to an exception.
                throw new Exception("Encountered unloaded brand");
            }

            return _pluginCollection[brand].IsMaterialDescriptionsLoaded;
        }

        /// <summary>
        /// Get the material descriptions
        /// </summary>
        /// <param name="brand">
        /// The brand.
        /// </param>
        /// <returns>
        /// The list of <see cref="IMaterialDescription"/>.
        /// </returns>
        public IList<IMaterialDescription> GetMaterialDescriptions(Brand brand)
        {
            if (!_pluginCollection.Contains(brand))
            {
                // Currently an unloaded brand should never be encountered.
                // Otherwise, connection to plugin returned an invalid brand or the plugin did not load do to an exception.
                throw new Exception("Encountered unloaded brand");
            }

            // This is not loaded on demand. LoadMaterialDescriptions must run first for the list
            // to be populated.
            return _pluginCollection[brand].MaterialDescriptions;
        }

        /// <summary>
        /// Load the material description decoder.
        /// </summary>
        /// <param name="brand">
        /// The brand.
        /// </param>
        /// <param name="groupFilter">
        /// The group filter.
        /// </param>
        public void LoadMaterialDescriptions(Brand brand, string groupFilter)
        {
            if (!_pluginCollection.Contains(brand))
            {
                // Currently an unloaded brand should never be encountered.
                // Otherwise, connection to plugin returned an invalid brand or the plugin did not load do to an exception.
                throw new Exception("Encountered unloaded brand");
            }

            // The group filter is passed through unchanged, so how it narrows the descriptions is
            // up to the plugin.
            _pluginCollection[brand].LoadMaterialDescriptions(groupFilter);
        }

        /// <summary>
        /// Determine if the feature tree data has been loaded.
        /// </summary>
        /// <param name="brand">
        /// The brand.
        /// </param>
        /// <returns>
        /// True if the feature tree data has been loaded, false otherwise.
        /// </returns>
        public bool IsBrandFeatureTreeDataLoaded(Brand brand)
        {
            if (!_pluginCollection.Contains(brand))
            {
                // Currently an unloaded brand should never be encountered.
                // Otherwise, connection to plugin returned an invalid brand or the plugin did not load do to an exception.
                throw new Exception("Encountered unloaded brand");
            }

            return _pluginCollection[brand].IsFeatureTreeDataLoaded;
        }

        /// <summary>
        /// Determine if the new tool object ids have been loaded.
        /// </summary>
        /// <param name="brand">
        /// The brand.
        /// </param>
        /// <returns>
        /// True if the new tool object ids have been loaded, false otherwise.
        /// </returns>
        public bool IsBrandNewToolObjectsIdsLoaded(Brand brand)
        {
            if (!_pluginCollection.Contains(brand))
            {
                // Currently an unloaded brand should never be encountered.
                // Otherwise, connection to plugin returned an invalid brand or the plugin did not load do to an exception.
                throw new Exception("Encountered unloaded brand");
            }

            return _pluginCollection[brand].IsNewToolObjectsIdsLoaded;
        }

        /// <summary>
        /// The get feature tree data.
        /// </summary>
        /// <param name="brand">
        /// The brand.
        /// </param>
        /// <returns>
        /// The <see cref="IMachiningFeatureNode"/>.
        /// </returns>
        public IMachiningFeatureNode GetFeatureTreeData(Brand brand)
        {
            if (!_pluginCollection.Contains(brand))
            {
                // Currently an unloaded brand should never be encountered.
                // Otherwise, connection to plugin returned an invalid brand or the plugin did not load do to an exception.
                throw new Exception("Encountered unloaded brand");
            }

            // This returns whatever the plugin holds. LoadFeatureTreeData must run first.
            return _pluginCollection[brand].FeatureTreeData;
        }

        /// <summary>
        /// The load feature tree data.
        /// </summary>
        /// <param name="brand">
        /// The brand.
        /// </param>
        public void LoadFeatureTreeData(Brand brand)
        {
            if (!_pluginCollection.Contains(brand))
            {
                // Currently an unloaded brand should never be encountered.
                // Otherwise, connection to plugin returned an invalid brand or the plugin did not load do to an exception.
                throw new Exception("Encountered unloaded brand");
            }

            _pluginCollection[brand].LoadFeatureTreeData();
        }

        /// <summary>
        /// Get the list of new tool object ids.
        /// </summary>
        /// <param name="brand">
        /// The brand catalog being loaded.
        /// </param>
        /// <returns>
        /// List of new tool object ids.
        /// </returns>
        public IList<long> GetNewToolObjectIds(Brand brand)
        {
            if (!_pluginCollection.Contains(brand))
            {
                // Currently an unloaded brand should never be encountered.
                // Otherwise, connection to plugin returned an invalid brand or the plugin did not load do to an exception.
                throw new Exception("Encountered unloaded brand");
            }

            // This is not loaded on demand. Pair it with LoadNewToolObjectIds and
            // IsBrandNewToolObjectsIdsLoaded.
            return _pluginCollection[brand].NewToolObjectIds;
        }

        /// <summary>
        /// Load the list of new tool object ids.
        /// </summary>
        /// <param name="brand">
        /// The brand catalog being loaded.
        /// </param>
        public void LoadNewToolObjectIds(Brand brand)
        {
            if (!_pluginCollection.Contains(brand))
            {
                // Currently an unloaded brand should never be encountered.
                // Otherwise, connection to plugin returned an invalid brand or the plugin did not load do to an exception.
                throw new Exception("Encountered unloaded brand");
            }

            _pluginCollection[brand].LoadNewToolObjectIds();
        }

        /// <summary>
        /// Get the list of Preferred Tool object ids.
        /// </summary>
        /// <param name="brand">
        /// The brand catalog being loaded.
        /// </param>
        /// <returns>
        /// List of Preferred Tool object ids.
        /// </returns>
        public IPreferredItems GetPreferredToolObjectIds(Brand brand)
        {
            if (!_pluginCollection.Contains(brand))
            {
                // Currently an unloaded brand should never be encountered.
                // Otherwise, connection to plugin returned an invalid brand or the plugin did not load do to an exception.
                throw new Exception("Encountered unloaded brand");
            }

            // This is not loaded on demand. Pair it with LoadPreferredToolObjectIds and
            // IsBrandPreferredToolObjectsIdsLoaded.
            return _pluginCollection[brand].PreferredToolObjectIds;
        }

        /// <summary>
        /// Load the list of Preferred Tool object ids.
        /// </summary>
        /// <param name="brand">
        /// The brand catalog being loaded.
        /// </param>
        public void LoadPreferredToolObjectIds(Brand brand)
        {
            if (!_pluginCollection.Contains(brand))
            {
                // Currently an unloaded brand should never be encountered.
                // Otherwise, connection to plugin returned an invalid brand or the plugin did not load do to an exception.
                throw new Exception("Encountered unloaded brand");
            }

            _pluginCollection[brand].LoadPreferredToolObjectIds();
        }

        /// <summary>
        /// Determine if the preferred tool object ids have been loaded.
        /// </summary>
        /// <param name="brand">
        /// The brand.
        /// </param>
        /// <returns>
        /// True if the preferred tool object ids have been loaded, false otherwise.
        /// </returns>
        public bool IsBrandPreferredToolObjectsIdsLoaded(Brand brand)
        {
            if (!_pluginCollection.Contains(brand))
            {
                // Currently an unloaded brand should never be encountered.
                // Otherwise, connection to plugin returned an invalid brand or the plugin did not load do to an exception.
                throw new Exception("Encountered unloaded brand");
            }

            return _pluginCollection[brand].IsPreferredToolObjectsIdsLoaded;
        }

        /// <summary>
        /// Get the custom help string
        /// </summary>
        /// <param name="brand">
        /// The brand.
        /// </param>
        /// <returns>
        /// Help string <see cref="string"/>.
        /// </returns>
        public string CustomSolutionHelpString(Brand brand)
        {
            if (!_pluginCollection.Contains(brand))
            {
                // Currently an unloaded brand should never be encountered.
                // Otherwise, connection to plugin returned an invalid brand or the plugin did not load do to an exception.
                throw new Exception("Encountered unloaded brand");
            }

            return _pluginCollection[brand].CustomSolutionHelpString;
        }

        /// <summary>
        /// Gets the value of a requested setting from a respective brand plugin settings table
        /// </summary>
        /// <param name="brand">
        /// The brand of settings requested
        /// </param>
        /// <param name="settingType">
        /// The brand setting to get the value of
        /// </param>
        /// <returns>
        /// Returns the setting value as string
        /// </returns>
        public string GetBrandPluginSettingValue(Brand brand, BrandSettingType settingType)
        {
            if (!_pluginCollection.Contains(brand))
            {
                // Currently an unloaded brand should never be encountered.
                // Otherwise, connection to plugin returned an invalid brand or the plugin did not load do to an exception.
                throw new Exception("Encountered unloaded brand");
            }
            
            // The value comes from the settings given to the plugin through
            // InitializeBrandPluginSettings. Before that call, the plugin has no settings to read
            // from.
            return _pluginCollection[brand].GetBrandPluginSettingValue(settingType);
        }

        /// <summary>
        /// Check if specified brand plugin key is exist in settings table
        /// </summary>
        /// <param name="brand">
        /// The brand.
        /// </param>
        /// <param name="settingKey">
        /// The setting key.
        /// </param>
        /// <returns>
        /// TRUE if speficied key exist in database, FALSE - if not
        /// </returns>
        public bool IsBrandPluginKeyExist(Brand brand, BrandSettingType settingKey)
        {
            if (!_pluginCollection.Contains(brand))
            {
                // Currently an unloaded brand should never be encountered.
                // Otherwise, connection to plugin returned an invalid brand or the plugin did not load do to an exception.
                throw new Exception("Encountered unloaded brand");
            }

            // This asks the plugin's settings table about the key, so the answer depends on
            // InitializeBrandPluginSettings having run.
            return _pluginCollection[brand].IsBrandPluginKeyExist(settingKey);
        }

        /// <summary>
        /// Open material number hyperlink in external browser
        /// </summary>
        /// <param name="brand">
        ///   The Brand
        /// </param>
        /// <param name="hyperlink">
        ///   The hyperlink text
        /// </param>
        public void OpenMaterialNumberHyperlink(Brand brand, string hyperlink)
        {
            if (!_pluginCollection.Contains(brand))
            {
                // Currently an unloaded brand should never be encountered.
                // Otherwise, connection to plugin returned an invalid brand or the plugin did not load do to an exception.
                throw new Exception("Encountered unloaded brand");
            }

            // Opening the link is left to the plugin, which decides how the hyperlink text is
            // turned into a target.
            _pluginCollection[brand].OpenMaterialNumberHyperlink(hyperlink);
        }

        /// <summary>
        /// Removes from the plugin manager and plugins list any brands that are not activated based on private label settings
        /// </summary>
        /// <param name="inactiveBrands"> Represents the list of brands that are found to not be activated in the server settings. </param>
        public void UpdatePluginBrandsWithPrivateLabelSettings(IList<Brand> inactiveBrands)
        {
            // A null list means the server reported no inactive brands, so nothing is removed. An
            // empty list gives the same result through the loop.
            if (inactiveBrands == null)
            {
                // no inactive brands found
                return;
            }

            foreach (var brand in inactiveBrands)
            {
                // Brands in the list that have no plugin are passed to Remove as well. Each brand
                // is removed individually, in list order.
                _pluginCollection.Remove(brand);
                LoadedBrands.Remove(brand);
            }
        }

        /// <summary>
        /// Removes from the plugin manager and plugins list any generic brands that are not presently found in server provided session
        /// </summary>
        /// <param name="sessionBrands"> Represents the list of brands provided by the server session. </param>
        public void AdjustPluginBrandsWithServerBrands(List<Brand> sessionBrands)
        {
            // remove any brands from loadedbrands and plugins that are not in the server session brands
            _pluginCollection.Where(p => !sessionBrands.Contains(p.PluginBrand))
                .Select(p => p.PluginBrand).ToList().ForEach(b =>
                {
                    // The removal runs over the list that ToList built first, so the plugin
                    // collection is not modified while the Where query is still enumerating it. A
                    // null sessionBrands throws here; an empty list removes every plugin.
                    _pluginCollection.Remove(b);
                });
        }

        /// <summary>
        /// The get preferred icon image name.
        /// </summary>
        /// <param name="brand">
        /// The brand.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public string GetPreferredItemIconImageName(Brand brand)
        {
            if (!_pluginCollection.Contains(brand))
            {
                // Currently an unloaded brand should never be encountered.
                // Otherwise, connection to plugin returned an invalid brand or the plugin did not load do to an exception.
                throw new Exception("Encountered unloaded brand");
            }

            return _pluginCollection[brand].PreferredItemIconImageName;
        }
    }
}
