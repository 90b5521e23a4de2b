/*
 * Keeps an in-memory list of inventory items for one user inventory id, fills it in the background
 * from the inventory service, and searches it by object id or order number within a brand. Load
 * stores a new token and calls ReLoad. ReLoad runs at most one fetch at a time, on a task that
 * holds the write lock. The Find methods read under a read lock that they wait for for at most 300
 * ms. The token only decides whether a reload runs and is never sent with the fetch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using MiviNor.Client.Services.Proxy;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.DataContractsInterface.InventoryServices;
using MiviNor.Enumerations.Enum;

namespace MiviNor.API.Provider
{
    internal class ToolBossCache
    {
        #region Fields

        /// <summary>
        /// Shared between the loader task and readers; it is changed only under the write lock and
        /// scanned only under the read lock.
        /// </summary>
        private readonly List<IInventoryItemInfo> _inventoryItemInfos = new List<IInventoryItemInfo>();
        private readonly ReaderWriterLockSlim _readerWriterLock = new ReaderWriterLockSlim();
        /// <summary>
        /// Volatile so that ReLoad on one thread sees a token stored by Load on another without
        /// taking the lock.
        /// </summary>
        private volatile string _token;
        private readonly IToolSelectionClient _toolSelectionClient;
        private readonly IApplicationSettings _applicationSettings;
        private readonly int _userInventoryId;
        /// <summary>
        /// 0 when idle and 1 while a reload is in flight; it is changed only through Interlocked.
        /// </summary>
        private int _isLoading;

        /// <summary>
        /// Gets the user inventory identifier.
        /// </summary>
        /// <value>
        /// The user inventory identifier.
        /// </value>
        public int UserInventoryId
        {
            get
            {
                return _userInventoryId;
            }
        }

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="ToolBossCache"/> class.
        /// </summary>
        /// <param name="toolSelectionClient">The tool selection client.</param>
        /// <param name="applicationSettings">The application settings.</param>
        /// <param name="token">The token.</param>
        /// <param name="userInventoryId">The user inventory identifier.</param>
        public ToolBossCache(IToolSelectionClient toolSelectionClient, IApplicationSettings applicationSettings, string token, int userInventoryId)
        {
            _toolSelectionClient = toolSelectionClient;
            _applicationSettings = applicationSettings;
            _token = token;
            _userInventoryId = userInventoryId;
        }

        /// <summary>
        /// Loads the specified token.
        /// </summary>
        /// <param name="token">The token.</param>
        public void Load(string token)
        {
            // Blank or unchanged tokens do nothing, so calling Load("abc") twice reloads only the
            // first time. The task from ReLoad is discarded, so Load returns before the data
            // arrives.
            if (string.IsNullOrWhiteSpace(token) || token == _token) return;
            _token = token;
            ReLoad();
        }

        /// <summary>
        /// Reloads this instance.
        /// </summary>
        public Task ReLoad()
        {
            // Reading the volatile field once into a local means the blank check works on a single
            // value.
            var token = _token;
            if (string.IsNullOrWhiteSpace(token)) return null;
            // Atomically moves the flag from 0 to 1. If another reload already set it, this call
            // returns null instead of starting a second fetch. A null return can therefore mean
            // either no token or a load already running.
            if (Interlocked.CompareExchange(ref _isLoading, 1, 0) != 0) return null;
            return Task.Factory.StartNew(() =>
            {
                try
                {
                    _readerWriterLock.EnterWriteLock();

                    // The service call runs while the write lock is held, so readers wait, up to
                    // their 300 ms limit, for the whole fetch.
                    var itemInfos = _toolSelectionClient.MiviNorClient.InventoryServiceClient
                                                        .GetToolBossItemsForUser(_userInventoryId,_applicationSettings);

                    // Clearing happens only after the fetch returns, so a failed call leaves the
                    // previous items in place.
                    _inventoryItemInfos.Clear();

                    itemInfos.ToList().ForEach(item => _inventoryItemInfos.Add(item));
                }
                catch (Exception)
                {
                    // ignored
                }
                finally
                {
                    // The lock is released before the flag is reset, so a new reload can be
                    // started only after readers can get in again.
                    _readerWriterLock.ExitWriteLock();
                    Interlocked.Exchange(ref _isLoading, 0);
                }
            });
        }


        /// <summary>
        /// Finds the specified object identifier.
        /// </summary>
        /// <param name="objectId">The object identifier.</param>
        /// <param name="brand">The brand.</param>
        /// <returns></returns>
        public IInventoryItemInfo Find(long objectId, Brand brand)
        {
            // Gives up after 300 ms and returns null, so a null result can mean the cache is busy
            // reloading as well as not found.
            if (!_readerWriterLock.TryEnterReadLock(300)) return null;
            try
            {
                foreach (var info in _inventoryItemInfos)
                {
                    // The first match wins; later duplicates with the same brand and id are never
                    // returned.
                    if (info.Brand == brand && info.ObjectId == objectId) return info;
                }
            }
            finally
            {
                _readerWriterLock.ExitReadLock();
            }
            return null;
        }

        /// <summary>
        /// Finds the specified order number.
        /// </summary>
        /// <param name="orderNumber">The order number.</param>
        /// <param name="brand">The brand.</param>
        /// <returns></returns>
        public IInventoryItemInfo Find(string orderNumber, Brand brand)
        {
            // Blank order numbers return null without taking the lock.
            if (string.IsNullOrWhiteSpace(orderNumber)) return null;
            if (!_readerWriterLock.TryEnterReadLock(300)) return null;
            try
            {
                foreach (var info in _inventoryItemInfos)
                {
                    // The string == comparison is ordinal, so order numbers must match exactly,
                    // including case.
                    if (info.Brand == brand && info.OrderNumber == orderNumber) return info;
                }                
            }
            finally
            {
                _readerWriterLock.ExitReadLock();
            }
            return null;
        }
    }
}
