namespace MiviNor.API.Provider
{
    using System.Collections.Generic;
    using System.Linq;

    using MiviNor.Common.Core;
    using MiviNor.Enumerations.Enum;
    using MiviNor.Interface.ApiManagers;
    using MiviNor.Interface.Provider;

    /// <summary>
    /// Data provider encapsulates individual providers for specifc data like Tools, brands, materials etc
    /// </summary>
    public class DataProvider : IDataProvider
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DataProvider" /> class.
        /// </summary>
        /// <param name="toolkit">The toolkit for making additional instances.</param>
        public DataProvider(IDataProviderToolkit toolkit)
        {
            // Only Brand.A gets a provider up front; other brands are created on demand in
            // GetProvider or ChangeBrands.
            this.BrandToolItemsProvider = new Dictionary<Brand, IToolItemsProvider>
            {
                { Brand.A, toolkit.MakeToolItemsProvider(Brand.A) }
            };

            // All providers are built once here, so every GetProvider call returns the same shared
            // instance except for the per-brand tool items providers.
            this.ToolsTreeDataProvider = toolkit.MakeToolsTreeDataProvider();
            this.FeaturesTreeDataProvider = toolkit.MakeFeaturesTreeDataProvider();

            this.ToolLibraryItemsProvider = toolkit.MakeToolLibraryItemsDataProvider();

            this.MaterialDataProvider = toolkit.MakeMaterialDataProvider();
            this.ECommerceDataProvider = toolkit.MakeECommerceDataProvider();
            this.ExportJobDataProvider = toolkit.MakeExportJobDataProvider();
            this.InventoryDataProvider = toolkit.MakeInventoryDataProvider();
            this.MachinesDataProvider = toolkit.MakeMachinesDataProvider();
            this.FileDataProvider = toolkit.MakeFileDataProvider();
            this.UserNotificationMessageDataProvider = toolkit.MakeUserNotificationMessageDataProvider();
            this.WorkgroupDataProvider = toolkit.MakeWorkgroupDataProvider();
            this.CustomSolutionDataProvider = toolkit.MakeCustomSolutionDataProvider();
            this.IndustrySolutionDataProvider = toolkit.MakeIndustrySolutionDataProvider();
            this.UserContactsProvider = toolkit.MakeUserContactsProvider();
            this.FolderDataProvider = toolkit.MakeFolderDataProvider();

            // The toolkit is kept so that tool items providers can be made for brands later.
            this.DataProviderToolkit = toolkit;
        }

        /// <summary>
        /// Gets the tools tree data provider.
        /// </summary>
        /// <value>
        /// The tools tree data provider.
        /// </value>
        public IToolsTreeDataProvider ToolsTreeDataProvider { get; private set; }

        /// <summary>
        /// Gets the features tree data provider.
        /// </summary>
        /// <value>
        /// The features tree data provider.
        /// </value>
        public IFeaturesTreeDataProvider FeaturesTreeDataProvider { get; private set; }

        /// <summary>
        /// Gets the tool library items provider.
        /// </summary>
        public IToolLibraryItemsProvider ToolLibraryItemsProvider { get; }

        /// <summary>
        /// gets the industry solution data provider
        /// </summary>
        public IIndustrySolutionDataProvider IndustrySolutionDataProvider { get; private set; }

        /// <summary>
        /// Gets the material data provider.
        /// </summary>
        /// <value>
        /// The material data provider.
        /// </value>
        public IMaterialProvider MaterialDataProvider { get; private set; }

        /// <summary>
        /// Gets the E commerce data provider.
        /// </summary>
        /// <value>
        /// The e commerce data provider.
        /// </value>
        public IECommerceDataProvider ECommerceDataProvider { get; private set; }

        /// <summary>
        /// Gets the export job data provider.
        /// </summary>
        /// <value>
        /// The export job data provider.
        /// </value>
        public IExportJobDataProvider ExportJobDataProvider { get; private set; }

        /// <summary>
        /// Gets the inventory data provider.
        /// </summary>
        /// <value>
        /// The inventry data provider.
        /// </value>
        public IInventoryDataProvider InventoryDataProvider { get; private set; }

        /// <summary>
        /// Gets the machines data provider.
        /// </summary>
        /// <value>
        /// The machine data provider.
        /// </value>
        public IMachinesDataProvider MachinesDataProvider { get; set; }

        /// <summary>
        /// Gets or sets the file data provider.
        /// </summary>
        /// <value>
        /// The file data provider.
        /// </value>
        public IFileDataProvider FileDataProvider { get; set; }

        /// <summary>
        /// Gets the user notification message data provider.
        /// </summary>
        /// <value>
        /// The user notification message data provider.
        /// </value>
        public IUserNotificationMessageDataProvider UserNotificationMessageDataProvider { get; private set; }

        /// <summary>
        /// Gets the workgroup data provider.
        /// </summary>
        /// <value>
        /// The workgroup data provider.
        /// </value>
        public IWorkgroupDataProvider WorkgroupDataProvider { get; private set; }

        /// <summary>
        /// Gets the custom solution data provider.
        /// </summary>
        /// <value>
        /// The custom solution data provider.
        /// </value>
        public ICustomSolutionDataProvider CustomSolutionDataProvider { get; private set; }

