/*
 * Builds one client object that owns a set of service client wrappers, a web accessor, a session
 * and the application settings, and hands itself to each wrapper it creates. Every instance goes
 * into a static live list, so SessionedInstanceExists can check whether any instance has a session
 * in progress. Instances built with the same list of candidate base URIs share one chosen active
 * URI, kept in a static dictionary keyed by that list's CSV text. Reads of the property cache
 * block until a cache is assigned or a timeout passes. The remaining methods build query terms or
 * wrap single ids and forward the call to DataServiceClient.
 */
namespace MiviNor.Client.Services.Remote
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Linq;
    using System.Security.Principal;
    using System.Text;
    using System.Threading;
    using Common.Core;
    using Interface.ProductTree;
    using MiviNor.Client.Services.Proxy;
    using MiviNor.Client.Services.RemoteWrapper;
    using MiviNor.Client.Services.Types;
    using MiviNor.Client.Services.Utility;
    using MiviNor.Common.DrateDex;
    using MiviNor.Common.DrateDex.Exceptions;
    using MiviNor.Common.DrateDex.Property;
    using MiviNor.Client.ServicesInterface;
    using MiviNor.Client.ServicesInterface.ClientRemote;
    using MiviNor.Client.ServicesInterface.Remote;
    using MiviNor.Client.ServicesInterface.RemoteWrapper;
    using MiviNor.Client.ServicesInterface.Settings;
    using MiviNor.Client.ServicesInterface.Types;
    using MiviNor.DataContractsInterface;
    using MiviNor.Enumerations.Constants;
    using MiviNor.Enumerations.Enum;
    using MiviNor.Enumerations.Oav;
    using MiviNor.Interface.ProductTree;

 
    /// <summary>
    /// Creates stateless wrappers in the constructor, creates stateful ones lazily or through
    /// InitializeStatefullServiceClients, and stamps the session token and trace id headers onto
    /// outgoing requests through web accessor callbacks.
    /// </summary>
    public class MiviNorClient : IDisposable, IMiviNorClient
    {
        /// <summary>
        /// Is set only while a non-null PropertyCache is assigned, and reset when null is assigned,
        /// so PropCache readers block until a real cache exists.
        /// </summary>
        private volatile ManualResetEventSlim _isPropertyCacheAssigned = new ManualResetEventSlim(false);

        private PropertyCache _propCache;

        private List<Uri> _possibleUriBaseNames;

        /// <summary>
        /// Is in milliseconds, so WaitForPropertyCache_ waits at most 60 seconds for a cache to be
        /// assigned.
        /// </summary>
        private         const int    PropCacheLoadingTimeout   = 60000;
        /// <summary>
        /// Is the key into __possibleUrisToActiveUri, and the PossibleUriBaseNames setter
        /// recomputes it each time the list is replaced.
        /// </summary>
        private string _possibleUrisCsv = "";

        public MiviNorClient( IApplicationSettings currentSettings, List<Uri> uriBaseNames, int defaultRetryCount = 0, int defaultSecondsBetweenRetries = 10 )
        {
            // An empty list is rejected as well as null, and both cases throw
            // ArgumentNullException, because ActiveUriBaseName later takes First() of this list.
            if(uriBaseNames == null || uriBaseNames.Any() == false)
            {
                throw new ArgumentNullException( "uriBaseNames" );
            }

            // The URI list is checked first, so when both arguments are missing the exception
            // names uriBaseNames.
            if(currentSettings == null)
            {
                throw new ArgumentNullException( "currentSettings" );
            }

            this.CurrentSettings = currentSettings;

            // With the defaults, requests get 0 retries and 10 seconds between retries unless a
            // call passes its own values.
            this.WebAccessor       = new WebAccessor( defaultRetryCount:defaultRetryCount, defaultSecondsBetweenRetries:defaultSecondsBetweenRetries );
            // Goes through the property setter so that _possibleUrisCsv is computed before any
            // ActiveUriBaseName lookup.
            this.PossibleUriBaseNames = uriBaseNames;
            this.Session          = new ServicesSession( this );
            this.BaseServiceClient = new BaseServiceClientWrapper( this.CurrentSettings, this );
            this.BaseServiceNoSessionClient = new BaseServiceNoSessionClient( this.CurrentSettings, this );
            this.AdminServiceClient  = new AdminServiceClient(  this );
            this.DataServiceClient   = new DataServiceClient(   this );
            this.FileServiceClient  = new FileServiceClientWrapper( this );
            this.PublisherServiceClient = new PublisherServiceClient( this );
            this.UserReportServiceClient = new UserReportServiceClient( this );
            this.ECommerceServiceClient = new ECommerceServiceClientWrapper( this );
            this.ExportJobServiceClient = new ExportJobServiceClientWrapper( this );
            this.InventoryServiceClient = new InventoryServiceClientWrapper( this );
            this.NcMachineServiceClient = new NcMachineServiceClientWrapper( this );
            this.ToolServiceClient   = new ToolServiceClient(   this );
            this.UserNotificationMessageClient = new UserNotificationMessageClientWrapper( this );
            this.WorkgroupServiceClient = new WorkgroupServiceClient( this );
            this.FolderServiceClient = new FolderServiceClient( this );
            this.CollaborationServiceClient = new CollaborationServiceClient( this );
            this.CustomSolutionServiceClient = new CustomSolutionServiceClient( this );
            this.ToolLibraryServiceClient = new ToolLibraryServiceClient( this );
            this.IndustrySolutionServiceClient = new IndustrySolutionServiceClient( this );

            this.UserAdminServiceClient = new UserAdminServiceClient(CurrentSettings, this);
            this.McPropertyEditServiceClient = new McPropertyEditServiceClient(this);
            
            // Both hooks run under the Session lock and add the session token and a rising trace
            // id to each request sent through these callbacks.
            this.WebAccessor.OnSendWebClientRequestCb += this.OnPreSendWebClientRequest;
            this.WebAccessor.OnSendHttpWebRequestCb   += this.OnPreSendHttpWebRequest;

            // The static list is shared across threads and List is not thread-safe, so every add,
            // remove and scan takes this same lock.
            lock( __liveInstances )
            {
                __liveInstances.Add( this );
            }

            // The matching unsubscribe is in the finally block of Dispose(bool), so it runs on
            // both the Dispose and the finalizer paths.
            Logger.Current.LogMsgListeners += this.BaseServiceClient.OnLogMessage;
        }

        /// <summary>
        /// Copies only the settings from the other client; the retry defaults fall back to 0 and 10
        /// seconds, and the session, accessor and wrappers are all new.
        /// </summary>
        public MiviNorClient(MiviNorClient other, List<Uri> uriBaseNames) : this(other.CurrentSettings, uriBaseNames)
        {
        }

        /// <summary>
        /// Is not locked, so two threads calling InitializeStatefullServiceClients together could
        /// both create the wrappers.
        /// </summary>
        private bool _serviceClientsInitialized = false;

        /// <summary>
        /// Only the first call takes effect, and later calls with a different clientState are
        /// ignored. If a lazy getter already built a wrapper with a null state, this call replaces
        /// it with one bound to clientState.
        /// </summary>
        public void InitializeStatefullServiceClients(IToolSelectionClient clientState)
        {
            if (!this._serviceClientsInitialized)
            {
                this.ToolAssemblyClient            = new ToolAssemblyClientWrapper(clientState, this);
                this.ToolProductServiceClient      = new ToolProductServiceClientWrapper(clientState, this);
                this.RuleEngineServiceClient       = new RuleEngineServiceClientWrapper(clientState, this);
                this.MaterialServiceClient         = new MaterialServiceClientWrapper(clientState, this, this.CurrentSettings);
                this.JobServiceClient              = new JobServiceClientWrapper(clientState, this);

                this._serviceClientsInitialized = true;
            }
        }

        public string GetWebServicesLogonName()
        {
            WindowsIdentity identity = WindowsIdentity.GetCurrent();

            if( identity == null )
            {
                throw new ClientException( "Unable to determine LogonName to use for webservices login.", default( string ) );
            }

            return identity.Name;
        }


        public    IToolServiceClient       ToolServiceClient      { get; private set; }
        private   IToolAssemblyClientWrapper         _toolAssemblyClient;

        /// <summary>
        /// Exposes a public setter over the privately settable ToolAssemblyClient, so the wrapper
        /// can be replaced from outside.
        /// </summary>
        public IToolAssemblyClientWrapper  ToolAssemblyClient_
        {
            get
            {
                return this.ToolAssemblyClient;
            }

            set
            {
                this.ToolAssemblyClient = value;
            }
        }

        public              IToolAssemblyClientWrapper  ToolAssemblyClient
        {
            get
            {
                // If InitializeStatefullServiceClients has not run yet, the first read builds a
                // wrapper with a null client state and keeps it.
                return this._toolAssemblyClient ??
                       ( this._toolAssemblyClient = new ToolAssemblyClientWrapper( null, this ) );
            }

            private set
            {
                this._toolAssemblyClient = value;
            }
        }

        private IToolProductServiceClientWrapper _toolProductServiceClient;

        public IToolProductServiceClientWrapper ToolProductServiceClient
        {
            // Is built lazily with a null client state unless InitializeStatefullServiceClients
            // assigned one first.
            get => this._toolProductServiceClient ??
                   (this._toolProductServiceClient = new ToolProductServiceClientWrapper(null, this));

            private set => this._toolProductServiceClient = value;
        }

        private IRuleEngineServiceClientWrapper _ruleEngineServiceClient;

        public virtual IRuleEngineServiceClientWrapper RuleEngineServiceClient
        {
            // Is lazily built with a null client state on first read, the same as the other
            // stateful wrappers.
            get => this._ruleEngineServiceClient ??
                   (this._ruleEngineServiceClient = new RuleEngineServiceClientWrapper(null, this));

            private set => this._ruleEngineServiceClient = value;
        }

        private IMaterialServiceClientWrapper _materialServiceClient;

        public IMaterialServiceClientWrapper MaterialServiceClient
        {
            // The lazy fallback passes CurrentSettings, just as the stateful constructor path
            // does.
            get => this._materialServiceClient ??
                   (this._materialServiceClient = new MaterialServiceClientWrapper(null, this, this.CurrentSettings));

            private set => this._materialServiceClient = value;
        }

        private IJobServiceClientWrapper _jobServiceClient;

        public virtual IJobServiceClientWrapper JobServiceClient
        {
            get => this._jobServiceClient ??
                   (this._jobServiceClient = new JobServiceClientWrapper(null, this));

            private set => this._jobServiceClient = value;
        }

        /// <summary>
        /// Is a public read and write alias for ExportJobServiceClient, whose own setter is
        /// private.
        /// </summary>
        public virtual IExportJobServiceClientWrapper ExportJobServiceClient_
        {
            get
            {
                return this.ExportJobServiceClient;
            }

            set
            {
                this.ExportJobServiceClient = value;
            }
        }

        public virtual IExportJobServiceClientWrapper ExportJobServiceClient { get; private set; }

        public virtual IInventoryServiceClientWrapper InventoryServiceClient { get; private set; }

        public IServicesSession                Session             { get; private set; }
        public IWebAccessor                    WebAccessor         { get; private set; }
        public IUserReportServiceClient        UserReportServiceClient    { get; private set; }

        public IECommerceServiceClientWrapper  ECommerceServiceClient     { get; private set; }
        public INcMachineServiceClientWrapper  NcMachineServiceClient     { get; private set; }
        public IBaseServiceClientWrapper       BaseServiceClient          { get; private set; }
        public IBaseServiceNoSessionClient     BaseServiceNoSessionClient { get; }


        public IAdminServiceClient             AdminServiceClient         { get; private set; }
        public IDataServiceClient              DataServiceClient          { get; private set; }
        public IFileServiceClientWrapper       FileServiceClient          { get; private set; }
        public IPublisherServiceClient         PublisherServiceClient     { get; private set; }
        public IToolLibraryServiceClient       ToolLibraryServiceClient     { get; private set; }
        public IIndustrySolutionServiceClient       IndustrySolutionServiceClient     { get; private set; }

        public virtual IUserNotificationMessageClientWrapper UserNotificationMessageClient { get; private set; }

        public IWorkgroupServiceClient         WorkgroupServiceClient     { get; private set; }
        public ICollaborationServiceClient     CollaborationServiceClient { get; private set; }
        public ICustomSolutionServiceClient    CustomSolutionServiceClient { get; private set; }

        public IFolderServiceClient            FolderServiceClient        { get; }

        public IUserAdminServiceClient         UserAdminServiceClient     { get; }

        public ZalveRoPropertyEditServiceClient    McPropertyEditServiceClient { get; }

        /// <summary>
        /// Is true if any live instance across the process has a session in progress.
        /// </summary>
        public static bool     SessionedInstanceExists
        {
            get
            {
                // Locks the list and then each session, in that order. Any other code that takes
                // both locks must use the same order to avoid a deadlock.
                lock( __liveInstances )
                {
                    return __liveInstances.Any( mc =>
                    {
                        lock( mc.Session )
                        {
                            return mc.Session.IsInProgress;
                        }
                    } );
                }
            }
        }

        /// <summary>
        /// Returns the base URI currently chosen for this instance's candidate list, and every
        /// instance with the same list in the same order shares that choice.
        /// </summary>
        public Uri ActiveUriBaseName
        {
            get
            {
                lock (this.PossibleUriBaseNames)
                {
                    // The lookup outside the inner lock is a quick check only. TryAdd inside the
                    // lock decides which caller seeds the entry, so a tester starts at most once
                    // for each key.
                    if (!__possibleUrisToActiveUri.ContainsKey(this._possibleUrisCsv))
                    {
                        lock (__possibleUrisToActiveUri)
                        {
                            // Seeds the entry with the first candidate, so a usable value exists
                            // at once. For a list of A and B, key "A,B"-style CSV text first maps
                            // to A.
                            if (__possibleUrisToActiveUri.TryAdd(this._possibleUrisCsv,
                                    this.PossibleUriBaseNames.First()))
                            {
                                // With a single candidate there is nothing to test, and the first
                                // URI stays the active one.
                                if (this.PossibleUriBaseNames.Count > 1)
                                {
                                    // Anything the tester reports through SetActiveUriBaseName
                                    // overwrites the shared entry, which changes the result for
                                    // every instance keyed by the same CSV.
                                    var tester = new ServerUriConnectionTester(this,
                                        this.SetActiveUriBaseName,
                                        3,
                                        40,
                                        true);

                                    tester.PingAndAdjustActiveUri(this.PossibleUriBaseNames,
                                        this.PossibleUriBaseNames.First());
                                }
                            }
                        }
                    }

                    // Reads the entry after the lock blocks above, so it returns either the seeded
                    // first URI or whatever the tester has written since.
                    return __possibleUrisToActiveUri[this._possibleUrisCsv];
                }
            }
        }

        public  List<Uri>          PossibleUriBaseNames
        {
            get
            {
                return this._possibleUriBaseNames;
            }

            // Private, so the list and its CSV key change together. Editing the list in place
            // after construction does not refresh _possibleUrisCsv.
            private set
            {
                this._possibleUriBaseNames = value;
                this._possibleUrisCsv = this._possibleUriBaseNames.ToCsv();
            }
        }

        public PropertyCache  PropCache
        {
            get
            {
                // Fast path: once the event is set, the current field is returned without waiting.
                if( this._isPropertyCacheAssigned.IsSet )
                {
                    return this._propCache;
                }
                else
                {
                    // The bool from the wait is ignored, and the null check below decides the
                    // outcome, so a timeout with no cache ends in the exception.
                    this.WaitForPropertyCache();

                    if( this._propCache == null )
                    {
                        throw new Exception( "PropertyCache not initialized" );
                    }
                    else
                    {
                        return this._propCache;
                    }
                }
            }

            set
            {
                // Assigning null resets the event, so later reads block again for up to the
                // timeout until a new cache is set.
                this._propCache = value;

                if( this._propCache == null )
                {
                    this._isPropertyCacheAssigned.Reset();
                }
                else
                {
                    this._isPropertyCacheAssigned.Set();
                }
            }
        }

        /// <summary>
        /// When assigned, replaces the default 60-second event wait, and its return value is passed
        /// back by WaitForPropertyCache.
        /// </summary>
        public Func<bool> WaitForPropertyCacheAction { get; set; }
        public bool WaitForPropertyCache()
        {
            if (this.WaitForPropertyCacheAction != null)
            {
                return this.WaitForPropertyCacheAction();
            }
            else
            {
                return this.WaitForPropertyCache_();
            }
        }

        public bool IsPropCacheLoaded => this._isPropertyCacheAssigned.IsSet;

        private IApplicationSettings        CurrentSettings            { get; set; }

        /// <summary>
        /// Runs the managed cleanup path and suppresses the finalizer, so Dispose(false) does not
        /// run later for this instance.
        /// </summary>
        public void Dispose()
        {
            this.Dispose( true );
            GC.SuppressFinalize( this );
        }

        /// <summary>
        /// Runs only if Dispose was never called, and only removes the instance from the live list
        /// and detaches the log listener.
        /// </summary>
        ~MiviNorClient()
        {
            this.Dispose( false );
        }

        public string GetWelcomePage( int? timeoutMillisOpt = null, int? retryCountOpt = null, int? secondsBetweenRetriesOpt = null, OnResult<string> cb = null )
        {
            // Trims any trailing slash and then steps one path segment up, so a base ending in
            // "/Services/" becomes ".../Services/../Welcome.aspx".
            string url = this.ActiveUriBaseName.ToString().TrimEnd( '/' ) + "/../Welcome.aspx";

            return this.WebAccessor.Get<string>( url,
                                                 timeoutMillis:              timeoutMillisOpt,
                                                 retryCount:                 retryCountOpt,
                                                 secondsBetweenRetries:      secondsBetweenRetriesOpt,
                                                 cb:                         cb );
        }


        public string GetVersionPageXml( out String actualUrl, bool disableRequestLog = false, int? timeoutMillisOpt = null, int? retryCountOpt = null, int? secondsBetweenRetriesOpt = null, OnResult<string> cb = null )
        {
            // The URL is returned through actualUrl so callers can report which address was
            // queried. It is built from whichever active URI is current at call time.
            actualUrl = this.ActiveUriBaseName.ToString().TrimEnd( '/' ) + "/Base.Svc/Version";
            // Adds the disable-request-log flag to the query string, and the string is passed
            // separately to WebAccessor.Get.
            var qsb = new QueryStringBuilder(context:null).AddDisableRequestLog( disableRequestLog );

            return this.WebAccessor.Get<string>( actualUrl,
                                                 timeoutMillis:              timeoutMillisOpt,
                                                 retryCount:                 retryCountOpt,
                                                 secondsBetweenRetries:      secondsBetweenRetriesOpt,

                                                 queryString:                qsb.ToString(),

                                                 cb:                         cb );
        }

        /// <summary>
        /// This and the next three lookups go through PropCache, so they block until a cache is
        /// assigned and throw if none appears within the wait.
        /// </summary>
        public ITypedProperty GetPropByColNameElseNull( string propColName )
        {
            return this.PropCache.GetPropByColNameElseNull( colName:propColName );
        }

        public PropId GetPropIdByColNameElseUndefined( string propColName )
        {
            return this.PropCache.GetPropIdByColNameElseUndefined( propColName );
        }

        public ITypedProperty GetPropById( PropId id )
        {
            return this.PropCache.GetPropById( id );
        }

        public ITypedProperty GetPropByIdElseNull( PropId id )
        {
            return this.PropCache.GetPropByIdElseNull( id );
        }

        /// <summary>
        /// Builds a free-form filter such as "[12] = 'abc'" for property 12 and value "abc", with
        /// the value quoted and escaped by UriValue. Failures are logged and rethrown with their
        /// stack intact.
        /// </summary>
        public IEnumerable<ITypedProperty> GetUniqPropsForObjsWhere( int propertyId, string value )
        {
            try
            {
                return this.DataServiceClient.GetUniqPropsForObjsFreeForm( this.CurrentSettings, "[" + propertyId.ToString() + "] = " + MiviNorClient.UriValue( value ) );
            }
            catch( Exception ex )
            {
                Logger.Current.Log( ex, true );
                throw;
            }
        }

        public IEnumerable<ITypedProperty> GetUniqPropsForObjsWhere( int propertyId, decimal value )
        {
            try
            {
                // Formats with the invariant culture, so 2.5 yields "[12] = 2.5" even where the
                // local decimal separator is a comma.
                return this.DataServiceClient.GetUniqPropsForObjsFreeForm( this.CurrentSettings, "[" + propertyId.ToString() + "] = " + value.ToString( System.Globalization.CultureInfo.InvariantCulture ) );
            }
            catch( Exception ex )
            {
                Logger.Current.Log( ex, true );
                throw;
            }
        }

        /// <summary>
        /// Resolves each id through the property cache in input order and returns a read-only list;
        /// an empty input gives an empty list.
        /// </summary>
        public IList<ITypedProperty> ConvertPropertyIdsToProps( IList<int> propertyIds )
        {
            return propertyIds.Select( id => { return this.PropCache.GetPropById( id ); } ).ToList().AsReadOnly();
        }

        /// <summary>
        /// Resolves the property first, so an unknown id fails in GetPropById before CommonUtil
        /// builds the term.
        /// </summary>
        public string WhereTerm( PropId propertyId, string op, object value )
        {
            return CommonUtil.WhereTerm( this.GetPropById( propertyId ), op, value );
        }

        /// <summary>
        /// Each GetObjIdsWhere overload builds an equality term through WhereTerm and asks the data
        /// service for the ids of matching objects.
        /// </summary>
        public IEnumerable<long> GetObjIdsWhere( PropId propertyId, string value )
        {
            return this.DataServiceClient.GetObjIdsFreeForm( this.CurrentSettings, this.WhereTerm( propertyId: propertyId, op:"=", value: value ) );
        }

        public IEnumerable<long> GetObjIdsWhere( PropId propertyId, decimal value )
        {
            return this.DataServiceClient.GetObjIdsFreeForm( this.CurrentSettings, this.WhereTerm( propertyId: propertyId, op:"=", value: value ) );
        }

        public IEnumerable<long> GetObjIdsWhere( PropId propertyId, long value )
        {
            return this.DataServiceClient.GetObjIdsFreeForm( this.CurrentSettings, this.WhereTerm( propertyId: propertyId, op:"=", value: value ) );
        }

        public IEnumerable<long> GetObjIdsWhere( PropId propertyId, int value )
        {
            return this.DataServiceClient.GetObjIdsFreeForm( this.CurrentSettings, this.WhereTerm( propertyId: propertyId, op:"=", value: value ) );
        }

        public IList<IObjectPropertyValue> GetAllValuesForObj( long objectId, OnResult<IList<IObjectPropertyValue>> cb = null )
        {
            // Wraps the single id in a one-element array so the batch call can be reused.
            return this.DataServiceClient.GetAllValuesForObjs( this.CurrentSettings, new long[] { objectId }, cb );
        }

        public IEnumerable<IObjectPropertyValue> GetValueForObjs( IEnumerable<IBrandedNodeId> objectIds, PropId propertyId )
        {
            return this.DataServiceClient.ListValuesForObjects( this.CurrentSettings, objectIds, new PropId[] { propertyId } );
        }

        public IEnumerable<IObjectPropertyValue> GetValuesForObj( IBrandedNodeId objectId, IEnumerable<PropId> propertyIds )
        {
            return this.DataServiceClient.ListValuesForObjects( this.CurrentSettings, new IBrandedNodeId[] { objectId }, propertyIds );
        }

        public IObjectPropertyValue GetValueForObj( IBrandedNodeId objectId, PropId propertyId )
        {
            var values = this.DataServiceClient.ListValuesForObjects( this.CurrentSettings, new IBrandedNodeId[] { objectId }, new PropId[] { propertyId } );

            // Returns null when the service returns no value, and SingleOrDefault throws if more
            // than one value comes back.
            return values.SingleOrDefault();
        }

        /// <summary>
        /// Uses propHint to skip the cache lookup when the caller already has the property.
        /// </summary>
        public string ValueToString( IObjectPropertyValue value, ITypedProperty propHint = null )
        {
            if( propHint == null )
            {
                propHint = this.GetPropById( value.PropertyId );
            }

            PropertyType pt = propHint.PropertyType;

            switch (pt)
            {
                case PropertyType.Double: // double
                case PropertyType.Integer: // integer
                case PropertyType.Decimal: // decimal
                    // Null numbers print as "0" in the current culture, so an unset value cannot
                    // be told apart from a real zero.
                    return (value.NumericValue ?? 0).ToString();

                case PropertyType.DateTime: // dateTime
                    // A null date prints as default(DateTime), which is the year-1 minimum value,
                    // in current-culture format.
                    return (value.DateValue ?? default).ToString();

                case PropertyType.String: // string
                    return value.StringValue ?? "";

                default:
                    // The message gives the enum's numeric code, because an unmatched value may
                    // have no name.
                    throw new ArgumentOutOfRangeException( paramName:"propHint.PropertyType", message:"Unrecognized PropertyType " + ((int)propHint.PropertyType).ToString() + ".");
            } // switch
        }

        public IPropertyID     GetPropertyId( PropId propId )
        {
            // Uses the ElseNull lookup, so an unknown id passes null into PropertyID instead of
            // throwing here.
            return new PropertyID( GetPropByIdElseNull( propId ) );
        }

        public void Log( Exception ex )
        {
            Logger.Current.Log( ex, true );
        }

        public void Log( string context, Exception ex )
        {
            Logger.Current.Log( context, ex, true );
        }

        public void Log( string context, string message )
        {
            Logger.Current.Log( context, message, true );
        }

        /// <summary>
        /// Reads PropCache first, so this can block waiting for the cache before the action is
        /// handed over.
        /// </summary>
        public void SynchronizePropertyCacheAccess( Action action )
        {
            this.PropCache.SynchronizePropertyCacheAccess( action );
        }

        public IList<ITypedProperty> FreshPropFetcher( PropertyCache.OnAsyncPropertyFetchCompleted cb = null )
        {
            if( cb == null )
            {
                DateTime? dateCached;
                // Fetches all properties synchronously, and the cache date returned by the service
                // is discarded.
                return this.DataServiceClient.GetAllProperties( this.CurrentSettings, out dateCached );
            }
            else
            {
                throw new NotImplementedException();
            }
        }

        public bool WaitForPropertyCache_()
        {
            // Returns false if no non-null cache is assigned within 60 seconds, and true as soon
            // as one is.
            return this._isPropertyCacheAssigned.Wait( PropCacheLoadingTimeout );
        }

        protected virtual void Dispose( bool isDisposing )
        {
            try
            {
                // The managed path removes the instance from the live list first, so
                // SessionedInstanceExists stops counting it even if ending the session fails.
                if( isDisposing )
                {
                    lock( __liveInstances )
                    {
                        __liveInstances.Remove( this );
                    }

                    // Ends the session only when it was started and has not ended yet. If
                    // EndSession throws, the error is swallowed and the finally block still
                    // unsubscribes the log listener.
                    if( this.Session.SessionStartedAt != null )
                    {
                        if( this.Session.SessionEndedAt == null )
                        {
                            try
                            {
                                this.Session.EndSession();
                            }
                            catch( Exception )
                            {
                                return;
                            }
                        }
                    }
                }
                else
                {
                    // The finalizer path touches only the static list, under its lock; removing an
                    // instance that is absent is harmless.
                    lock( __liveInstances )
                    {
                        if( __liveInstances.Contains( this ) == true )
                        {
                            __liveInstances.Remove( this );
                        }

                        return;
                    }
                }
            }
            finally
            {
                // Runs on every exit path, including the early returns, so the logger drops its
                // reference to BaseServiceClient.
                Logger.Current.LogMsgListeners -= this.BaseServiceClient.OnLogMessage;
            }
        }

        /// <summary>
        /// Sends the current token when one exists and otherwise strips the header, so a request
        /// reused after a session ends does not carry a stale token.
        /// </summary>
        protected void OnPreSendWebClientRequest( System.Net.IHttpWebRequest webClient )
        {
            lock( this.Session )
            {
                if( this.Session.SessionToken != null )
                {
                    webClient.Headers["MiviNorSessionToken"] = this.Session.SessionToken;
                }
                else
                {
                    webClient.Headers.Remove( "MiviNorSessionToken" );
                }

                // Writes the id and then increments it under the Session lock, so each request
                // gets a distinct value. With id 5, this request carries "5" and the next one
                // carries "6".
                webClient.Headers["MiviNorClientTraceId"] = this.Session.ClientTraceId.ToString();
                ++this.Session.ClientTraceId;
            }
        }

        protected void OnPreSendHttpWebRequest( System.Net.IHttpWebRequest request )
        {
            lock( this.Session )
            {
                if( this.Session.SessionToken != null )
                {
                    request.Headers["MiviNorSessionToken"] = this.Session.SessionToken;
                }
                else if( request.Headers.ContainsKey( "MiviNorSessionToken" ) == true )
                {
                    request.Headers.Remove( "MiviNorSessionToken" );
                }

                request.Headers["MiviNorClientTraceId"] = this.Session.ClientTraceId.ToString();
                ++this.Session.ClientTraceId;
            }
        }

        /// <summary>
        /// Writes straight into the shared map, which changes the active URI for every instance
        /// with the same candidate list.
        /// </summary>
        private void SetActiveUriBaseName( Uri newUri )
        {
            __possibleUrisToActiveUri[this._possibleUrisCsv] = newUri;
        }

        /// <summary>
        /// Returns a ClientWebServiceException unchanged, and wraps any other exception with its
        /// message and the original as the inner exception.
        /// </summary>
        public static ClientWebServiceException WrapException( Exception ex )
        {
            var webEx = ex as ClientWebServiceException;

            if( webEx != null )
            {
                return webEx;
            }
            else
            {
                return new ClientWebServiceException( ex.Message, ex );
            }
        }

        /// <summary>
        /// Builds one line per value for diagnostics and picks the first non-null value in this
        /// order: string, then number in invariant format, then date, else "&lt;null&gt;".
        /// </summary>
        public static string                                   ValuesAsString( IEnumerable<IObjectPropertyValue> values )
        {
            var result = new StringBuilder();

            foreach( IObjectPropertyValue value in values )
            {
                result.AppendLine( "   value[ objectId = " + value.ObjectId.ToString() + ", propertyId = " + value.PropertyId.ToString() + " (" + ((int)value.PropertyId).ToString() + ") ]:  " + ( value.StringValue != null ? value.StringValue : ( value.NumericValue != null ? value.NumericValue.Value.ToStringInvariant() : ( value.DateValue != null ? value.DateValue.ToString() : "<null>" ) ) ) );
            }

            return result.ToString();
        }

        /// <summary>
        /// Turns backslashes into slashes, strips leading slashes and then escapes the whole
        /// string, slashes included. "\dir\file.txt" becomes "dir%2Ffile.txt".
        /// </summary>
        public static string                  CleanVirtualRelativePath( string   virtualPath )
        {
            return Uri.EscapeDataString( virtualPath.Replace( "\\", "/" ).TrimStart( "/".ToArray() ) );
        }

        /// <summary>
        /// Doubles any single quote, escapes the result and wraps it in single quotes, so "abc"
        /// becomes "'abc'" for use in free-form where terms.
        /// </summary>
        public static string                  UriValue( string s )
        {
            return "'" + Uri.EscapeDataString( s.Replace( "'", "''" ) ) + "'";
        }

        /// <summary>
        /// Returns null if no value matches both the object and the property, and throws if the
        /// sequence holds more than one match.
        /// </summary>
        public static IObjectPropertyValue    ExtractValue( IEnumerable<IObjectPropertyValue> vals, long objectId, PropId propId )
        {
            return vals.SingleOrDefault( v => v.PropertyId == propId && v.ObjectId == objectId );
        }

        public static string                  ExtractStringValue( IEnumerable<IObjectPropertyValue> vals, long objectId, PropId propId )
        {
            IObjectPropertyValue prop = MiviNorClient.ExtractValue( vals, objectId, propId );

            // Returns null both when no value matches and when the matched value has no string.
            return prop?.StringValue;
        }

        public static decimal?                            ExtractNumericValue( IEnumerable<IObjectPropertyValue> vals, long objectId, PropId propId )
        {
            IObjectPropertyValue prop = MiviNorClient.ExtractValue( vals, objectId, propId );

            return prop?.NumericValue;
        }

        /// <summary>
        /// Holds every constructed instance until Dispose or the finalizer removes it, and all
        /// access goes through a lock on this list.
        /// </summary>
        private static readonly List<MiviNorClient>                    __liveInstances             = new List<MiviNorClient>();

        /// <summary>
        /// Maps a candidate list's CSV text to its chosen active URI for the life of the process,
        /// so entries are shared across instances and never removed.
        /// </summary>
        private static readonly ConcurrentDictionary<string, Uri> __possibleUrisToActiveUri = new ConcurrentDictionary<string, Uri>();
    }
}
