/*
 * Client contract for the tool selection services. It covers starting a web session,
 * initialisation, brand catalogs, product and feature trees, property lookup, preferred and new
 * tool ids, job and assembly reports, user tasks and logging.
 */
using MiviNor.Client.Serializable.Api;
using MiviNor.Client.ServicesInterface.Branding;
using MiviNor.Client.ServicesInterface.Remote;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.MachiningFeature;
using MiviNor.Enumerations.Config;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Oav;
using MiviNor.Enumerations.User;
using System;
using System.Collections.Generic;

namespace MiviNor.Client.Services.Proxy
{
    public interface IToolSelectionClient
    {
        IApplicationSettings ApplicationSettings { get; }
        /// <summary>
        /// The session is begun for a private label, an application type and a default language,
        /// with an override for the rule database source.
        /// </summary>
        IBeginWebSessionResponse BeginWebSession(DatabaseSourceOverride ruleDatabaseSourceOverride, ClientAppPrivateLabel privateLabel, ApplicationType applicationType, LanguageId defaultLanguage);
        IBrandCatalogActions BrandCatalogsManager { get; }
        ClientIToolProductTree ClientToolProductTree { get; }
        ClientIToolProductTree GetClientToolProductTree(Brand brand);
        IMachiningFeatureNode GetFeatureTreeRoot(Brand brand);
        /// <summary>
        /// lastModifiedUtc is passed by ref, so the caller's stored timestamp goes in and can be
        /// replaced. expiresUtc is an out value set by the call.
        /// </summary>
        IList<long> GetNewToolObjectIds(IApplicationSettings applicationSettings, Brand brand, ref DateTime? lastModifiedUtc, out DateTime? expiresUtc);
        /// <summary>
        /// Uses the same ref timestamp and out expiry pattern as GetNewToolObjectIds.
        /// </summary>
        IPreferredItems GetPreferredToolObjectIds(IApplicationSettings applicationSettings, Brand brand, ref DateTime? lastModifiedUtc, out DateTime? expiresUtc);
        ITypedProperty GetPropById(PropId id);
        /// <summary>
        /// By default this returns the main root; the flag asks for the secondary one.
        /// </summary>
        long GetRootNodeId(Brand brand, bool getSecondaryRootNodeId = false);
        /// <summary>
        /// This overload picks the root by assembly side instead of the flag.
        /// </summary>
        long GetRootNodeId(AssemblyToolItemSide assemblyToolItemSide, Brand brand);
        List<ITaskInformation> GetUserTasks();
        System.IO.Stream DownloadJobReport(long jobId, IApplicationSettings currentSettings, ClientAppPrivateLabel privateLabel, ServicesInterface.Types.IJobReportRequest request);
        System.IO.Stream GenerateToolAssembliesReport(IApplicationSettings currentSettings, ClientAppPrivateLabel privateLabel, List<long> toolAssemblyIds, ServicesInterface.Types.IJobReportRequest request);
        IVersionInformation GetWebServiceVersion();
        /// <summary>
        /// Both flags are optional: one waits for completion, the other skips initialisation for
        /// tests.
        /// </summary>
        void Initialize(IApplicationSettings currentSettings, bool waitUntilComplete = false, bool skipInitforTest = false);
        /// <summary>
        /// By default the caller does not wait until every listed brand is loaded.
        /// </summary>
        void LoadBrandCatalogs(IList<Brand> brands, bool waitUntilAllBrandsLoaded = false);
        void Log(string context, Exception ex);
        void Log(string context, string message);
        bool LoggedIn { get; }
        IMiviNorClient MiviNorClient { get; }
        IServicesSession Session { get; }
        /// <summary>
        /// A single task is addressed by its id, with separate cancel and dismiss flags.
        /// </summary>
        ITaskInformation UpdateTask(int taskId, bool cancel, bool dismiss);
        bool WaitForPropertyCache();
    }
}
