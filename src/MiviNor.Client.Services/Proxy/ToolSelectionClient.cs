using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.ServiceModel;
using System.Linq;
using System.Threading.Tasks;
using System.Net.Http;
using MiviNor.Client.Serializable.Api;
using MiviNor.Client.Serializable.Types;
using MiviNor.Common.Core.Exceptions;
using MiviNor.Common.Core.Helpers;
using MiviNor.Common.DrateDex;
using MiviNor.Common.DrateDex.Exceptions;
using MiviNor.Client.Services.Remote;
using MiviNor.Client.Services.Types;
using MiviNor.Client.Services.Utility;
using MiviNor.Client.ServicesInterface.Branding;
using MiviNor.Client.ServicesInterface.Remote;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.Client.ServicesInterface.Types;
using MiviNor.DataContracts;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Config;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Oav;
using MiviNor.Enumerations.User;
using MiviNor.Interface.ProductTree;
using MiviNor.DataContractsInterface.MachiningFeature;
namespace MiviNor.Client.Services.Proxy
{
    /// <summary>
    /// Provides the local tool selection document API, returned by <see cref="ToolSelectionClient"/> together with
    /// a notification interface to implement in the GUI application.
    /// </summary>
    [Guid("795AD765-C710-47D7-A019-5612DAC198F3")]
    
    public class ToolSelectionClient : IToolSelectionClient, IDisposable
    {
        /// <summary>
        /// Static: every instance shares this field, and each constructor overwrites it.
        /// </summary>
        private static IBrandCatalogActions _brandCatalogsManager;
        public readonly IMiviNorClient _miviNorClient;
        /// <summary>
        /// Static and shared across instances. The last constructor or Initialize call decides the
        /// settings, and with them CurrentBrand, for all of them.
        /// </summary>
        public static IApplicationSettings _applicationSettings = null;
        private bool _initialized;
        private readonly List<Task> _tasks = new List<Task>();
        /// <summary>
        /// Static, so tree loads are serialized across instances, not just within this one.
        /// </summary>
        private static volatile object _getToolProductTreeLock = new object();
        private volatile object _treeCacheLock = new object();
        private readonly object _featureTreeLock = new object();
        public Dictionary<Brand, Task> _initializationTasks = new Dictionary<Brand, Task>();
        public object _initializationTasksLock = new object();
        /// <summary>
        /// In milliseconds. 120000 ms is 2 minutes.
        /// </summary>
        private const int WaitTimeout = 120000;
        private bool _disposed = false;

        private object _loadPropertyCacheLock = new object();
        private Task _propertyLoadingTask = null;

        /// <summary>
        /// Gets a value indicating whether or not the ToolSelection object has been initialized.
        /// </summary>
        public bool LoggedIn { get { return _initialized; } }

        /// <summary>
        /// Get the current session object
        /// </summary>
        public IServicesSession Session { get { return _miviNorClient.Session; } }

        /// <summary>
        /// Returns the Webservice UserId of the current signed-in user.
        /// </summary>
        public long WebServiceUserId
        {
            get
            {
                // -1 means no session exists.
                if (this.Session == null)
                {
                    return -1L;
                }

                lock (Session)
                {
                    return this.Session.MiviNorUser.UserId;
                }
            }
        }

        /// <summary>
        /// Gets BrandCatalogsManager.
        /// </summary>
        public IBrandCatalogActions BrandCatalogsManager
        {
            get { return _brandCatalogsManager; }
        }

        public bool IsPropCacheLoaded
        {
            get
            {
                return _miviNorClient.IsPropCacheLoaded;
            }
        }

        /// <summary>
        /// Gets ApplicationSettings.
        /// </summary>
        public IApplicationSettings ApplicationSettings { get { return _applicationSettings; } }

        /// <summary>
        /// Returns the webservice API.
        /// </summary>
        public IMiviNorClient MiviNorClient { get { return _miviNorClient; } }

