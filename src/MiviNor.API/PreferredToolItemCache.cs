/*
 * Caches, for each brand, a map from object id to preferred item locations fetched through the
 * tool selection client. The constructor starts a background task that loads the current brand.
 * IsPreferredToolItem loads any brand it has no entry for on the calling thread and then looks up
 * the id. Load failures are swallowed and produce an empty state. Because IsStale is always false,
 * a brand that already has an entry is not reloaded by lookups.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MiviNor.Client.Services.Proxy;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Enum;

namespace MiviNor.API
{
    internal class PreferredToolItemCache
    {
        private readonly IToolSelectionClient _client;
        private readonly IApplicationSettings _applicationSettings;
        private readonly ConcurrentDictionary<Brand, CacheState> _preferredToolItems = new ConcurrentDictionary<Brand, CacheState>();

        public PreferredToolItemCache(IToolSelectionClient client, IApplicationSettings applicationSettings)
        {
            this._applicationSettings = applicationSettings;
            this._client = client;
            this.AsyncInitialize();
        }

        /// <summary>
        /// The ref list is set to the found locations, or to null when the brand entry exists but
        /// the id does not. It is left as passed if the brand entry is still missing.
        /// </summary>
        public bool IsPreferredToolItem(Brand brand, long objectId, ref List<IPreferredItemLocation> preferredItemLocations)
        {
            // Since IsStale is always false, only a missing brand triggers a load. If another
            // thread adds the entry first, AddOrUpdate runs the update factory instead.
            if (this._preferredToolItems.TryGetValue(brand, out CacheState cacheState) == false || cacheState.IsStale)
            {
                this._preferredToolItems.AddOrUpdate(brand, this.AddValueFactory, this.UpdateValueFactory);
            }

            return
                this._preferredToolItems.TryGetValue(brand, out cacheState) &&
                cacheState.Values.TryGetValue(objectId, out preferredItemLocations);
        }

        #region private methods

        private void AsyncInitialize()
        {
            // Fire-and-forget: the constructor returns before loading finishes. Clear runs on the
            // worker thread, so it also drops any entries that lookups added before it ran.
            Task.Factory.StartNew(() => 
            {
                try
                {
                    _preferredToolItems.Clear();
                    _preferredToolItems.AddOrUpdate(
                        _applicationSettings.CurrentBrand,
                        AddValueFactory,
                        UpdateValueFactory);
                }
                catch (AggregateException)
                {
                }
            });
        }

        private CacheState AddValueFactory(Brand brand)
        {
            return LoadCacheState(brand, null);
        }

        private CacheState UpdateValueFactory(Brand brand, CacheState cacheState)
        {
            // The previous LastModifiedUtc is handed to the client along with the brand.
            return LoadCacheState(brand, cacheState.LastModifiedUtc) ?? cacheState;
        }

        private CacheState LoadCacheState(Brand brand, DateTime? lastModifiedUtc)
        {
            DateTime? expiresUtc;

            try
            {
                // lastModifiedUtc is passed by ref, so the value the client leaves in it, together
                // with expiresUtc, goes into the new state.
                var ids = _client.GetPreferredToolObjectIds(_applicationSettings, brand, ref lastModifiedUtc, out expiresUtc);
                return new CacheState(ids, lastModifiedUtc, expiresUtc);
            }
            catch (Exception)
            {
            }

            // On any exception an empty state is returned; in an update it is not null, so it
            // replaces the previous state.
            return new CacheState();
        }
        #endregion

        internal class CacheState
        {
            public Dictionary<long, List<IPreferredItemLocation>> Values { get; private set; }
            public DateTime ExpiresUtc { get; private set; }
            public DateTime LastModifiedUtc { get; set; }
            public bool IsStale
            {
                get
                {
                    return false; // use lastmodified for updates
                }
            }

            public CacheState(IPreferredItems objectIds, DateTime? lastModifiedDateTime, DateTime? expiresUtc)
            {
                // A null result gives an empty map. A null expiry becomes DateTime.MaxValue, and a
                // null last-modified time becomes DateTime.MinValue.
                this.Values = (objectIds != null)
                                ? objectIds.ObjectIdToLocations.ToDictionary(o => o.Key, o => o.Value)
                                : null;
                if (this.Values == null)
                {
                    this.Values = new Dictionary<long, List<IPreferredItemLocation>>();
                }

                this.ExpiresUtc = expiresUtc ?? DateTime.MaxValue;
                this.LastModifiedUtc = lastModifiedDateTime ?? DateTime.MinValue;
            }

            /// <summary>
            /// ExpiresUtc stays at default(DateTime), which is DateTime.MinValue. LastModifiedUtc
            /// is DateTime.MaxValue, and a later update passes that value to the client.
            /// </summary>
            public CacheState()
            {
                this.Values = new Dictionary<long, List<IPreferredItemLocation>>();
                this.LastModifiedUtc = DateTime.MaxValue; // use lastmodified for updates
            }
        }
    }
}
