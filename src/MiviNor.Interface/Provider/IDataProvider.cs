/*
 * Central access point to the data services. It offers typed properties for the common providers,
 * a generic lookup by brand, and a method that changes the active brands.
 */
using MiviNor.Interface.ApiManagers;
using MiviNor.Enumerations.Enum;
using System.Collections.Generic;

namespace MiviNor.Interface.Provider
{
    public interface IDataProvider
    {
        /// <summary>
        /// Only this property and FileDataProvider have setters, and every other provider property
        /// is get-only.
        /// </summary>
        IMachinesDataProvider MachinesDataProvider { get; set; }
        IToolsTreeDataProvider ToolsTreeDataProvider { get; }
        IFeaturesTreeDataProvider FeaturesTreeDataProvider { get; }
        IFileDataProvider FileDataProvider { get; set; }
        IToolLibraryItemsProvider ToolLibraryItemsProvider { get; }
        IMaterialProvider MaterialDataProvider { get; }
        IECommerceDataProvider ECommerceDataProvider { get; }        
        IExportJobDataProvider ExportJobDataProvider { get; }
        IInventoryDataProvider InventoryDataProvider { get; }
        IUserNotificationMessageDataProvider UserNotificationMessageDataProvider { get; }
        IWorkgroupDataProvider WorkgroupDataProvider { get; }
        IUserContactsProvider UserContactsProvider { get; }

        /// <summary>
        /// T must implement IDataServiceProvider, as IToolsTreeDataProvider, IECommerceDataProvider
        /// and IExportJobDataProvider do. brand defaults to ModularServices.
        /// </summary>
        T GetProvider<T>(Brand brand = Brand.ModularServices) where T : IDataServiceProvider;
        void ChangeBrands(IList<Brand> brands);
    }
}
