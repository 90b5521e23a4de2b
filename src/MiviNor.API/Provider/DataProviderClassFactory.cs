/*
 * Builds each data provider on request by pairing the shared tool selection client and application
 * settings with the matching service clients, which are read from the aggregate client at call
 * time. Every Make method creates a new instance, so nothing is cached between calls and callers
 * own what they get. The three dependencies are stored once in the constructor and never replaced.
 */
using MiviNor.Client.Services.Proxy;
using MiviNor.Client.ServicesInterface.Remote;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.Enumerations.Enum;
using MiviNor.Interface.ApiManagers;
using MiviNor.Interface.Provider;

namespace MiviNor.API.Provider
{
  public class DataProviderClassFactory : IDataProviderToolkit
  {
    readonly IMiviNorClient _miviNorClient;
    readonly IApplicationSettings _applicationSettings;
    readonly IToolSelectionClient _toolClient;

    public DataProviderClassFactory(IToolSelectionClient toolClient, IMiviNorClient miviNorClient, IApplicationSettings applicationSettings)
    {
      _toolClient = toolClient;
      _miviNorClient = miviNorClient;
      _applicationSettings = applicationSettings;
    }

    /// <summary>
    /// Brand defaults to MiviNor; the brand-specific provider choice is left to the tool items
    /// factory.
    /// </summary>
    public IToolItemsProvider MakeToolItemsProvider(Brand brand = Brand.MiviNor)
    {
      // Each call builds a fresh inner factory with the tool client and settings, so no state
      // carries over between calls.
      return new ToolItemsProvider.ToolItemsProviderFactory(_toolClient, _applicationSettings).GetToolItemsProvider(brand);
    }

    public IToolsTreeDataProvider MakeToolsTreeDataProvider()
    {
      // Gets the most clients of any provider here: files, tool products, assemblies, jobs and
      // tool libraries, besides the tool client and settings.
      return new ToolsTreeDataProvider(_toolClient, _miviNorClient.FileServiceClient, _miviNorClient.ToolProductServiceClient, _miviNorClient.ToolAssemblyClient, _miviNorClient.JobServiceClient, _miviNorClient.ToolLibraryServiceClient, _applicationSettings);
    }

    public IFeaturesTreeDataProvider MakeFeaturesTreeDataProvider()
    {
      // Argument order matters: settings sit between the rule engine client and the tool library
      // client.
      return new FeaturesTreeDataProvider(_toolClient, _miviNorClient.RuleEngineServiceClient, _applicationSettings, _miviNorClient.ToolLibraryServiceClient);
    }

    public IToolLibraryItemsProvider MakeToolLibraryItemsDataProvider()
    {
      // This factory passes no tool selection client here, nor to the material, machines, file,
      // notification, workgroup, custom solution, contacts or folder providers.
      return new ToolLibraryItemsProvider(_miviNorClient.ToolLibraryServiceClient, _applicationSettings);
    }

    public IIndustrySolutionDataProvider MakeIndustrySolutionDataProvider()
    {
      return new IndustrySolutionDataProvider(_toolClient, _miviNorClient.IndustrySolutionServiceClient, _applicationSettings);
    }

    public IMaterialProvider MakeMaterialDataProvider()
    {
      return new MaterialProvider(_miviNorClient.MaterialServiceClient, _applicationSettings);
    }

    public IECommerceDataProvider MakeECommerceDataProvider()
    {
      // The tool client passed here is the one GetGlobalAvailability checks for null before
      // calling the service.
      return new ECommerceDataProvider(_toolClient, _miviNorClient.ECommerceServiceClient, _applicationSettings);
    }

    public IExportJobDataProvider MakeExportJobDataProvider()
    {
      return new ExportJobDataProvider(_toolClient, _miviNorClient.ExportJobServiceClient, _applicationSettings);
    }

    public IInventoryDataProvider MakeInventoryDataProvider()
    {
      return new InventoryDataProvider(_toolClient, _miviNorClient.InventoryServiceClient, _applicationSettings);
    }

    public IMachinesDataProvider MakeMachinesDataProvider()
    {
      return new MachinesDataProvider(_miviNorClient.NcMachineServiceClient, _applicationSettings);
    }

    public IFileDataProvider MakeFileDataProvider()
    {
      // Shares the file and tool assembly clients with the tools tree provider.
      return new FileDataProvider(_miviNorClient.FileServiceClient, _miviNorClient.ToolAssemblyClient, _applicationSettings);
    }

    public IUserNotificationMessageDataProvider MakeUserNotificationMessageDataProvider()
    {
      return new UserNotificationMessageDataProvider(_miviNorClient.UserNotificationMessageClient, _applicationSettings);
    }

    public IWorkgroupDataProvider MakeWorkgroupDataProvider()
    {
      return new WorkgroupDataProvider(_miviNorClient.WorkgroupServiceClient, _miviNorClient.CollaborationServiceClient, _applicationSettings);
    }

    public ICustomSolutionDataProvider MakeCustomSolutionDataProvider()
    {
      // Settings come first here, before the custom solution client, unlike the other
      // constructors.
      return new CustomSolutionDataProvider(_applicationSettings, _miviNorClient.CustomSolutionServiceClient);
    }

    public IUserContactsProvider MakeUserContactsProvider()
    {
      // Reuses the workgroup client also given to the workgroup provider, alongside the base
      // service client.
      return new UserContactsProvider(_miviNorClient.BaseServiceClient, _miviNorClient.WorkgroupServiceClient, _applicationSettings);
    }

    public IFolderDataProvider MakeFolderDataProvider()
    {
      return new FolderDataProvider(_miviNorClient.FolderServiceClient, _applicationSettings);
    }
  }
}
