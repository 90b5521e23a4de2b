/*
 * Caches typed property definitions in two maps, one keyed by property id and one by lowercased
 * column name, and answers lookups from them under a single lock. The maps are built from what the
 * FreshPropFetcher delegate returns, either inline or through a completion callback. Each rebuild
 * replaces both maps and then binds the static ObjectProperty fields of FixedProperties to the new
 * definitions. That binding also sets a loaded signal, which SynchronizePropertyCacheAccess waits
 * on before running caller code under the lock. Lookups come in throwing, null-returning,
 * Undefined-returning, UnknownTypedProperty-returning and Try forms.
 */
using MiviNor.Common.Core;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace MiviNor.Common.DrateDex.Property
{
    public class PropertyCache
    {
        /// <summary>
        /// Guards both maps, and the derived callout cache locks the same object. Because a C# lock
        /// is reentrant, methods here can call each other while holding it.
        /// </summary>
        protected readonly object _cacheLock = new object();
        protected Dictionary<PropId, ITypedProperty> _propsByIdMap = null;
        protected Dictionary<string, ITypedProperty> _propsByColNameMap = null; // Note: forcing to lowercase on the way in/out
        /// <summary>
        /// Starts unset and is set after the first completed rebuild. The shown code never resets
        /// it, so a later failed refresh does not make SynchronizePropertyCacheAccess wait again.
        /// </summary>
        private volatile ManualResetEventSlim _isLoaded = new ManualResetEventSlim(false);
        protected FreshPropFetcher _propFetcher = null;

        /// <summary>
        /// Called with no callback it must return the list inline. Given a callback,
        /// RefreshPropCaches drops the return value and relies on the callback being invoked with
        /// the list or an exception.
        /// </summary>
        public delegate IList<ITypedProperty> FreshPropFetcher(OnAsyncPropertyFetchCompleted cb = null);
        public delegate void OnAsyncPropertyFetchCompleted(IList<ITypedProperty> typedProperties, Exception ex);
        public delegate void OnRefreshPropCachesCompleted(int propsFetchedCount, Exception ex);

        #region Public API's

        /// <summary>
        /// Reads 0 before the first rebuild and after a failed refresh has cleared the maps.
        /// </summary>
        public int Count { get { return (_propsByIdMap == null) ? 0 : _propsByIdMap.Count; } }

        public ITypedProperty this[PropId propId] { get { return GetPropById(propId); } }

        public ITypedProperty this[string colNameOrId] { get { return GetPropByNameOrId(colNameOrId); } }

        public IEnumerable<ITypedProperty> Properties { get { return _propsByIdMap.Values; } }

        public PropertyCache(FreshPropFetcher propFetcher)
        {
            this._propFetcher = propFetcher;
        }

        /// <summary>
        /// Text that parses as an invariant Int32 is treated as an id and anything else as a column
        /// name, so "20001" looks up id 20001 and "Width" looks up "width". Any exception from the
        /// lookup is rethrown as ArgumentOutOfRangeException carrying the input text.
        /// </summary>
        public ITypedProperty GetPropByNameOrId(string colNameOrId)
        {

            ITypedProperty returnITypedProperty = null;
            try
            {
                int propId = 0;
                if (colNameOrId.TryParseInvariantInt32(out propId))
                {
                    returnITypedProperty = GetPropById(propId);
                }
                else
                {
                    returnITypedProperty = GetPropByColName(colNameOrId);
                }
            }
            catch (Exception)
            {
                throw new ArgumentOutOfRangeException("colNameOrId", "Unrecognized property name/id [" + colNameOrId + "].");
            }

            return returnITypedProperty;
        }

        public bool TryGetPropByNameOrId(string colNameOrId, out ITypedProperty property)
        {
            int propId = 0;
            // Uses the same split as GetPropByNameOrId, so a column name made only of digits can
            // never be found by name through this method.
            return (!colNameOrId.TryParseInvariantInt32(out propId) ? TryGetPropByColName(colNameOrId, out property) : TryGetPropById((PropId)propId, out property));
        }

        public ITypedProperty GetPropByColName(string colName)
        {
            lock (_cacheLock)
            {
                // The key is lowercased to match how RebuildMaps stores names. A missing name
                // throws KeyNotFoundException from the dictionary indexer.
                return _propsByColNameMap[colName.ToLowerInvariant()];
            }
        }

        public ITypedProperty GetPropByColNameElseNull(string colName)
        {
            lock (_cacheLock)
            {
                ITypedProperty property;
                return (_propsByColNameMap.TryGetValue(colName.ToLowerInvariant(), out property) ? property : null);
            }
        }

        public bool TryGetPropByColName(string colName, out ITypedProperty outITypedProperty)
        {
            lock (_cacheLock)
            {
                return _propsByColNameMap.TryGetValue(colName.ToLowerInvariant(), out outITypedProperty);
            }
        }

        public PropId GetPropIdByColName(string colName)
        {
            lock (_cacheLock)
            {
                return _propsByColNameMap[colName.ToLowerInvariant()].PropertyId;
            }
        }

        public PropId GetPropIdByColNameElseUndefined(string colName)
        {
            ITypedProperty property;
            lock (_cacheLock)
            {
                // Calling GetPropByColNameElseNull, which locks again, is allowed because the lock
                // is reentrant. An unknown name ends as PropId.Undefined rather than an exception.
                property = GetPropByColNameElseNull(colName.ToLowerInvariant());
            }
            return (property == null ? PropId.Undefined : property.PropertyId);
        }

        public bool TryGetPropIdByColName(string colName, out PropId outPropertyId)
        {
            ITypedProperty responseITypedProperty;
            lock (_cacheLock)
            {
                // A null or empty name is answered with Undefined before ToLowerInvariant is ever
                // called on it.
                if (colName.IsNullOrEmpty() || !_propsByColNameMap.TryGetValue(colName.ToLowerInvariant(), out responseITypedProperty))
                {
                    outPropertyId = PropId.Undefined;
                    return false;
                }
            }
            outPropertyId = responseITypedProperty.PropertyId;
            return true;
        }

        public ITypedProperty GetPropById(int propertyId)
        {
            lock (_cacheLock)
            {
                // A fresh UnknownTypedProperty is passed as GetValueOrDefault's fallback for an
                // absent id.
                return ((IDictionary<PropId, ITypedProperty>)_propsByIdMap).GetValueOrDefault((PropId)propertyId, new UnknownTypedProperty());
            }
        }

        public ITypedProperty GetPropById(PropId propertyId)
        {
            lock (_cacheLock)
            {
                // Unlike the ElseNull and Try forms, this one never returns null. A missing map or
                // id yields a new UnknownTypedProperty on each call, so two lookups of the same
                // unknown id return different objects.
                return (_propsByIdMap == null || !_propsByIdMap.ContainsKey(propertyId)) ? new UnknownTypedProperty() : _propsByIdMap[propertyId];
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
                ITypedProperty property;
                return (_propsByIdMap.TryGetValue(propertyId, out property) ? property : null);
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
        /// These predicates return false for ids the cache does not hold, rather than throwing.
        /// </summary>
        public bool IsLanguageSpecificProperty(PropId propertyId)
        {
            ITypedProperty property;
            return TryGetPropById(propertyId, out property) && property.MultiLanguage;
        }

        public bool IsMultiValuedProperty(PropId propertyId)
        {
            ITypedProperty property;
            return TryGetPropById(propertyId, out property) && property.MultiValued;
        }

        public bool IsValueIsRangeProperty(PropId propertyId)
        {
            ITypedProperty property;
            return TryGetPropById(propertyId, out property) && property.ValueIsRange;
        }

        public bool IsFractionalProperty(PropId propertyId)
        {
            ITypedProperty property;
            // True only when every test passes: decimal type, inch units, field units "in" as
            // compared by EqualsIgnoreCaseOpt, and a column name matching ^.*_.*_F$, that is,
            // ending in _F with another underscore before it. "LEN_X_F" matches and "LEN_F" does
            // not.
            return TryGetPropById(propertyId, out property) &&
                property.PropertyType == Enumerations.Oav.PropertyType.Decimal &&
                property.Units == Units.Inch &&
                property.FieldUnits.EqualsIgnoreCaseOpt("in") &&
                property.ColumnName.RegexIsMatch("^.*_.*_F$");
        }

        // REFRESH CACHING
        public virtual void RefreshPropCaches(OnRefreshPropCachesCompleted cb = null)
        {
            try
            {
                // With no callback, the fetch and the rebuild run on the calling thread, and any
                // exception reaches the catch below.
                if (cb == null)
                {
                    // syncronous calls
                    RebuildMaps(_propFetcher());
                }
                else
                {
                    // With a callback, a fetch error is passed to cb with a count of 0, and on
                    // success cb receives the property count returned by RebuildMaps.
                    _propFetcher((typedProperties, ex) =>
                    {
                        if (ex != null)
                        {
                            cb(0, ex);
                        }
                        else
                        {
                            cb(RebuildMaps(typedProperties), null);
                        }

                        return;
                    });
                }
            }
            catch (Exception)
            {
                // Both maps are cleared on a failure caught here, so the cache holds no
                // definitions from before the failed refresh and Count reads 0.
                _propsByIdMap = null;
                _propsByColNameMap = null;

                throw;
            }

        }

        public void SynchronizePropertyCacheAccess(Action action)
        {
            // Waits at most 20000 ms for the first completed rebuild. On timeout the event is
            // still unset, and the method throws instead of running the action.
            _isLoaded.Wait(20000);

            if (!_isLoaded.IsSet)
            {
                throw new System.ApplicationException("Properties failed to load.");
            }

            lock (_cacheLock)
            {
                // The action runs while the lock is held, so it sees one consistent pair of maps
                // and holds off rebuilds until it returns. It may call the lookup methods here
                // because the lock is reentrant.
                action();
            }
        }

        #endregion // Public API's

        // REBUILD CACHING MAPS
        public int RebuildMaps(IList<ITypedProperty> typedProperties)
        {
            lock (_cacheLock)
            {
                // ToDictionary throws ArgumentException on a repeated id. The name map throws on
                // two names that differ only in case, such as "Width" and "WIDTH".
                _propsByIdMap = typedProperties.ToDictionary(p => p.PropertyId, p => p);
                _propsByColNameMap = _propsByIdMap.ToDictionary(p => p.Value.ColumnName.ToLowerInvariant(), p => p.Value);

                // Binding the fixed properties must come after both maps are in place, because it
                // looks each one up by column name.
                RefreshAllFixedProperties();

                return _propsByIdMap.Count;
            }
        }

        // some code can run too early and fail because this
        private int RefreshAllFixedProperties()
        {
            lock (_cacheLock)
            {
                int refreshCount = 0;
                // Type.GetFields() with no arguments returns the public fields. Each is read with
                // a null target as a static field, and any value that is not an ObjectProperty is
                // skipped.
                FieldInfo[] fixedPropertyFields = typeof(FixedProperties).GetFields();

                for (int i = 0; i < fixedPropertyFields.Length; i++)
                {
                    ObjectProperty fixedProperty = fixedPropertyFields[i].GetValue(null) as ObjectProperty;
                    ITypedProperty property;
                    // A fixed property whose name is absent from the new maps keeps whatever
                    // binding it had, since Refresh is not called for it.
                    if (fixedProperty != null && TryGetPropByColName(fixedProperty.ColName, out property))
                    {
                        if (fixedProperty.Refresh(property))
                        {
                            refreshCount++;
                        }
                    }
                }

                // Set whatever number of fields were bound, including 0.
                _isLoaded.Set();

                return refreshCount;
            }
        }
    }

}
