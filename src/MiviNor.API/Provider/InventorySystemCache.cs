/*
 * Holds the per-user inventory state that InventoryDataProvider reads: one ToolBossCache per
 * ToolBoss inventory, the MatrixControl inventories whose executable validated, and the user's
 * inventory list. Load rebuilds all three on a background task. An interlocked flag allows only
 * one load at a time. Holding the _toolBossCaches lock during the rebuild blocks readers. ToolBoss
 * lookups use TryEnter, so they return null rather than wait while a load holds that lock. Matrix
 * availability copies the inventory list under the lock and then queries each inventory outside
 * it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using MiviNor.Client.Services.Proxy;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.DataContractsInterface.InventoryServices;
using MiviNor.Enumerations.User;
using MiviNor.Interface;
using Enum = MiviNor.Enumerations.Enum;

namespace MiviNor.API.Provider
{
    internal class InventorySystemCache
    {
        private readonly IToolSelectionClient _toolSelectionClient;
        private readonly IApplicationSettings _applicationSettings;
        /// <summary>
        /// Keyed by UserInventoryId. This map's monitor also guards _matrixInventoryInfos.
        /// </summary>
        private readonly Dictionary<long, ToolBossCache> _toolBossCaches = new Dictionary<long, ToolBossCache>();
        /// <summary>
        /// Static, so every InventorySystemCache instance in the process reads and replaces the
        /// same list. It is guarded by its own monitor rather than the _toolBossCaches one.
        /// </summary>
        private static readonly List<IInventoryInfo> _userInventoriesCache = new List<IInventoryInfo>();
        private readonly List<IInventoryInfo> _matrixInventoryInfos = new List<IInventoryInfo>();

        public bool CanRequestLocalAvailability
        {
            get
            {
                lock (_toolBossCaches)
                {
                    return _toolBossCaches.Any();
                }
            }
        }

        public bool CanRequestMatrixLocalAvailability
        {
            get
            {
                // Takes the _toolBossCaches lock because that monitor also guards the matrix list.
                lock (_toolBossCaches)
                {
                    return _matrixInventoryInfos.Any();
                }
            }
        }

        public InventorySystemCache(IToolSelectionClient toolSelectionClient, IApplicationSettings applicationSettings)
        {
            _toolSelectionClient = toolSelectionClient;
            _applicationSettings = applicationSettings;
        }

        /// <summary>
        /// Holds 1 while a load runs and 0 otherwise; the finally block resets it to 0.
        /// </summary>
        private int _isLoading;
        public void Load(Func<bool, IList<IInventoryInfo>> listInventories, bool waitUntilCompletes = false)
        {
            // Only the caller that moves the flag from 0 to 1 starts a load; any concurrent caller
            // returns immediately without waiting.
            if (Interlocked.CompareExchange(ref _isLoading, 1, 0) == 0)
            {
                Task execute = Task.Factory.StartNew(() =>
                {
                    try
                    {
                        // The fetch and the user-inventory update happen before the lock is taken,
                        // so lookups are not blocked during the service call.
                        IList<IInventoryInfo> inventories = listInventories(false);
                        SetCurrentUserInventoriesCache(inventories);

                        // Clearing and refilling happen under one lock, so lookups never see a
                        // half-built set; they get null from TryEnter instead.
                        lock (_toolBossCaches)
                        {
                            _toolBossCaches.Clear();
                            _matrixInventoryInfos.Clear();

                            var tasks = new List<Task>();
                            foreach (var inventoryInfo in inventories)
                            {
                                if (inventoryInfo.InventorySystemInfo.Type == InventorySystemType.ToolBoss)
                                {
                                    // Each cache receives the inventory's user name and token,
                                    // joined by a colon, plus its UserInventoryId.
                                    var toolBossCache = new ToolBossCache(_toolSelectionClient, _applicationSettings, $"{inventoryInfo.UserName}:{inventoryInfo.UserToken}", inventoryInfo.UserInventoryId);
                                    // Dictionary.Add throws on a repeated UserInventoryId. The
                                    // outer catch absorbs the exception, and the loop stops there.
                                    _toolBossCaches.Add(inventoryInfo.UserInventoryId, toolBossCache);
                                }
                                else if (inventoryInfo.InventorySystemInfo.Type == InventorySystemType.MatrixControl)
                                {
                                    // This validation is a service call made while the lock is
                                    // held, so lookups keep returning null until every Matrix path
                                    // has been checked.
                                    if (_toolSelectionClient.MiviNorClient.InventoryServiceClient.ValidateMatrixPath(inventoryInfo.ExePath, _applicationSettings).Success)
                                    {
                                        _matrixInventoryInfos.Add(inventoryInfo);
                                    }
                                }
                            }

                            if (waitUntilCompletes)
                            {
                                Task.WaitAll(tasks.ToArray());
                            }
                        }
                    }
                    catch (Exception)
                    {
                        // Ignored
                    }
                    finally
                    {
                        Interlocked.Exchange(ref _isLoading, 0);
                    }
                });

                // Blocks the caller only when this call started the load; exceptions inside the
                // task are swallowed, so the wait ends normally.
                if (waitUntilCompletes)
                {
                    Task.WaitAll(execute);
                }
            }
        }

        public IInventoryItemInfo FindToolBossItem(long objectId, Enum.Brand brand)
        {
            // TryEnter without a timeout fails at once if another thread, such as a running load,
            // holds the lock.
            if (!Monitor.TryEnter(_toolBossCaches))
            {
                // The feature is being loaded, but that might take a while, to not keep the client waiting, we just return nothing.
                return null;
            }

            try
            {
                if (_toolBossCaches.Count == 0)
                {
                    // There is no workspace cached to look into.
                    return null;
                }

                // With a single cache the search runs inline, with no parallel overhead.
                if (_toolBossCaches.Count == 1)
                {
                    return _toolBossCaches.Values.First().Find(objectId, brand);
                }

                IInventoryItemInfo found = null;
                // Searches every cache in parallel and does not stop at the first hit.
                Parallel.ForEach(_toolBossCaches.Values, cache =>
                {
                    var inventoryItem = cache.Find(objectId, brand);
                    if (inventoryItem != null)
                    {
                        // If several caches hold the item, the result is whichever thread writes
                        // last, so which match is returned is not fixed.
                        Interlocked.Exchange(ref found, inventoryItem);
                    }

                });

                return found;
            }
            finally
            {
                Monitor.Exit(_toolBossCaches);
            }
        }

        public IInventoryItemInfo FindToolBossItem(string orderNumber, Enum.Brand brand)
        {
            if (!Monitor.TryEnter(_toolBossCaches))
            {
                // The feature is being loaded, but that might take a while, to not keep the client waiting, we just return nothing.
                return null;
            }

            try
            {
                if (_toolBossCaches.Count == 0)
                {
                    // There is no workspace cached to look into.
                    return null;
                }

                if (_toolBossCaches.Count == 1)
                {
                    // The order-number overload follows the same rules as the object-id one: null
                    // while loading or with no caches, inline search for one cache, and
                    // last-writer-wins across several.
                    return _toolBossCaches.Values.First().Find(orderNumber, brand);
                }

                IInventoryItemInfo found = null;
                Parallel.ForEach(_toolBossCaches.Values, cache =>
                {
                    var inventoryItem = cache.Find(orderNumber, brand);
                    if (inventoryItem != null)
                    {
                        Interlocked.Exchange(ref found, inventoryItem);
                    }

                });

                return found;
            }
            finally
            {
                Monitor.Exit(_toolBossCaches);
            }
        }

        public Dictionary<string, Dictionary<IInventoryInfo, IOperationResult<IAvailabilityInfo>>> GetMatrixLocalAvailability(List<string> orderNumbers, string brandSupplierCode)
        {
            var result = new Dictionary<string, Dictionary<IInventoryInfo, IOperationResult<IAvailabilityInfo>>>();

            List<IInventoryInfo> matrixInventoryInfos;
            // Copies the list under the lock so the slow per-inventory service calls run without
            // blocking loads or lookups.
            lock (_toolBossCaches)
            {
                matrixInventoryInfos = _matrixInventoryInfos.ToList();
            }

            // Order numbers must be distinct, since result.Add throws on a repeat. With no
            // validated Matrix inventories, each order number maps to an empty dictionary.
            foreach (var orderNumber in orderNumbers)
            {
                var dict = new Dictionary<IInventoryInfo, IOperationResult<IAvailabilityInfo>>();
                foreach (var inventoryInfo in matrixInventoryInfos)
                {
                    // A call that throws is recorded as a null result for that inventory, so every
                    // validated inventory appears once under each order number.
                    try
                    {
                        var localAvailability = _toolSelectionClient.MiviNorClient.InventoryServiceClient.GetMatrixLocalAvailability(inventoryInfo.ExePath, orderNumber, brandSupplierCode);
                        dict.Add(inventoryInfo, localAvailability);
                    }
                    catch (Exception)
                    {
                        // Ignored
                        dict.Add(inventoryInfo, null);
                    }
                }

                result.Add(orderNumber, dict);
            }

            return result;
        }

        public IList<IInventoryInfo> GetCurrentUserInventoriesCache()
        {
            lock (_userInventoriesCache)
            {
                // Returns the shared static list itself, not a copy; the provider's ToList makes
                // the copy its callers receive.
                return _userInventoriesCache;
            }
        }

        public void SetCurrentUserInventoriesCache(IList<IInventoryInfo> inventoryInfos)
        {
            lock (_userInventoriesCache)
            {
                // Clear and AddRange run under one lock, so readers locking this list never see it
                // half-replaced.
                _userInventoriesCache.Clear();
                _userInventoriesCache.AddRange(inventoryInfos);
            }
        }
    }
}
