/*
 * Exposes inventory operations to the client by forwarding each call to the inventory data
 * provider taken from the application context, and builds per-system view models over the user's
 * inventories. Most methods wrap the call in a try block, pass any exception to the handler set by
 * Initialize and return a fallback: false, an empty list, a failed result or null. The item-level
 * methods instead let exceptions reach the caller. The template download is handed to the task
 * manager as a task whose callback writes the downloaded stream to the chosen file.
 */
using System;
using System.Collections.Generic;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Enumerations.Enum;
using MiviNor.Data;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.InventoryServices;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Enumerations.User;
using MiviNor.Interface;
using MiviNor.Interface.Provider;
using MiviNor.Client.Infrastructure.View_Models.User;
using MiviNor.Client.Infrastructure.ViewModels.User;
using MiviNor.Common.Core;
using MiviNor.Common.Core.Serialization;

namespace MiviNor.Client.Infrastructure.Controllers
{
    public class InventorySystemController : ControllerBase, IInventorySystemActions
    {
        /// <summary>
        /// Set by Initialize; while it is null, caught exceptions are swallowed silently and only
        /// the fallback value is returned.
        /// </summary>
        private Action<Exception> _exceptionHandler;
        private readonly IApplicationContext _context;

        public InventorySystemController(IApplicationContext context)
        {
            _context = context;
        }

        public override void Initialize(Action<Exception> exceptionHandler)
        {
            _exceptionHandler = exceptionHandler;
        }

        public bool ValidateToolBossToken(string token, int inventorySystemId)
        {
            try
            {
                var inventoryDataProvider = _context.GetProvider<IInventoryDataProvider>();
                return inventoryDataProvider.ValidateToolBossToken(token, inventorySystemId);
            }
            catch (Exception ex)
            {
                // The exception is reported, not rethrown, so the method falls through to return
                // false.
                _exceptionHandler?.Invoke(ex);
            }
            return false;
        }

        public IOperationResult<string> ValidateMatrixPath(string exePath)
        {
            try
            {
                var inventoryDataProvider = _context.GetProvider<IInventoryDataProvider>();
                return inventoryDataProvider.ValidateMatrixPath(exePath);
            }
            catch (Exception ex)
            {
                _exceptionHandler?.Invoke(ex);
            }
            // A failed result with no value, so callers can test Success instead of catching an
            // exception.
            return new DataOperationResult<string> {Success = false};
        }

        public void LoadInventoryCache(bool waitUntilCompletes = false)
        {
            try
            {
                var inventoryDataProvider = _context.GetProvider<IInventoryDataProvider>();
                // waitUntilCompletes is passed straight through; GetCurrentUserInventories sets it
                // to true when it needs a reload first.
                inventoryDataProvider.LoadInventoryCache(waitUntilCompletes);

            }
            catch (Exception ex)
            {
                _exceptionHandler?.Invoke(ex);
            }
        }

        public IList<IInventoryInfo> GetCurrentUserInventories(bool fromCache)
        {
            try
            {
                // With fromCache false the cache is reloaded first, waiting for completion, so the
                // read below sees the reloaded data; with true, whatever is already cached is
                // returned. Either way the provider is then asked for the cached list.
                if (!fromCache)
                    LoadInventoryCache(true);

                var inventoryDataProvider = _context.GetProvider<IInventoryDataProvider>();
                return inventoryDataProvider.GetCurrentUserInventories(true);

            }
            catch (Exception ex)
            {
                _exceptionHandler?.Invoke(ex);
            }
            // Reached only after an exception, so callers get an empty list rather than null from
            // this fallback.
            return new List<IInventoryInfo>();
        }

        public IEnumerable<InventoryViewModelBase> GetInventoryViewModels(bool fromCache)
        {
            // Without a session no provider call is made and an empty list is returned.
            if (_context.GetSession() != null)
            {
                var result = new List<InventoryViewModelBase>();

                var inventoryInfos = GetCurrentUserInventories(fromCache);
                if (inventoryInfos != null)
                {
                    foreach (var inventoryInfo in inventoryInfos)
                    {
                        // Inventories with no system info are skipped instead of failing the whole
                        // list.
                        if (inventoryInfo.InventorySystemInfo == null)
                            continue;

                        // Both ToolBoss types share one view model and the three database-backed
                        // types share another; for example, an inventory of type Mcdb yields a
                        // MiviNorDbInventoryViewModel.
                        switch (inventoryInfo.InventorySystemInfo.Type)
                        {
                            case InventorySystemType.ToolBoss:
                            case InventorySystemType.ToolBosses:
                                result.Add(new ToolBossViewModel(inventoryInfo, _context));
                                break;
                            case InventorySystemType.MatrixProductCenter:
                                result.Add(new MatrixInventoryViewModel(inventoryInfo, _context));
                                break;
                            case InventorySystemType.Mcdb:
                            case InventorySystemType.MiviNor:
                            case InventorySystemType.MiviNorInventory:
                                result.Add(new MiviNorDbInventoryViewModel(inventoryInfo, _context));
                                break;
                            default:
                                // Any other type throws out of this method, which has no catch, so
                                // one unknown inventory aborts the whole list.
                                throw new ArgumentOutOfRangeException();
                        }
                    }
                }
                return result;
            }
            return new List<InventoryViewModelBase>();
        }

