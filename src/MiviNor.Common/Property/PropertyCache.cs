/*
 * Caches typed properties in two dictionaries, one keyed by PropId and one by lower-cased column
 * name, filled from a fetch delegate supplied at construction. RefreshPropCaches calls the fetcher
 * either directly or with a completion callback, and RebuildMaps replaces both maps, rebinds the
 * ObjectProperty fields of FixedProperties by column name and signals the loaded event. Lookups
 * share one lock object, and SynchronizePropertyCacheAccess blocks callers until the first rebuild
 * has signalled. Before any rebuild the maps are null, so most lookups throw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using MiviNor.Common.Core;

namespace MiviNor.Common.Property
{
    public class PropertyCache
    {
        /// <summary>
        /// RefreshPropCaches uses the returned list only when it passes no callback; otherwise it
        /// takes the result from the callback.
        /// </summary>
        public delegate IList<ITypedProperty> FreshPropFetcher(OnAsyncPropertyFetchCompleted cb = null);
        public delegate void OnAsyncPropertyFetchCompleted(IList<ITypedProperty> typedProperties, Exception ex);
        public delegate void OnRefreshPropCachesCompleted(int propsFetchedCount, Exception ex);

        protected Dictionary<PropId, ITypedProperty> _propsByIdMap;
        /// <summary>
        /// Keys are lower-cased with the invariant culture, so each lookup below lowercases its
        /// argument the same way before searching.
        /// </summary>
        protected Dictionary<string, ITypedProperty> _propsByColNameMap;

        protected FreshPropFetcher _propFetcher;
        protected readonly object _cacheLock = new object();

        public int Count { get { return _propsByIdMap == null ? 0 : _propsByIdMap.Count; } }
        /// <summary>
        /// Reads the map without taking the lock, and throws if no rebuild has happened yet.
        /// </summary>
        public IEnumerable<ITypedProperty> Properties { get { return _propsByIdMap.Values; } }

        /// <summary>
        /// Set by RefreshAllFixedProperties and never reset in this class, so after the first
        /// rebuild SynchronizePropertyCacheAccess stops waiting.
        /// </summary>
        private volatile ManualResetEventSlim _isLoaded = new ManualResetEventSlim(false);
        public PropertyCache(FreshPropFetcher propFetcher)
        {
            _propFetcher = propFetcher;
        }

        /// <summary>
        /// When TryParseInvariantInt32 succeeds the id map is used, otherwise the column-name map,
        /// e.g. "17" looks up PropId 17 and "Title" looks up "title". Any failure, including a
        /// missing key, is rethrown as ArgumentOutOfRangeException naming the input.
        /// </summary>
        public ITypedProperty GetPropByNameOrId(string colNameOrId)
        {
            ITypedProperty typedProperty;
            try
            {
                int propertyId;
                if (colNameOrId.TryParseInvariantInt32(out propertyId))
                {
                    typedProperty = GetPropById(propertyId);
                }
                else
                {
                    typedProperty = GetPropByColName(colNameOrId);
                }
            }
            catch (Exception)
            {
                throw new ArgumentOutOfRangeException("colNameOrId", "Unrecognized property name/id [" + colNameOrId + "].");
            }
            return typedProperty;
        }

        public bool TryGetPropByNameOrId(string colNameOrId, out ITypedProperty property)
        {
            int propertyId;
            if (colNameOrId.TryParseInvariantInt32(out propertyId))
            {
                return TryGetPropById((PropId)propertyId, out property);
            }
            return TryGetPropByColName(colNameOrId, out property);
        }

        public ITypedProperty GetPropByColName(string colName)
        {
            lock (_cacheLock)
            {
                return _propsByColNameMap[colName.ToLowerInvariant()];
            }
        }

        public ITypedProperty GetPropByColNameElseNull(string colName)
        {
            lock (_cacheLock)
            {
                ITypedProperty retval;
                return _propsByColNameMap.TryGetValue(colName.ToLowerInvariant(), out retval) ? retval : null;
            }
        }

        public bool TryGetPropByColName(string colName, out ITypedProperty outITypedProperty)
        {
            lock (_cacheLock)
            {
                return _propsByColNameMap.TryGetValue(colName.ToLowerInvariant(), out outITypedProperty);
            }
        }

        /// <summary>
        /// Throws KeyNotFoundException for an unknown column; the ElseUndefined and Try variants
        /// give PropId.Unknown instead.
        /// </summary>
        public PropId GetPropIdByColName(string colName)
        {
            lock (_cacheLock)
            {
                return _propsByColNameMap[colName.ToLowerInvariant()].PropertyId;
            }
        }

        public PropId GetPropIdByColNameElseUndefined(string colName)
        {
            ITypedProperty retVal;
            lock (_cacheLock)
            {
                retVal = GetPropByColNameElseNull(colName.ToLowerInvariant());
            }
            return retVal == null ? PropId.Unknown : retVal.PropertyId;
        }

        public bool TryGetPropIdByColName(string colName, out PropId outPropertyId)
        {
            ITypedProperty outObj;
            lock (_cacheLock)
            {
                if (!_propsByColNameMap.TryGetValue(colName.ToLowerInvariant(), out outObj))
                {
                    outPropertyId = PropId.Unknown;
                    return false;
                }
            }
            outPropertyId = outObj.PropertyId;
            return true;
        }

        public ITypedProperty GetPropById(int propertyId)
        {
            lock (_cacheLock)
            {
                return _propsByIdMap[(PropId)propertyId];
            }
        }

        /// <summary>
        /// Unlike the int overload, returns null when no maps have been built yet, but still throws
        /// KeyNotFoundException for an id missing from a built map.
        /// </summary>
        public ITypedProperty GetPropById(PropId propertyId)
        {
            lock (_cacheLock)
            {
                return _propsByIdMap == null ? null : _propsByIdMap[propertyId];
            }
        }

        public ITypedProperty GetPropByIdElseNull(int propertyId)
        {
            return GetPropByIdElseNull((PropId)propertyId);
        }

        public ITypedProperty GetPropByIdElseNull(PropId propertyId)
        {
            lock (_cacheLock)
            {
                ITypedProperty retval;
                return _propsByIdMap.TryGetValue(propertyId, out retval) ? retval : null;
            }
        }

        public bool TryGetPropById(PropId propertyId, out ITypedProperty outITypedProperty)
        {
            lock (_cacheLock)
            {
                return _propsByIdMap.TryGetValue(propertyId, out outITypedProperty);
            }
        }

        /// <summary>
        /// On the synchronous path a fetch or rebuild failure clears both maps and rethrows, so
        /// later lookups fail instead of reading the previous data. On the callback path a fetch
        /// error reaches cb with a count of 0; only exceptions raised before the fetcher call
        /// returns reach the catch.
        /// </summary>
        public virtual void RefreshPropCaches(OnRefreshPropCachesCompleted cb = null)
        {
            try
            {
                if (cb == null)
                {
                    RebuildMaps(_propFetcher());
                }
                else
                {
                    _propFetcher(
                        delegate(IList<ITypedProperty> typedProperties, Exception ex)
                        {
                            if (ex != null)
                            {
                                cb(0, ex);
                            }
                            else
                            {
                                cb(RebuildMaps(typedProperties), null);
                            }
                        });
                }
            }
            catch (Exception)
            {
                _propsByIdMap = null;
                _propsByColNameMap = null;
                throw;
            }
        }

        public void SynchronizePropertyCacheAccess(Action action)
        {
            // Waits at most 20000 ms for a rebuild to signal, then runs the action under the
            // lookup lock so the maps cannot be replaced while it runs.
            _isLoaded.Wait(20000);
            if (_isLoaded.IsSet == false)
            {
                throw new ApplicationException("Properties failed to load.");
            }
            lock (_cacheLock)
            {
                action();
            }
        }

        /// <summary>
        /// ToDictionary throws ArgumentException on a repeated PropertyId or on column names equal
        /// after lower-casing, e.g. "Name" and "NAME". Returns the id map size; the count from
        /// RefreshAllFixedProperties is not used.
        /// </summary>
        public int RebuildMaps(IList<ITypedProperty> typedProperties)
        {
            lock (_cacheLock)
            {
                _propsByIdMap = typedProperties.ToDictionary(p => p.PropertyId, p => p);
                _propsByColNameMap = _propsByIdMap.ToDictionary(p => p.Value.ColumnName.ToLowerInvariant(), p => p.Value);
                // Called while holding this lock and re-enters it through TryGetPropByColName,
                // which works because Monitor locks are reentrant for the owning thread.
                RefreshAllFixedProperties();
                return _propsByIdMap.Count();
            }
        }

        /// <summary>
        /// Only fields whose value is an ObjectProperty are handled, read with a null target; a
        /// fixed property whose column is absent from the new map keeps its earlier binding.
        /// Returns how many were bound.
        /// </summary>
        private int RefreshAllFixedProperties()
        {
            int retVal = 0;
            lock (_cacheLock)
            {
                var fixedPropertyFields = typeof(FixedProperties).GetFields();
                foreach (var fieldInfo in fixedPropertyFields)
                {
                    var objectProperty = fieldInfo.GetValue(null) as ObjectProperty;
                    if (objectProperty != null)
                    {
                        ITypedProperty outValue;
                        if (TryGetPropByColName(objectProperty.ColName, out outValue))
                        {
                            if (objectProperty.Refresh(outValue))
                            {
                                ++retVal;
                            }
                        }
                    }
                }
                // Signalled even when no fixed property matched, so waiters proceed once any
                // rebuild gets this far.
                _isLoaded.Set();
            }
            return retVal;
        }
    }
}
