/*
 * Declares one factory method per kind of data provider, so callers get every provider through a
 * single toolkit abstraction; the tool items method is the only one that takes an argument, a
 * brand.
 */
using MiviNor.Enumerations.Enum;
using MiviNor.Interface.ApiManagers;
using MiviNor.Interface.Provider;

namespace MiviNor.API.Provider
{
    public interface IDataProviderToolkit
    {
        /// <summary>
        /// Leaving out the brand passes Brand.None; the interface itself does not say how an
        /// implementation treats that value.
        /// </summary>
        IToolItemsProvider MakeToolItemsProvider(Brand brand = Brand.None);
        IToolsTreeDataProvider MakeToolsTreeDataProvider();
        IFeaturesTreeDataProvider MakeFeaturesTreeDataProvider();
        IToolLibraryItemsProvider MakeToolLibraryItemsDataProvider();
        IMaterialProvider MakeMaterialDataProvider();
        IECommerceDataProvider MakeECommerceDataProvider();
        IExportJobDataProvider MakeExportJobDataProvider();
        IInventoryDataProvider MakeInventoryDataProvider();
        IMachinesDataProvider MakeMachinesDataProvider();
        IFileDataProvider MakeFileDataProvider();
        IUserNotificationMessageDataProvider MakeUserNotificationMessageDataProvider();
        IWorkgroupDataProvider MakeWorkgroupDataProvider();
        ICustomSolutionDataProvider MakeCustomSolutionDataProvider();
        IIndustrySolutionDataProvider MakeIndustrySolutionDataProvider();
        IUserContactsProvider MakeUserContactsProvider();
        IFolderDataProvider MakeFolderDataProvider();
    }
}