        public bool RefreshCurrentUserInventoryItems()
        {
            // No try block here: provider exceptions propagate to the caller, as they do in the
            // item-level methods below.
            var inventoryDataProvider = _context.GetProvider<IInventoryDataProvider>();
            return inventoryDataProvider.RefreshCurrentUserInventoryItems();
        }

        public bool DeleteCurrentUserInventories(IList<int> userInventoryIds)
        {
            try
            {
                var inventoryDataProvider = _context.GetProvider<IInventoryDataProvider>();
                return inventoryDataProvider.DeleteCurrentUserInventories(userInventoryIds);
            }
            catch (Exception ex)
            {
                _exceptionHandler?.Invoke(ex);
            }
            return false;
        }

        public IList<IInventoryInfo> AddOrUpdateCurrentUserInventories(IList<IInventoryInfo> inventories)
        {
            try
            {
                var inventoryDataProvider = _context.GetProvider<IInventoryDataProvider>();
                return inventoryDataProvider.AddOrUpdateCurrentUserInventories(inventories);
            }
            catch (Exception ex)
            {
                _exceptionHandler?.Invoke(ex);
            }
            // Null rather than an empty list signals failure to callers of this method and of
            // GetInventorySystemTypes.
            return null;
        }

        public List<IInventorySystemInfo> GetInventorySystemTypes()
        {
            try
            {
                var inventoryDataProvider = _context.GetProvider<IInventoryDataProvider>();
                return inventoryDataProvider.GetInventorySystemTypes();
            }
            catch (Exception ex)
            {
                _exceptionHandler?.Invoke(ex);
            }
            return null;
        }

        /// <summary>
        /// Like the other item methods, this is a direct pass-through with no exception handling.
        /// </summary>
        public List<IInventoryItemInfo> GetAllInventoryItemsForCurrentUser()
        {
            var inventoryDataProvider = _context.GetProvider<IInventoryDataProvider>();
            return inventoryDataProvider.GetAllInventoryItemsForCurrentUser();
        }

        public IAddInventoryItemResult AddInventoryItem(IInventoryItemInfo inventoryItemInfo)
        {
            var inventoryDataProvider = _context.GetProvider<IInventoryDataProvider>();
            return inventoryDataProvider.AddInventoryItem(inventoryItemInfo);
        }

        public bool DeleteInventoryItems(List<IInventoryItemInfo> inventoryItemInfos)
        {
            var inventoryDataProvider = _context.GetProvider<IInventoryDataProvider>();
            return inventoryDataProvider.DeleteInventoryItems(inventoryItemInfos);
        }

        public int CopyInventoryItems(List<IInventoryItemInfo> inventoryItemInfos, int userInventoryId)
        {
            var inventoryDataProvider = _context.GetProvider<IInventoryDataProvider>();
            return inventoryDataProvider.CopyInventoryItems(inventoryItemInfos, userInventoryId);
        }

        public int AddProductsToInventory(List<IToolProductInfo> productInfos, int userInventoryId)
        {
            var inventoryDataProvider = _context.GetProvider<IInventoryDataProvider>();
            return inventoryDataProvider.AddProductsToInventory(productInfos, userInventoryId);
        }

        public Client.Services.Tasks.TaskBase GenerateImportItemsTemplate(string filePath)
        {
            // A blank path returns null without creating or queuing a task.
            if (filePath.IsNullOrEmptyOrWhiteSpace())
                return null;
            IDownloadFileInfo downloadFileInfo = new DownloadFileInfo(){FilePath = filePath};
            // The callback receives the downloaded stream and writes it to the same path the
            // caller supplied.
            var task = new Client.Services.Tasks.TaskDownloadTemplate(downloadFileInfo, ApplicationObjectsProvider.Instance, stream =>
            {
                FileUtil.WriteStreamToFile(stream, filePath);
            },_context.GetApplicationSettings());
            // The task is registered with the task manager before its download starts, and the
            // started task is returned so the caller can track it.
            _context.GetControllerActivity().TaskManagerActions.AddTask(task, true);
            task.DownloadImportInventoryItemsTemplate();
            return task;
        }

        public bool UpdateInventoryItem(IInventoryItemInfo inventoryItemInfo, string quantity, string customerPartNumber)
        {
            var inventoryDataProvider = _context.GetProvider<IInventoryDataProvider>();
            return inventoryDataProvider.UpdateInventoryItem(inventoryItemInfo, quantity, customerPartNumber);
        }

        public bool UpdateUncatalogedInventoryItem(IInventoryItemInfo inventoryItemInfo, string description, string catalogNumber, string grade)
        {
            var inventoryDataProvider = _context.GetProvider<IInventoryDataProvider>();
            return inventoryDataProvider.UpdateUncatalogedInventoryItem(inventoryItemInfo, description,catalogNumber, grade);
        }

        public IImportInventoryItemsResult ImportInventoryItems(int userInventoryId, List<IInventoryLineItem> inventoryLineItems)
        {
            var inventoryDataProvider = _context.GetProvider<IInventoryDataProvider>();
            return inventoryDataProvider.ImportInventoryItems(userInventoryId, inventoryLineItems);
        }
    }
}
