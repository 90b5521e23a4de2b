/*
 * Groups the remote service clients, the session and the web accessor behind one disposable
 * object. Some clients are exposed as wrapper interfaces, such as the base, e-commerce, file, job
 * and NC machine clients. Others are exposed directly, such as the collaboration, data, folder and
 * workgroup clients. The lookup helpers take PropId values and branded node ids, and the settable
 * PropCache carries property cache state checked through IsPropCacheLoaded and
 * WaitForPropertyCache.
 */
using MiviNor.Client.Services.Proxy;
using MiviNor.Client.ServicesInterface.ClientRemote;
using MiviNor.Client.ServicesInterface.RemoteWrapper;
using MiviNor.Common.DrateDex.Property;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using MiviNor.Interface.ProductTree;
using System;
using System.Collections.Generic;

namespace MiviNor.Client.ServicesInterface.Remote
{
    public interface IMiviNorClient : IDisposable
    {
        Uri ActiveUriBaseName { get; }
        IBaseServiceClientWrapper BaseServiceClient { get; }
        ICollaborationServiceClient CollaborationServiceClient { get; }
        /// <summary>
        /// ConvertPropertyIdsToProps takes plain int ids, while the other property lookups take
        /// PropId.
        /// </summary>
        IList<ITypedProperty> ConvertPropertyIdsToProps(IList<int> propertyIds);
        ICustomSolutionServiceClient CustomSolutionServiceClient { get; }
        IDataServiceClient DataServiceClient { get; }
        IECommerceServiceClientWrapper ECommerceServiceClient { get; }
        IExportJobServiceClientWrapper ExportJobServiceClient { get; }
        IFileServiceClientWrapper FileServiceClient { get; }
        IFolderServiceClient FolderServiceClient { get; }
        IList<IObjectPropertyValue> GetAllValuesForObj(long objectId, OnResult<IList<IObjectPropertyValue>> cb = null);
        /// <summary>
        /// The GetObjIdsWhere overloads differ only in value type: string, decimal, long or int. An
        /// int literal binds to the int overload, and a long variable binds to the long one.
        /// </summary>
        IEnumerable<long> GetObjIdsWhere(PropId propertyId, string value);
        IEnumerable<long> GetObjIdsWhere(PropId propertyId, decimal value);
        IEnumerable<long> GetObjIdsWhere(PropId propertyId, long value);
        IEnumerable<long> GetObjIdsWhere(PropId propertyId, int value);
        ITypedProperty GetPropById(PropId id);
        ITypedProperty GetPropByIdElseNull(PropId id);
        IObjectPropertyValue GetValueForObj(IBrandedNodeId objectId, PropId propertyId);
        /// <summary>
        /// One property is read for many objects here; GetValuesForObj below reads many properties
        /// for one object.
        /// </summary>
        IEnumerable<IObjectPropertyValue> GetValueForObjs(IEnumerable<IBrandedNodeId> objectIds, PropId propertyId);
        IEnumerable<IObjectPropertyValue> GetValuesForObj(IBrandedNodeId objectId, IEnumerable<PropId> propertyIds);
        IIndustrySolutionServiceClient IndustrySolutionServiceClient { get; }
        /// <summary>
        /// The client state is passed in as an IToolSelectionClient.
        /// </summary>
        void InitializeStatefullServiceClients(IToolSelectionClient clientState);
        IInventoryServiceClientWrapper InventoryServiceClient { get; }
        bool IsPropCacheLoaded { get; }
        IJobServiceClientWrapper JobServiceClient { get; }
        IMaterialServiceClientWrapper MaterialServiceClient { get; }
        INcMachineServiceClientWrapper NcMachineServiceClient { get; }
        /// <summary>
        /// PropCache has a public setter, so the property cache instance can be replaced from
        /// outside.
        /// </summary>
        PropertyCache PropCache { get; set; }
        IRuleEngineServiceClientWrapper RuleEngineServiceClient { get; }
        IServicesSession Session { get; }
        IToolAssemblyClientWrapper ToolAssemblyClient { get; }
        IToolLibraryServiceClient ToolLibraryServiceClient { get; }
        IToolProductServiceClientWrapper ToolProductServiceClient { get; }
        IUserAdminServiceClient UserAdminServiceClient { get; }
        IUserNotificationMessageClientWrapper UserNotificationMessageClient { get; }
        /// <summary>
        /// WaitForPropertyCache returns a bool.
        /// </summary>
        bool WaitForPropertyCache();
        IWebAccessor WebAccessor { get; }
        IWorkgroupServiceClient WorkgroupServiceClient { get; }
    }
}
