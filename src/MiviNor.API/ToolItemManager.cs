using MiviNor.Client.ServicesInterface.RemoteWrapper;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using MiviNor.Data;
using MiviNor.Interface;
using MiviNor.Interface.ApiManagers;
using System;
using System.Collections.Generic;
using System.Linq;
using Enum = MiviNor.Enumerations.Enum;

namespace MiviNor.API
{
    /// <summary>
    /// ToolItemManager class exposes first time item level services to client like Mfg Mill. It manages all tool items forming the tool assemblies.
    /// </summary>
    public class ToolItemManager : IToolItemManager
    {
        private readonly IJobServiceClientWrapper _jobClient;

        public ToolItemManager(IJobServiceClientWrapper jobClient)
        {
            _jobClient = jobClient;
        }

        #region IToolItemManager Methods

        /// <summary>
        /// Get misc tool item belongs to the tool assembly from the cloud service.
        /// </summary>
        /// <param name="toolAssembly">The tool assembly</param>
        /// <returns>The IList of IMiscItems</returns>
        public IList<IMiscItem> GetToolAssemblyMiscItems(IToolAssembly toolAssembly)
        {
            // Only the first brand of the assembly is used, so an assembly with an empty Brands
            // list throws here.
            IList<IMiscItemInfo> miscItemInfos = _jobClient.GetMiscItems(
                toolAssembly.Info.Id, null, toolAssembly.Info.Brands[0]);

            // Each info is wrapped in a new MiscItem; the returned list is a new copy, so changes
            // to it do not reach the service.
            return
                 miscItemInfos.Select(item => new Data.MiscItem(item)).Cast<IMiscItem>().ToList();
        }

        /// <summary>
        /// Adds new misc tool item.
        /// </summary>
        /// <param name="miscItemInfo"></param>
        /// <returns></returns>
        public IMiscItem AddMiscItem(IMiscItemInfo miscItemInfo)
        {
            // Always throws; misc items cannot be added through this manager.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Updates the misc tool item in cloud.
        /// </summary>
        /// <param name="miscItemInfo">MiscItemInfo instance for misc item, that needs updates</param>
        /// <returns>bool for success or failure indication</returns>
        public bool UpdateMiscItem(IMiscItemInfo miscItemInfo)
        {
            // The job client call gets null for its settings argument here, unlike
            // ToolAssemblyManager, which passes application settings.
            return _jobClient.UpdateMiscItem(miscItemInfo, null);
        }

        /// <summary>
        /// Deletes the misc tool item from cloud.
        /// </summary>
        /// <param name="miscItemInfo">MiscItemInfo instance for misc item, that needs to be deleted</param>
        public void DeleteMiscItem(IMiscItemInfo miscItemInfo)
        {
            // The item is found by its id and brand; other fields of the info are not sent.
            _jobClient.DeleteMiscItem(miscItemInfo.Id, null, miscItemInfo.Brand);
        }

        /// <summary>
        /// Replaces the misc tool item in cloud.
        /// </summary>
        /// <param name="toolAssemblyId">The id of the tool assembly holding the misc tool item</param>
        /// <param name="objectIdOld">The brand specific object Id of the old misc tool item</param>
        /// <param name="objectIdNew">The brand specific object Id of the new misc tool item</param>
        /// <param name="brand">The brand of the misc tool item</param>
        /// <returns>item id of the new misc tool item</returns>
        public long ReplaceMiscItem(long toolAssemblyId, long objectIdOld, long objectIdNew, Enum.Brand brand)
        {
            // Returns the item id of the new misc item, not the object id given in objectIdNew.
            return _jobClient.ReplaceMiscItem(toolAssemblyId, objectIdOld,
                objectIdNew, null, brand);
        }

        /// <summary>
        /// Get the items tree structure involved in forming the tool assembly. Tool Assembly contains
        /// the item tree structure.
        /// </summary>
        /// <param name="toolAssembly"> Tool assembly whose tree structure needs to be returned.</param>
        /// <returns>IToolItem object with the tree structure involved in forming the tool assembly</returns>
        public IToolItem GetToolAssemblyToolTree(IToolAssembly toolAssembly)
        {
            // The tree is not read through this manager's job client but through the data provider
            // of the user who owns the job, so the assembly must have a job owner with a user.
            return toolAssembly.Info.JobOwner.Info.Owner.DataProvider.ToolsTreeDataProvider.GetToolAssemblyToolTree(toolAssembly);
        }

        /// <summary>
        /// Adds a ToolItem to the ToolAssembly.
        /// </summary>
        /// <param name="toolItemInfoExtended">IToolItemInfoExtended of the ToolItem that has to be added.</param>
        /// <returns>ids of the added ToolItems</returns>
        public IList<long> AddToolItemToToolTree(IToolItemInfoExtended toolItemInfoExtended, IGroupedFilters lastFiltersUsed, Units desiredUnits, long toolItemIdToConnectTo,
                                                 ToolItemConnectionMode toolItemConnectionMode, short toolItemPortNumber = 0)
        {
            // The port number defaults to 0 when the caller gives none.
            return _jobClient.AddItemToToolAssemblyExt(toolItemInfoExtended, lastFiltersUsed, null, desiredUnits, toolItemIdToConnectTo, toolItemPortNumber, toolItemConnectionMode);
        }

        /// <summary>
        /// Inserts a ToolItem to the ToolAssembly.
        /// </summary>
        public long InsertToolItem(IToolItemInfoExtended toolItemInfo, IGroupedFilters lastFiltersUsed, long msToolItemIdToConnectTo, long wpsToolItemIdToConnectTo, short msPortNumberToConnectTo,
                                                  Units desiredUnits, ToolItemConnectionMode toolItemConnectionMode)
        {
            // Two connection points are passed, one for the ms item and one for the wps item, plus
            // the ms port number.
            return _jobClient.InsertToolItem(toolItemInfo, lastFiltersUsed, msToolItemIdToConnectTo, wpsToolItemIdToConnectTo, msPortNumberToConnectTo, desiredUnits, toolItemConnectionMode, null);
        }

        /// <summary>
        /// Swaps a ToolItem to the ToolAssembly.
        /// </summary>
        public long SwapToolItem(IToolItemInfoExtended toolItemInfo, IGroupedFilters lastFiltersUsed, long toolItemIdToSwapOut, short msPortNumberToConnectTo,
                                 Units desiredUnits, ToolItemConnectionMode toolItemConnectionMode)
        {
            return _jobClient.SwapToolItem(toolItemInfo, lastFiltersUsed, toolItemIdToSwapOut, msPortNumberToConnectTo, desiredUnits, toolItemConnectionMode, null);
        }

        /// <summary>
        /// Deletes a ToolItem from the ToolAssembly.
        /// </summary>
        /// <param name="toolItemInfoExtended">IToolItemInfoExtended containing a TreeToolItem along with its the parentToolItem information.</param>
        public void DeleteToolItemFromToolTree(IToolItemInfoExtended toolItemInfoExtended, ToolItemConnectionMode toolItemConnectionMode)
        {
            _jobClient.DeleteItemFromToolAssembly(toolItemInfoExtended, toolItemConnectionMode, null);
        }

        #endregion
    }
}