        /// <summary>
        /// Gets the user contacts data provider.
        /// </summary>
        /// <value>
        /// The user contacts data provider.
        /// </value>
        public IUserContactsProvider UserContactsProvider { get; private set; }

        /// <summary>
        /// Gets the folder data provider.
        /// </summary>
        /// <value>
        /// The folder data provider.
        /// </value>
        public IFolderDataProvider FolderDataProvider { get; }

        /// <summary>
        /// Gets or sets the data provider toolkit.
        /// </summary>
        /// <value>
        /// The data provider toolkit.
        /// </value>
        private IDataProviderToolkit DataProviderToolkit { get; set; }

        /// <summary>
        /// Gets or sets the brand to tool items provider mapping.
        /// </summary>
        /// <value>
        /// The brand to tool items provider mapping.
        /// </value>
        private Dictionary<Brand, IToolItemsProvider> BrandToolItemsProvider { get; set; }

        /// <summary>
        /// Changes the brands.
        /// </summary>
        /// <param name="brands">The brands.</param>
        /// <remarks>
        /// Recreates the tool items providers, calls ToolsTreeDataProvider.ChangeBrands(brands) and resets the feature tree data.
        /// </remarks>
        public void ChangeBrands(IList<Brand> brands)
        {
            // Providers for the listed brands are always replaced, even ones that already exist;
            // providers for brands not in the list are kept.
            brands.ToList().ForEach(b => this.BrandToolItemsProvider[b] = this.DataProviderToolkit.MakeToolItemsProvider(b));

            // The tree is updated after the item providers, so tree data is rebuilt against the
            // new per-brand providers.
            this.ToolsTreeDataProvider.ChangeBrands(brands);
            // The feature tree is only reset, not reloaded, so it is rebuilt the next time it is
            // read.
            this.FeaturesTreeDataProvider.ResetFeatureTreeData();
        }

        /// <summary>
        /// gets the provider instance based on the type passed in
        /// </summary>
        /// <typeparam name="T">the type to instantiate the provider with</typeparam>
        /// <param name="brand">the brand to retrieve</param>
        /// <returns>returns the data provider instance</returns>
        public T GetProvider<T>(Brand brand = Brand.A) where T : IDataServiceProvider
        {
            // Dispatch compares exact types, so asking for a derived or other interface of a
            // provider falls through to the exception.
            var requestedProviderType = typeof(T);

            if (requestedProviderType == typeof(IToolItemsProvider))
            {
                // The dictionary is filled without locking, so concurrent first requests for the
                // same brand can each create a provider.
                if (!this.BrandToolItemsProvider.ContainsKey(brand))
                {
                    this.BrandToolItemsProvider[brand] = this.DataProviderToolkit.MakeToolItemsProvider(brand);
                }

                // Brand is only used for tool items providers; every other type ignores it.
                return (T)this.BrandToolItemsProvider[brand];
            }

            if (requestedProviderType == typeof(IToolsTreeDataProvider))
            {
                // A settable property such as MachinesDataProvider returns whatever was last
                // assigned, including null, which the cast passes through.
                return (T)this.ToolsTreeDataProvider;
            }

            if (requestedProviderType == typeof(IFeaturesTreeDataProvider))
            {
                return (T)this.FeaturesTreeDataProvider;
            }

            if (requestedProviderType == typeof(IMaterialProvider))
            {
                return (T)this.MaterialDataProvider;
            }

            if (requestedProviderType == typeof(IExportJobDataProvider))
            {
                return (T)this.ExportJobDataProvider;
            }

            if (requestedProviderType == typeof(IECommerceDataProvider))
            {
                return (T)this.ECommerceDataProvider;
            }

            if (requestedProviderType == typeof(IInventoryDataProvider))
            {
                return (T)this.InventoryDataProvider;
            }

            if (requestedProviderType == typeof(IMachinesDataProvider))
            {
                return (T)this.MachinesDataProvider;
            }

            if (requestedProviderType == typeof(IFileDataProvider))
            {
                return (T)this.FileDataProvider;
            }

            if (requestedProviderType == typeof(IUserNotificationMessageDataProvider))
            {
                return (T)this.UserNotificationMessageDataProvider;
            }

            if (requestedProviderType == typeof(IWorkgroupDataProvider))
            {
                return (T)this.WorkgroupDataProvider;
            }

            if (requestedProviderType == typeof(ICustomSolutionDataProvider))
            {
                return (T)this.CustomSolutionDataProvider;
            }

            if (requestedProviderType == typeof(IIndustrySolutionDataProvider))
            {
                return (T)this.IndustrySolutionDataProvider;
            }

            if (requestedProviderType == typeof(IUserContactsProvider))
            {
                return (T)this.UserContactsProvider;
            }

            if (requestedProviderType == typeof(IFolderDataProvider))
            {
                return (T)this.FolderDataProvider;
            }

            if (requestedProviderType == typeof(IToolLibraryItemsProvider))
            {
                return (T)this.ToolLibraryItemsProvider;
            }

            // Reached for any type not listed above, including IDataServiceProvider itself.
            throw new System.NotSupportedException("The requested provider type is not supported");
        }
    }
}