        /// <summary>
        /// Method gets ToolProductTree.
        /// </summary>
        public ClientIToolProductTree ClientToolProductTree
        {
            // Unlike GetClientToolProductTree, this neither waits for initialization nor takes the
            // tree lock, so it can return a tree that is still loading, or null.
            get
            {
                if (_brandCatalogsManager != null)
                {
                    return _brandCatalogsManager.GetClientToolProductTree(_applicationSettings.CurrentBrand);
                }

                return null;
            }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="currentSettings">Default constructor</param>
        /// <param name="brandCatalogsManager"></param>
        /// <param name="uriBases"></param>
        /// <param name="defaultRetryCount"></param>
        /// <param name="defaultSecondsBetweenRetries"></param>
        public ToolSelectionClient(IApplicationSettings currentSettings, IBrandCatalogActions brandCatalogsManager, List<Uri> uriBases = null, int defaultRetryCount = 0, int defaultSecondsBetweenRetries = 10)
        {
            _applicationSettings = currentSettings;
            _miviNorClient = new MiviNorClient(_applicationSettings, uriBases, defaultRetryCount, defaultSecondsBetweenRetries);
            _brandCatalogsManager = brandCatalogsManager;

            //set property cache
            ((MiviNor.Client.Services.Remote.MiviNorClient)_miviNorClient).WaitForPropertyCacheAction = WaitForInitializationTasksToComplete;

            // Done last, after the settings, the catalog manager and the wait callback are in
            // place.
            _miviNorClient.InitializeStatefullServiceClients(this);
        }

        /// <summary>
        /// Constructors for special uses - UI Mocking
        /// </summary>
        public ToolSelectionClient(IMiviNorClient miviNorClient, IBrandCatalogActions brandCatalogsManager, IApplicationSettings currentSettings)
        {
            _miviNorClient = miviNorClient;
            ((MiviNor.Client.Services.Remote.MiviNorClient)_miviNorClient).WaitForPropertyCacheAction = WaitForInitializationTasksToComplete;

            _applicationSettings = currentSettings;
            _brandCatalogsManager = brandCatalogsManager;
            _miviNorClient.InitializeStatefullServiceClients(this);
        }

        public IBeginWebSessionResponse BeginWebSession(DatabaseSourceOverride ruleDatabaseSourceOverride, ClientAppPrivateLabel privateLabel, ApplicationType applicationType, LanguageId defaultLanguage)
        {
            var response = (BeginWebSessionResponse)_miviNorClient.Session.BeginWebSession(
                IdentityTokensHandler.MachineToken,
                IdentityTokensHandler.GetUserTokens((int)privateLabel),
                ruleDatabaseSourceOverride,
                privateLabel,
                applicationType,
                defaultLanguage);

            // A null response and an unauthenticated machine both count as failure. No tokens are
            // stored in that case.
            if (response == null || response.MachineAuthenticationLevel == MachineAuthenticationLevel.Unauthenticated)
            {
                throw new ClientException("Beginning the Session failed!");
            }

            // The machine token is replaced on every successful session start. User tokens are
            // stored per private label, keyed by its int value, and only when the response carries
            // any.
            IdentityTokensHandler.MachineToken = response.NewMachineToken;
            if (response.UserInformationByTokenOpt != null && 
                response.UserInformationByTokenOpt.Any())
            {
                IdentityTokensHandler.SetUserTokens(response.UserInformationByTokenOpt.Keys.ToList(), (int) privateLabel);
            }

            return response;
        }

        #region Standard impl of IDisposable
        /// <summary>
        /// Disposes of the unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);

            // Take this object off the finalization(Critical Finalization) queue and prevent 
            // finalization code for this object from executing a second time.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Finalizer, designed to clean up the managed and unmanaged resources.
        /// </summary>
        ~ToolSelectionClient()
        {
            // Do not re-create Dispose clean-up code here.
            // Calling Dispose(false) is optimal in terms of
            // readability and maintainability.
            Dispose(false);
        }

        /// <summary>
        /// Clean up managed and unmanaged objects, native and generic.
        /// </summary>
        /// <param name="disposing"></param>
        /// <filterpriority>2</filterpriority>
        protected virtual void Dispose(bool disposing)
        {
            // The flag keeps repeated Dispose calls from disposing the client more than once.
            if (!_disposed)
            {
                _miviNorClient.Dispose();
                _disposed = true;
            }
        }
        #endregion

        /// <summary>
        /// Common code called whenever a State is initialized.
        /// </summary>
        public void Initialize(IApplicationSettings currentSettings, bool waitUntilComplete = false, bool skipInitforTest = false)
        {
            AutoResetEvent lockSet = new AutoResetEvent(false);
            _applicationSettings = currentSettings;

            Brand brand = currentSettings.CurrentBrand;

            // Marks the object initialized without loading anything, so queries reach the client
            // with no catalog data behind them.
            if (skipInitforTest)
            {
                _initialized = true;
                return;
            }

            _tasks.Clear();

            // AllCatalog returns before _initialized is set, so the query methods keep throwing
            // ClientException until another brand is initialized.
            if (brand == Brand.AllCatalog)
            {
                return;
            }

            Initialize(brand, lockSet);

            if (!lockSet.WaitOne(5000))
            {
                MiviNor.CommonMobile.Logger.Log.Error("ToolSelectionClient.Initialize() could not wait for lockSet.WaitOne");
            }

            // Task.WaitAll with a timeout returns false instead of throwing once WaitTimeout
            // expires. _initialized is set either way.
            if (waitUntilComplete && _tasks.Any())
            {
                Task.WaitAll(_tasks.ToArray(), WaitTimeout);
            }

            _initialized = true;
        }


        /// <summary>
        /// Brands are deduplicated, and each one that is not yet loaded gets its own long-running
        /// initialization. Exceptions from the wait are swallowed.
        /// </summary>
        public void LoadBrandCatalogs(IList<Brand> brands, bool waitUntilAllBrandsLoaded = false)
        {
            _tasks.Clear();

            foreach (var b in brands.Distinct())
            {
                Brand innerBrand = b;
                Task.Factory.StartNew(()
                =>
                {
                    if (!_brandCatalogsManager.IsBrandCatalogTreeLoaded(innerBrand))
                    {
                        // Each brand gets its own event that nothing waits on. Only the public
                        // Initialize waits on lockSet.
                        Initialize(innerBrand, new AutoResetEvent(false));
                    }
                },
                    TaskCreationOptions.LongRunning);
            }

            if (!waitUntilAllBrandsLoaded)
            {
                return;
            }

            // wait until tree is loaded
            try
            {
                // Only the task3 chains that Initialize has already added to _tasks by this point
                // are waited on. The starter tasks from StartNew are not recorded in _tasks.
                if (_tasks.Any())
                {
                    Task.WaitAll(_tasks.ToArray(), WaitTimeout);
                    _tasks.Clear();
                }
                else
                {
                    return;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Builds a three-step chain for one brand: property cache, then tool tree, then material
        /// descriptions. Only the last step is recorded, because it cannot start before the earlier
        /// two have ended.
        /// </summary>
        private void Initialize(Brand brand, AutoResetEvent lockSet)
        {
            try
            {
                var task2CompletionSource = new TaskCompletionSource<bool>();

                Task taskStep2;
                // Concurrent calls for different brands share one property-cache load. Whoever
                // finds no running task starts one, and the others chain onto it.
                lock (_loadPropertyCacheLock)
                {
                    if (_miviNorClient.IsPropCacheLoaded)
                    {
                        taskStep2 = TaskHelper3.CompletedTask;
                    }
                    else if (_propertyLoadingTask != null)
                    {
                        taskStep2 = _propertyLoadingTask;
                    }
                    else
                    {
                        _propertyLoadingTask = taskStep2 = new Task(() =>
                        {
                            try
                            {
                                LoadPropertyCache(brand);
                                _miviNorClient.PropCache =
                                    _brandCatalogsManager.GetPropertyCache(brand);
                            }
                            finally
                            {
                                // Cleared once the load ends, so later calls take the
                                // IsPropCacheLoaded branch or start a new load instead of
                                // reusing a finished task.
                                _propertyLoadingTask = null;
                            }
                        },
                            TaskCreationOptions.LongRunning);

                        taskStep2.Start();
                    }
                }
                
                // make exceptions explicit, otherwise we may see TaskExceptions in the task finalizer
                taskStep2.LogExceptions();

                var task2 = new Task
                    (() =>
                    {
                        try
                        {

                            lock (_treeCacheLock)
                            {
                                // Signalled only once this task holds _treeCacheLock, so a caller
                                // released by the public Initialize finds any later
                                // GetClientToolProductTree call blocked until the tree load below
                                // has finished. The tree task itself starts only after the
                                // property cache step, so that wait can also run out while the
                                // cache is still loading.
                                lockSet.Set();

                                // Lock order is _treeCacheLock, then the static
                                // _getToolProductTreeLock. The static lock serializes tree loads
                                // across every instance.
                                lock (_getToolProductTreeLock)
                                {
                                    try
                                    {
                                        if (_brandCatalogsManager != null)
                                        {
                                            if (_brandCatalogsManager.IsBrandCatalogTreeAvailable(brand) &&
                                                !_brandCatalogsManager.IsBrandCatalogTreeLoaded(brand))
                                            {
                                                _brandCatalogsManager.LoadToolTree(brand);
                                            }
                                        }
                                    }
                                    catch (ClientWebServiceException ex)
                                    {
                                        MiviNor.CommonMobile.Logger.Log.Error("ClientWebServiceException, uri:{0}, message:{1}, user message:{2}", ex.Uri, ex.Message, ex.EndUserMessage);
                                    }
                                    catch (Exception e)
                                    {
                                        MiviNor.CommonMobile.Logger.Log.Error("Exception: {0}", e);
                                        throw;
                                    }
                                }
                            }
                        }
                        finally
                        {
                            // Indicate that the step is finished.
                            task2CompletionSource.SetResult(true);
                        }
                    },
                        TaskCreationOptions.LongRunning);

                Task task3 = new Task(()
                    =>
                {
                    if (_brandCatalogsManager != null && !_brandCatalogsManager.IsBrandMaterialDescriptionsLoaded(brand))
                    {
                        _brandCatalogsManager.LoadMaterialDescriptions(brand, null);
                    }
                },
                    TaskCreationOptions.LongRunning);

                // make exceptions explicit, otherwise we may see TaskExceptions in the task finalizer
                task3.LogExceptions(
                    () =>
                    {
                    });


                // ContinueWith runs whatever the outcome of the cache step, so the tree still
                // loads when the property cache load faulted.
                taskStep2.ContinueWith(t => { task2.Start(); });
                // The completion source is set in task2's finally block, so task3 starts even when
                // the tree load threw.
                task2CompletionSource.Task.ContinueWith(t => { task3.Start(); });

                _tasks.Add(task3);

                lock (_initializationTasksLock)
                {
                    // Waiting on task3 covers the whole chain, because task3 starts only after
                    // task2 ended and task2 only after the cache step. A repeated call for the
                    // same brand replaces the entry.
                    _initializationTasks[brand] = TaskHelper3.WhenAll(new Task[] { task3 });
                }
            }
            catch (AggregateException)
            {
            }
        }

        private void LoadPropertyCache(Brand brand)
        {
            if (_brandCatalogsManager.IsBrandPropertyCacheLoaded(brand))
            {
                return;
            }

            _brandCatalogsManager.LoadPropertyCache(brand);
        }

        /// <summary>
        /// Call this routine to get the current web service version.
        /// </summary>
        /// <returns>IVersionInformation</returns>
        public IVersionInformation GetWebServiceVersion()
        {
            lock (_miviNorClient.Session)
            {
                return _miviNorClient.Session.VersionInformation;
            }
        }

        /// <summary>
        /// Call this routine to have the web service generate the job report.
        /// </summary>
        /// <param name="jobId"></param>
        /// <param name="currentSettings"></param>
        /// <param name="privateLabel"></param>
        /// <param name="request"></param>
        /// <returns>Stream</returns>
        public Stream DownloadJobReport(long jobId, IApplicationSettings currentSettings, ClientAppPrivateLabel privateLabel, IJobReportRequest request)
        {
            return new UserReportServiceClient(_miviNorClient).GenerateJobReport(jobId, currentSettings, privateLabel, request);
        }

        /// <summary>
        /// Generates a report with the specified tool assemblies
        /// </summary>
        /// <param name="jobId"></param>
        /// <param name="privateLabel"></param>
        /// <param name="request"></param>
        /// <returns>ITaskInformation</returns>
        public ITaskInformation QueueJobReport(long jobId, ClientAppPrivateLabel privateLabel, IJobReportRequest request)
        {
            return new UserReportServiceClient(_miviNorClient).QueueJobReport(jobId, this.ApplicationSettings, privateLabel, request);
        }

        /// <summary>
        /// Returns all of the tasks for current user.
        /// </summary>
        /// <returns>List of ITaskInformation</returns>
        public List<ITaskInformation> GetUserTasks()
        {
            return new UserReportServiceClient(_miviNorClient).GetUserTasks();
        }

        /// <summary>
        /// Updates the specified task.
        /// </summary>
        /// <param name="taskId"></param>
        /// <param name="cancel"></param>
        /// <param name="dismiss"></param>
        /// <returns>ITaskInformation</returns>
        public ITaskInformation UpdateTask(int taskId, bool cancel, bool dismiss)
        {
            return new UserReportServiceClient(_miviNorClient).UpdateTask(ApplicationSettings, taskId, cancel, dismiss);
        }

        /// <summary>
        /// Returns the task result (processed Report) for the specified task.
        /// </summary>
        /// <param name="taskId"></param>
        /// <returns>ITaskInformation</returns>
        public MemoryStream GetTaskResult(int taskId, out string filename)
        {
            return new UserReportServiceClient(_miviNorClient).GetTaskResult(taskId, out filename);
        }

        /// <summary>
        /// Call this routine to have the web service generate the My Tools report.
        /// </summary>
        /// <param name="toolAssemblyIds"></param>
        /// <param name="currentSettings"></param>
        /// <param name="privateLabel"></param>
        /// <param name="request"></param>
        /// <returns>Stream</returns>
        public Stream GenerateToolAssembliesReport(IApplicationSettings currentSettings, ClientAppPrivateLabel privateLabel, List<long> toolAssemblyIds, IJobReportRequest request)
        {
            return new UserReportServiceClient(_miviNorClient).GenerateMyToolsReport(currentSettings, privateLabel, toolAssemblyIds, request);
        }

        /// <summary>
        /// Gets the root tree node ID for the tool-selector tree.
        /// </summary>
        /// <param name="brand">The brand</param>
        /// <param name="getSecondaryRootNodeId">If this is set, then we get the 'SecondaryRootNodeId'.</param>
        /// <returns></returns>
        public long GetRootNodeId(Brand brand, bool getSecondaryRootNodeId = false)
        {
            // GetClientToolProductTree returns null on any failure, so the brand's tree must have
            // loaded before this is called.
            var tree = this.GetClientToolProductTree(brand);
            return !getSecondaryRootNodeId ? tree.RootNodeId : tree.SecondaryRootNodeId;
        }

        /// <summary>
        /// Get the root node id for given assembly and tool item side.
        /// </summary>
        /// <param name="assemblyToolItemSide">The AssemblyToolItemSide like Holder, DrillTool_TopLeft, DrillTool_BottomLeft, DrillTool_TopRight or DrillTool_BottomRight.</param>
        /// <param name="brand">The brand</param>
        /// <returns></returns>
        public long GetRootNodeId(AssemblyToolItemSide assemblyToolItemSide, Brand brand)
        {
            // Only DrillTool_BottomRight may use the secondary root, and only when its id is
            // positive. Every other side, or a secondary id of 0 or less, gets the primary root.
            if (assemblyToolItemSide == AssemblyToolItemSide.DrillTool_BottomRight)
            {
                // check if secondary root nodeid exists
                var secondaryRootNodeId = GetRootNodeId(brand, true);
                if (secondaryRootNodeId > 0)
                {
                    return secondaryRootNodeId;
                }
            }

            // fallback to default root nodeid
            return GetRootNodeId(brand, false);
        }

        /// <summary>
        /// Wait for the property cache to load.
        /// </summary>
        /// <returns></returns>
        public bool WaitForPropertyCache()
        {
            return _miviNorClient.WaitForPropertyCache();
        }
        /// <summary>
        /// Gets the Root node of the Feature tree.
        /// </summary>
        /// <returns></returns>
        public IMachiningFeatureNode GetFeatureTreeRoot(Brand brand)
        {
            // Held across the check and the load, so concurrent callers on this instance load a
            // brand's feature tree once.
            lock (_featureTreeLock)
            {
                if (!_brandCatalogsManager.IsBrandFeatureTreeDataLoaded(brand))
                {
                    _brandCatalogsManager.LoadFeatureTreeData(brand);
                }

                return _brandCatalogsManager.GetFeatureTreeData(brand);
            }
        }
        public PropertyID GetPropertyId(PropId propId)
        {
            // The lookup may return null. The result is wrapped whatever it is.
            return new PropertyID(_miviNorClient.GetPropByIdElseNull(propId));
        }

        /// <summary>
        /// Send a client log message to the webservice.
        /// </summary>
        /// <param name="context">Context parameter message.</param>
        /// <param name="ex">Exception to log.</param>
        public void Log(string context, Exception ex)
        {
            Logger.Current.Log(context, ex, true);
        }

        public void Log(string context, string message)
        {
            Logger.Current.Log(context, message, true);
        }

        /// <summary>
        ///  Debugging item.
        /// </summary>
        /// <param name="clientTreeToRet"></param>
        /// <returns></returns>
        private string TreeToString(ClientIToolProductTree clientTreeToRet)
        {
            var sb = new StringBuilder();

            TreeToStringRec(clientTreeToRet.RootNode, 1, sb);

            // Writes tree.txt in the current working directory, replacing any existing file.
            using (TextWriter tw = new StreamWriter("tree.txt"))
            {
                tw.Write(sb.ToString());
                tw.Close();
            }

            return sb.ToString();
        }

        /// <summary>
        ///  Debugging item.
        /// </summary>
        /// <param name="clientIToolProductTreeNode"></param>
        /// <param name="depth"></param>
        /// <param name="sb"></param>
        private void TreeToStringRec(ClientToolProductTreeNode clientIToolProductTreeNode, int depth, StringBuilder sb)
        {
            // The depth is right-aligned in 4 characters and followed by 3 spaces per level. For
            // example, depth 2 gives "   2" plus 6 spaces.
            sb.Append($"{depth,4}");

            for (int i = 0; i < depth * 3; i++)
            {
                sb.Append(" ");
            }

            long childCount = 0;
            // Child counts are read for the "All" query in the current context and brand, in inch
            // units.
            var cacheId = new ClientCacheID(
                    new QueryString("All"),
                    _applicationSettings.CurrentQueryContext,
                    _applicationSettings.CurrentBrand,
                    null,
                    Units.ImperialInch);
            clientIToolProductTreeNode.TryGetChildCount(cacheId, out childCount);

            sb.AppendLine(clientIToolProductTreeNode.ID + " - " + clientIToolProductTreeNode.NodeName + " Child Count: " + childCount + " " + clientIToolProductTreeNode.GetAllCache());

            Parallel.ForEach(clientIToolProductTreeNode.ChildNodes, node =>
            {
                TreeToStringRec(node, depth + 1, sb);
            });
        }

        /// <summary>
        /// Calls to this overload are removed from builds without the DEBUG symbol. Children are
        /// written in order, one after another.
        /// </summary>
        [Conditional("DEBUG")]
        private void TreeToStringRec(ClientToolProductTreeNode clientIToolProductTreeNode, int depth, Action<string> write)
        {
            write($"{depth,4}");
            for (int i = 0; i < depth * 3; i++)
            {
                write(" ");
            }
            long childCount = 0;
            var cacheId = new ClientCacheID(
              new QueryString("All"),
              _applicationSettings.CurrentQueryContext,
              _applicationSettings.CurrentBrand,
              null,
              Units.ImperialInch);
            clientIToolProductTreeNode.TryGetChildCount(cacheId, out childCount);
            write($"\r\n{clientIToolProductTreeNode.ID} - {clientIToolProductTreeNode.NodeName}" +
                $"  Child Count: {childCount} {clientIToolProductTreeNode.GetAllCache()}\r\n");

            foreach (var childClientIToolProductTreeNode in clientIToolProductTreeNode.ChildNodes)
            {
                TreeToStringRec(childClientIToolProductTreeNode, depth + 1, write);
            }
        }

        /// <summary>
        /// Get the ClientToolProductTree and Cache
        /// </summary>
        public ClientIToolProductTree GetClientToolProductTree(Brand brand)
        {
            try
            {
                Task task = null;
                // get task so we can wait for it outside of a lock
                lock (_initializationTasksLock)
                {
                    if (_initializationTasks.ContainsKey(brand))
                    {
                        task = _initializationTasks[brand];
                    }
                }

                // Waited on outside the lock so other callers can still read or replace entries in
                // the meantime. There is no timeout, so this blocks for as long as the brand's
                // chain runs.
                task?.Wait();

                // lock the tree to ensure it has fully loaded
                lock (_treeCacheLock)
                {
                    return _brandCatalogsManager.GetClientToolProductTree(brand);
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Called to get a list of all objects where property Value is set
        /// </summary>
        /// <param name="propertyId">The property with this PropId.</param>
        /// <param name="value">The value satisfying the comparison.</param>
        public IEnumerable<long> GetObjIdsWhere(PropId propertyId, string value)
        {
            // All object and property queries below require Initialize to have completed, or
            // skipInitforTest to have been used.
            if (_initialized == false)
            {
                throw new ClientException("Initialize the ToolSelector before using it.");
            }

            return _miviNorClient.GetObjIdsWhere(propertyId, value);
        }

        /// <summary>
        /// Called to get a list of all objects where property Value is set
        /// </summary>
        /// <param name="propertyId">The property with this PropId.</param>
        /// <param name="value">The value satisfying the comparison.</param>
        public IEnumerable<long> GetObjIdsWhere(PropId propertyId, long value)
        {
            if (_initialized == false)
            {
                throw new ClientException("Initialize the ToolSelector before using it.");
            }

            return _miviNorClient.GetObjIdsWhere(propertyId, value);
        }

        /// <summary>
        /// Called to get a list of all objects where property Value is set
        /// </summary>
        /// <param name="propertyId">The property with this PropId.</param>
        /// <param name="value">The value satisfying the comparison.</param>
        public IEnumerable<long> GetObjIdsWhere(PropId propertyId, int value)
        {
            if (_initialized == false)
            {
                throw new ClientException("Initialize the ToolSelector before using it.");
            }

            return _miviNorClient.GetObjIdsWhere(propertyId, value);
        }

        /// <summary>
        /// Called to get a list of all properties for a given object
        /// </summary>
        /// <returns>List of ObjectPropertyValues.</returns>
        public IList<IObjectPropertyValue> GetAllValuesForObj(long objectId)
        {
            if (_initialized == false)
            {
                throw new ClientException("Initialize the ToolSelector before using it.");
            }

            return _miviNorClient.GetAllValuesForObj(objectId);

        }

        /// <summary>
        /// Called to get the value of a given id for the object
        /// </summary>
        /// <returns>List of ObjectPropertyValues.</returns>
        public IEnumerable<IObjectPropertyValue> GetValueForObjs(IEnumerable<IBrandedNodeId> objectIds, PropId propertyId)
        {
            if (_initialized == false)
            {
                throw new ClientException("Initialize the ToolSelector before using it.");
            }

            return _miviNorClient.GetValueForObjs(objectIds, propertyId);

        }


        /// <summary>
        /// Called to get a list of properties for a given objects
        /// </summary>
        /// <returns>List of ObjectPropertyValues.</returns>
        public IEnumerable<IObjectPropertyValue> GetValuesForObj(IBrandedNodeId objectId, IEnumerable<PropId> propertyIds)
        {
            if (_initialized == false)
            {
                throw new ClientException("Initialize the ToolSelector before using it.");
            }

            return _miviNorClient.GetValuesForObj(objectId, propertyIds);
        }

        /// <summary>
        /// Called to get a list of properties for a given objects
        /// </summary>
        /// <returns>List of ObjectPropertyValues.</returns>
        public IObjectPropertyValue GetValueForObj(IBrandedNodeId objectId, PropId propertyId)
        {
            if (_initialized == false)
            {
                throw new ClientException("Initialize the ToolSelector before using it.");
            }

            return _miviNorClient.GetValueForObj(objectId, propertyId);
        }

        /// <summary>
        /// Called to get a list of all properties for a given object
        /// </summary>
        /// <returns>List of ObjectPropertyValues.</returns>
        public ITypedProperty GetPropById(PropId id)
        {
            if (_initialized == false)
            {
                throw new ClientException("Initialize the ToolSelector before using it.");
            }

            return _miviNorClient.GetPropById(id);
        }

        /// <summary>
        /// expiresUtc is always null, and lastModifiedUtc is returned unchanged. The ids are loaded
        /// once per brand and then served from the catalog manager.
        /// </summary>
        public IList<long> GetNewToolObjectIds(IApplicationSettings applicationSettings, Brand brand, ref DateTime? lastModifiedUtc, out DateTime? expiresUtc)
        {
            if (!_brandCatalogsManager.IsBrandNewToolObjectsIdsLoaded(brand))
            {
                _brandCatalogsManager.LoadNewToolObjectIds(brand);
            }

            expiresUtc = null;
            return _brandCatalogsManager.GetNewToolObjectIds(brand);
        }

        public IPreferredItems GetPreferredToolObjectIds(IApplicationSettings applicationSettings, Brand brand, ref DateTime? lastModifiedUtc, out DateTime? expiresUtc)
        {
            if (!_brandCatalogsManager.IsBrandPreferredToolObjectsIdsLoaded(brand))
            {
                _brandCatalogsManager.LoadPreferredToolObjectIds(brand);
            }
            // Always null. The preferred ids are loaded once per brand and then served from the
            // catalog manager.
            expiresUtc = null;

            return _brandCatalogsManager.GetPreferredToolObjectIds(brand);
        }

        /// <summary>
        /// Wait for all initialization tasks to finish.
        /// </summary>
        /// <returns>true if succcessful.</returns>
        public bool WaitForInitializationTasksToComplete()
        {
            try
            {
                Task task;
                lock (_initializationTasksLock)
                {
                    task = _initializationTasks[_applicationSettings.CurrentBrand];
                }

                task.Wait();
            }
            catch (Exception)
            {
                Initialize(_applicationSettings.CurrentBrand, new AutoResetEvent(false));

                Task task;
                lock (_initializationTasksLock)
                {
                    task = _initializationTasks[_applicationSettings.CurrentBrand];
                }

                task.Wait();
            }

            return true;
        }
    }
}
