/*
 * Logs a rule-builder application in to the remote services and builds the clients it works with.
 * Run connects to the server, loads brand plugins, opens and authenticates a web session, and
 * creates one tool-selection client and two rule-builder clients that share that session. It then
 * checks that the tool-selector service is compatible, fills each client's local cache, and hands
 * all three clients to the found-item callback. The refresh methods reuse the clients that Run
 * created, so they do nothing until Run has set them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using MiviNor.Client.ServicesInterface.Branding;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.Client.Services.Branding;
using MiviNor.Client.Services.Proxy;
using MiviNor.Client.Services.Remote;
using MiviNor.Client.Services.Types;
using MiviNor.Common;
using MiviNor.Common.Exceptions;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Oav;
using MiviNor.Enumerations.User;

namespace MiviNor.Client.Services.Tasks
{
    public class TaskRuleBuilderLogin : TaskRuleBuilder
    {
        /// <summary>
        /// Stays null until Run has fetched it, and also when GetWebServiceVersion returns null.
        /// </summary>
        private IVersionInformation _toolSelectorWebServiceVersionInfo;
        private IVersionInformation _ruleBuilderWebServiceVersionInfo;
        /// <summary>
        /// Called once at the end of a successful Run, with the rule client, the precondition rule
        /// client and the tool client, in that order.
        /// </summary>
        private readonly Action<IRuleBuilderClient, IRuleBuilderClient, IToolSelectionClient> _foundItemHandler;

        public IRuleBuilderClient PreconditionRuleClient { get; set; }

        public IVersionInformation ToolSelectorWebServiceVersionInfo
        {
            get { return _toolSelectorWebServiceVersionInfo; }
        }

        /// <summary>
        /// Returns "?" while no version information is known, so the text can be shown before or
        /// without a successful login.
        /// </summary>
        public string ToolSelectorWebServiceBuildVersion
        {
            get { return _toolSelectorWebServiceVersionInfo != null ? _toolSelectorWebServiceVersionInfo.ServerVersion : "?"; }
        }

        public IVersionInformation RuleBuilderWebServiceVersionInfo
        {
            get { return _ruleBuilderWebServiceVersionInfo; }
        }

        public string RuleBuilderWebServiceBuildVersion
        {
            get { return _ruleBuilderWebServiceVersionInfo != null ? _ruleBuilderWebServiceVersionInfo.ServerVersion : "?"; }
        }

        /// <summary>
        /// The base gets null for its first argument; the clients are built inside Run and given to
        /// this handler instead.
        /// </summary>
        public TaskRuleBuilderLogin(Action<IRuleBuilderClient, IRuleBuilderClient, IToolSelectionClient> foundItemHandler, Action completedHandler = null,
                                    Action<Exception> exceptionHandler = null, IApplicationSettings applicationSettings = null)
            : base(null, completedHandler, exceptionHandler, applicationSettings)
        {
            _foundItemHandler = foundItemHandler;
        }

        /// <summary>
        /// The body runs through the base Execute, with the completed and exception handlers passed
        /// to the constructor.
        /// </summary>
        public void Run(ServerType serverType, bool? overrideServerSslFlagOpt, List<Uri> overrideServerUriBasesOpt,
                        string ruleLocalCacheStorePath, string preconditionRuleLocalCacheStorePath, string toolLocalCacheStorePath, int defaultRetryCount, int defaultSecondsBetweenRetries,
                        DatabaseSourceOverride ruleDatabaseSourceOverride, bool allowAlternateServerConnections,
                        bool useGenericFeatures)
        {
            Execute(
                () =>
                {
                    // Take(Int16.MaxValue) keeps every URI in practice. For example, with three
                    // server URIs, true keeps all three and false keeps only the first.
                    List<Uri> serverUriBases = UriBaseNames.ServerConnectionUris(serverType, overrideServerSslFlagOpt, overrideServerUriBasesOpt).Take(allowAlternateServerConnections ? Int16.MaxValue : 1).ToList(); //  limit to first if alternate server connections are disallowed
                    var miviNorClient = new MiviNorClient(AppSettings, serverUriBases, defaultRetryCount, defaultSecondsBetweenRetries);

                    IBrandPluginManager brandPluginManager = new BrandPluginManager();
                    string executableDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                    // Plugins are loaded from the "Brand" folder next to the executing assembly.
                    // The plugin manager is still initialised when no directory can be found.
                    if (executableDirectory != null)
                    {
                        brandPluginManager.LoadBrandPlugins(Path.Combine(executableDirectory, "Brand"));
                    }

                    brandPluginManager.InitializeClientInterface(miviNorClient, AppSettings);

                    ToolClient = new ToolSelectionClient(miviNorClient, brandPluginManager, AppSettings);
                    // Registers the tool client under IToolSelectionClient in the shared provider.
                    ApplicationObjectsProvider.Instance.Set<IToolSelectionClient>(ToolClient);

                    // The session has to be opened before it is authenticated, and both must
                    // happen before the rule clients are built, because those clients take
                    // ToolClient.Session.
                    ToolClient.BeginWebSession(ruleDatabaseSourceOverride, ClientAppPrivateLabel.ToolBuilder, MiviNor.Enumerations.Config.ApplicationType.RuleBuilderClient, LanguageId.Unassigned);
                    miviNorClient.BaseServiceClient.AuthenticateSession(ClientAppPrivateLabel.ToolBuilder, null, null);

                    RuleClient = new RuleBuilderClient(AppSettings, ToolClient.Session);
                    PreconditionRuleClient = new RuleBuilderClient(AppSettings, ToolClient.Session);

                    _toolSelectorWebServiceVersionInfo = ToolClient.GetWebServiceVersion();
                    _ruleBuilderWebServiceVersionInfo = RuleClient.GetWebServiceVersion();

                    if (_toolSelectorWebServiceVersionInfo != null && "2.4.1.1" != _toolSelectorWebServiceVersionInfo.ClientServerCompatibilityVersion)
                    {
                        throw new IncompatibleRemoteServiceException();
                    }

                    // Only the main rule client changes with useGenericFeatures; the precondition
                    // client always uses FeatureType.PreConditionRule.
                    FeatureType ruleFeatureType = useGenericFeatures ? FeatureType.GenericFeature : FeatureType.MachiningFeature;

                    // Login initialises with false, while the refresh methods below call the same
                    // Initialize with true.
                    RuleClient.Initialize(ruleLocalCacheStorePath, ruleFeatureType, false);
                    ToolClient.Initialize(AppSettings, true);
                    PreconditionRuleClient.Initialize(preconditionRuleLocalCacheStorePath, FeatureType.PreConditionRule, false);
                    // Runs only if every step above completed without throwing.
                    _foundItemHandler(RuleClient, PreconditionRuleClient, ToolClient);
                });
        }

        /// <summary>
        /// The feature type is supplied by the caller here, so it can differ from the one Run
        /// chose.
        /// </summary>
        public void RefreshRuleCache(string ruleLocalCacheStorePath, FeatureType featureType)
        {
            if (RuleClient != null)
                RuleClient.Initialize(ruleLocalCacheStorePath, featureType, true);
        }

        public void RefreshPreconditionRuleCache(string preconditionRuleClientStoreCache)
        {
            if (PreconditionRuleClient != null)
                PreconditionRuleClient.Initialize(preconditionRuleClientStoreCache, FeatureType.PreConditionRule, true);
        }
    }
}
