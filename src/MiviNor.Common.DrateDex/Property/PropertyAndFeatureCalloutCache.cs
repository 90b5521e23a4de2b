/*
 * Extends the property cache with a second lookup from a feature id and callout pair to a typed
 * property, loaded by a second fetcher delegate. A refresh fetches the typed properties first and
 * the feature callout rows second, either inline or as a chain of callbacks. It then rebuilds both
 * sets of maps under the shared lock. Each callout row names a property id, which is resolved
 * through the id map built in that same rebuild.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using Tuple = System.Tuple;

namespace MiviNor.Common.DrateDex.Property
{
    public class PropertyAndFeatureCalloutCache : PropertyCache
    {
        /// <summary>
        /// Null until this class's first RebuildMaps and set back to null when a refresh throws. It
        /// is replaced as a whole on each rebuild rather than edited.
        /// </summary>
        private Dictionary<FeatureIdCallout, ITypedProperty> _propsByFeatureCallout;
        private readonly FreshFeatureCalloutPropFetcher _featureCalloutPropFetcher;

        /// <summary>
        /// Called with no callback it is expected to return the rows. With a callback,
        /// RefreshPropCaches ignores the return value and waits for the callback's list or
        /// exception.
        /// </summary>
        public delegate IList<FeatureIdCalloutProperty> FreshFeatureCalloutPropFetcher(OnAsyncFeatureCalloutPropertyFetchCompleted cb = null);

        public PropertyAndFeatureCalloutCache(FreshPropFetcher propFetcher, FreshFeatureCalloutPropFetcher featureCalloutPropFetcherOpt = null)
            : base(propFetcher)
        {
            // Without a callout fetcher, the default ignores its callback argument and returns an
            // empty list.
            _featureCalloutPropFetcher = featureCalloutPropFetcherOpt ?? ((cb) => new List<FeatureIdCalloutProperty>());
        }

        public delegate void OnAsyncFeatureCalloutPropertyFetchCompleted(IList<FeatureIdCalloutProperty> featureIdCalloutProperties, Exception ex);

        public class FeatureIdCalloutProperty
        {
            #region Properties

            public int FeatureId { get; private set; }

            public string Callout { get; private set; }

            public PropId PropertyId { get; private set; }

            #endregion

            public FeatureIdCalloutProperty(int featureId, string callout, PropId propertyId)
            {
                FeatureId = featureId;
                Callout = callout;
                PropertyId = propertyId;
            }
        }

        /// <summary>
        /// Deriving from Tuple gives the key value equality and hashing over both the feature id
        /// and the callout string, so a freshly built key finds the stored entry. Callouts compare
        /// by exact string equality.
        /// </summary>
        private class FeatureIdCallout : Tuple<int, string>
        {
            #region Properties

            public int FeatureId { get { return Item1; } }

            public string Callout { get { return Item2; } }

            #endregion

            public FeatureIdCallout(int featureId, string callout)
                : base(featureId, callout) { }
        }

        #region Public API's

        /// <summary>
        /// Throws ArgumentOutOfRangeException naming both parts when the pair is not mapped, where
        /// the Try form returns false instead.
        /// </summary>
        public ITypedProperty GetPropByFeatureIdCallout(int featureId, string callout)
        {
            ITypedProperty prop;
            if (!TryGetPropByFeatureIdCallout(featureId, callout, out prop))
            {
                throw new ArgumentOutOfRangeException("featureId + callout", string.Format("Unable to find property matching featureId {0}, Callout {1}.  ", featureId, callout));
            }

            return prop;
        }

        public bool TryGetPropByFeatureIdCallout(int featureId, string callout, out ITypedProperty property)
        {
            return _propsByFeatureCallout.TryGetValue(new FeatureIdCallout(featureId, callout), out property);
        }

        public override void RefreshPropCaches(OnRefreshPropCachesCompleted cb = null)
        {
            try
            {
                if (cb == null)
                {
                    // synchronous calls
                    RebuildMaps(_propFetcher(), _featureCalloutPropFetcher());
                }
                else
                {
                    // The async path chains the two fetches: the callout fetch starts only inside
                    // the property fetch's callback, and the maps are rebuilt only after both
                    // succeed. The first error is passed to cb with a count of 0, and the chain
                    // stops there.
                    _propFetcher((typedProperties, ex) =>
                    {
                        if (ex != null)
                        {
                            cb(0, ex);
                        }
                        else
                        {
                            _featureCalloutPropFetcher((featureCalloutProperties, ex2) =>
                            {
                                if (ex2 != null)
                                {
                                    cb(0, ex2);
                                }
                                else
                                {
                                    int count;
                                    try
                                    {
                                        // Rebuild errors, including duplicate callout keys, are
                                        // caught here so they reach cb instead of escaping through
                                        // the fetcher's callback.
                                        count = RebuildMaps(typedProperties, featureCalloutProperties);
                                    }
                                    catch (Exception ex3)
                                    {
                                        cb(0, ex3);
                                        return;
                                    }

                                    cb(count, null);
                                }

                                return;
                            });
                        }

                        return;
                    });
                }
            }
            catch (Exception)
            {
                // This override clears only the callout map and leaves the base id and name maps
                // as they were.
                _propsByFeatureCallout = null;

                throw;
            } 
        }

        #endregion // Public API's

        // REBUILD CACHING MAPS
        private int RebuildMaps(IList<ITypedProperty> typedProperties, IList<FeatureIdCalloutProperty> featureCalloutProperties)
        {
            // The base RebuildMaps takes the same lock again, which a C# lock allows on the same
            // thread, so the base maps and the callout map are replaced within one critical
            // section.
            lock (_cacheLock)
            {
                int propertyCount = RebuildMaps(typedProperties);

                StringBuilder errors = new StringBuilder();
                var propsByFeatureCallout = new Dictionary<FeatureIdCallout, ITypedProperty>();

                featureCalloutProperties.ToList().ForEach(p =>
                {
                    var key = new FeatureIdCallout(p.FeatureId, p.Callout);

                    // The first row for a key wins, and later ones only add to the error text. For
                    // rows (12, "A", 20001) and (12, "A", 20002), the key keeps property 20001 and
                    // the message names 12/A.
                    if (propsByFeatureCallout.ContainsKey(key))
                    {
                        errors.AppendFormat("Duplicate FeatureId/Callout key: {0}/{1}.  {2}", p.FeatureId, p.Callout, "For more information refer to DB: Feature.FeaturePropertyDuplicateCalloutView.");
                    }
                    else
                    {
                        // GetPropById returns a new UnknownTypedProperty for an id missing from
                        // the fresh map, so a row naming an unknown property still gets a non-null
                        // entry.
                        propsByFeatureCallout[key] = GetPropById(p.PropertyId);
 
                        // No duplicate keys found
                    }
                });

                // The map is installed before any duplicate error is thrown, so lookups keep
                // working with the first row of each duplicated key while the caller sees the
                // exception.
                _propsByFeatureCallout = propsByFeatureCallout;

                if (errors.Length > 0)
                {
                    throw new ArgumentOutOfRangeException("FeatureId/Callouts", errors.ToString());
                }

                return propertyCount;
            }
        }
    }
}
