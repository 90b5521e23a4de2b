/*
 * Builds a two-level tree of thread-related machining feature properties. It is keyed first by
 * type-of-thread values and then by size values, with numeric defaults taken from a process-wide
 * cache that is loaded once from the rule engine service. MetaPropertyBuilder.Process picks out
 * the dependent properties, loads FeaturePropertyValueCache from the type-of-thread enum values,
 * then calls BuildTree. BuildTree and BuildSubTree recurse: each thread type gets a cloned Size
 * enum property listing its sizes, and each size gets cloned NominalDiameter, Tpi and
 * ThreadPercentage properties whose defaults come from the matching cached row. BrandedItem and
 * CustomLayoutCategory are small item types that add a brand, or logical child and level data, to
 * their base classes.
 */
using System;
using System.Collections.Generic;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.Client.Serializable.Api;
using MiviNor.Client.ServicesInterface.Remote;
using MiviNor.Common.Core;
using MiviNor.Enumerations;
using MiviNor.Data;
using MiviNor.DataContracts;
using MiviNor.DataContracts.MachiningFeature;
using MachiningFeatureEnumValueProperty = MiviNor.Data.MachiningFeatureEnumValueProperty;
using MachiningNumericDefaultValue = MiviNor.DataContracts.MachiningNumericDefaultValue;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.MachiningFeature;
using MiviNor.Interface;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using System.Threading;
using System.Linq;

namespace MiviNor.Client.Services.Proxy
{
    public class BrandedItem : ItemBase, IBrandedItem
    {
        public Brand Brand { get; private set; }

        public BrandedItem(long id, Brand brand)
            : base(id)
        {
            this.Brand = brand;
        }

        /// <summary>
        /// Explicit interface member so IBrandedItem callers read and write the same ID held by
        /// ItemBase.
        /// </summary>
        long IBrandedItem.ID { get { return this.ID; } set { this.ID = value; } }
    }

    public class CustomLayoutCategory : ItemCategory, ICustomCategory
    {
        public List<long> LogicalChildren { get; private set; }

        public long LogicalLevel { get; private set; }

        public CustomLayoutCategory(string nodeName, long nodeId, Dictionary<NodeImageType, IList<string>> imageTypeToName, string englishName, string secondaryName, List<long> logicalChildren, long logicalLevel)
            : base(nodeName, nodeId, imageTypeToName, englishName, secondaryName)
        {
            this.LogicalChildren = logicalChildren;
            this.LogicalLevel = logicalLevel;
        }
    }

    /// <summary>
    /// Holds the rule engine's threading rows grouped by type-of-thread value and clones feature
    /// properties from them; LoadData must have run before the Get methods are called, as they read
    /// the dictionary it fills.
    /// </summary>
    public class FeaturePropertyValueCache
    {
        private readonly object _lock = new object();

        private Dictionary<string, List<IMachiningFeatureThreadingProperties>> _valueRelationshipCache;
        /// <summary>
        /// Volatile so a thread that sees true outside the lock also sees the dictionary assigned
        /// just before it.
        /// </summary>
        private volatile bool _initialized;

        /// <summary>
        /// Double-checked locking means the service call succeeds at most once per cache instance:
        /// after the first load, later calls return at once even if they pass a different propId or
        /// enum list. If the service call throws, _initialized stays false and the next call tries
        /// again.
        /// </summary>
        public virtual void LoadData(IApplicationSettings applicationSettings, IToolSelectionClient toolSelectionClient, int propId, IEnumerable<string> enums)
        {
            if (!_initialized)
            lock (_lock)
            if (!_initialized)
            {
                _valueRelationshipCache = toolSelectionClient.MiviNorClient.RuleEngineServiceClient.LoadRelatedFeatureEnumProperties(applicationSettings, propId, enums);
                _initialized = true;
            }
        }

        /// <summary>
        /// Returns a copy of the original enum property's metadata whose valid values are the
        /// thread sizes cached under key, with ThreadSizeDesc as the matching descriptions; image
        /// ids are left empty. Returns null when the original is null or the key has no rows, and
        /// the builder then treats that thread type as having no Size level.
        /// </summary>
        public IMachiningFeatureEnumValueProperty GetEnumKeyPropClone(string key, IMachiningFeatureEnumValueProperty original)
        {
            if (original == null)
            {
                return null;
            }

            _valueRelationshipCache.TryGetValue(key, out var values);
            if (values == null || !values.Any())
            {
                return null;
            }

            var ret = new MachiningFeatureEnumValueProperty(original.PropertyId, original.ShortDescription, original.Caption,
                original.ToolTips, original.PropertyImageId, original.DisplaySymbol, original.DisplayImageId, original.IsMandatory)
            {
                ValidEnumValue = new MachiningValidEnumValue
                {
                    ValidEnumValues = new List<string>(),
                    ValidEnumLangSpecDescriptions = new List<string>(),
                    ValidEnumImageIds = new List<int>()
                }
            };

            // Values and descriptions are added in pairs, so index i of each list refers to the
            // same cached row.
            foreach (var value in values)
            {
                ret.ValidEnumValue.ValidEnumValues.Add(value.ThreadSizeValue);
                ret.ValidEnumValue.ValidEnumLangSpecDescriptions.Add(value.ThreadSizeDesc);
            }

            return ret;
        }

        /// <summary>
        /// Copies the original numeric property's metadata into a new instance, then fills its
        /// default from valueSelector applied to the row matching typeOfthread and threadSize. With
        /// no matching row the default value stays unset; for example, threadSize "" only matches a
        /// row whose ThreadSizeValue is empty.
        /// </summary>
        public IMachiningFeatureNumericProperty GetNumericValueClone(string typeOfthread, string threadSize, IMachiningFeatureNumericProperty original, Func<IMachiningFeatureThreadingProperties, decimal?> valueSelector)
        {
            if (original == null)
            {
                return null;
            }

            // The copy reads from the concrete MachiningFeatureNumericProperty type, so the
            // original is expected to be that type.
            var mappedOriginal = original as MachiningFeatureNumericProperty;

            // A new default object, so setting its Value leaves the original property's default
            // untouched.
            var dest = new MachiningFeatureNumericProperty
            {
                PropertyId = mappedOriginal.PropertyId,
                ShortDescription = mappedOriginal.ShortDescription,
                Caption = mappedOriginal.Caption,
                ToolTips = mappedOriginal.ToolTips,
                PropertyImageId = mappedOriginal.PropertyImageId,
                DisplaySymbol = mappedOriginal.DisplaySymbol,
                IsMandatory = mappedOriginal.IsMandatory,
                Tolerance = mappedOriginal.Tolerance,
                ValidRange = mappedOriginal.ValidRange,
                DefaultValue = new MachiningNumericDefaultValue()
            };

            var threadingProps = GetThreadingProperties(typeOfthread, threadSize);
            if (threadingProps != null)
            {
                dest.DefaultValue.Value = valueSelector(threadingProps);
            }
            return dest;
        }

        /// <summary>
        /// Finds the rows for the thread type, then takes the first whose ThreadSizeValue equals
        /// threadSize by ordinal string comparison; returns null if either step finds nothing.
        /// </summary>
        private IMachiningFeatureThreadingProperties GetThreadingProperties(string typeOfthread, string threadSize)
        {
            _valueRelationshipCache.TryGetValue(typeOfthread, out var values);
            if (values == null)
            {
                return null;
            }
            return values.FirstOrDefault(x => x.ThreadSizeValue == threadSize);
        }
    }

    internal class MetaPropertyBuilder
    {
        /// <summary>
        /// The dependent properties, in the order GetKeyValueProps emits their clones; TypeOfThread
        /// and Size form the enum levels of the tree and produce no leaf of their own.
        /// </summary>
        private static readonly List<PropId> __relatedPropertyIds = new List<PropId>
        {
            PropId.TypeOfThread,
            PropId.NominalDiameter,
            PropId.Tpi,
            PropId.Size,
            PropId.ThreadPercentage
        };

        /// <summary>
        /// The cache is static and created lazily once per process, so every builder shares a
        /// single load from the service; __makeCache is read only when the Lazy first builds its
        /// value.
        /// </summary>
        private static Func<FeaturePropertyValueCache> __makeCache = () => new FeaturePropertyValueCache();
        private static Lazy<FeaturePropertyValueCache> __relatedValuesCache =
            new Lazy<FeaturePropertyValueCache>(() => __makeCache(), LazyThreadSafetyMode.ExecutionAndPublication);

        private static FeaturePropertyValueCache RelatedValuesCache => __relatedValuesCache.Value;

        private readonly IApplicationSettings _applicationSettings;
        private readonly IToolSelectionClient _toolSelectionClient;

        public MetaPropertyBuilder(IApplicationSettings applicationSettings, IToolSelectionClient toolSelectionClient)
        {
            _applicationSettings = applicationSettings;
            _toolSelectionClient = toolSelectionClient;
        }

        public bool IsDependentProperty(PropId propId)
        {
            return __relatedPropertyIds.Contains(propId);
        }

        /// <summary>
        /// Collects the dependent properties by PropertyId (a duplicate id makes ToDictionary
        /// throw), loads the cache from the type-of-thread property's valid values, and returns the
        /// tree rooted at that property. index is that property's position in the input, or -1 if
        /// there is none; when it is missing or is not an enum property, the returned tree is null.
        /// </summary>
        public MachiningFeatureMetaEnumProperty Process(List<IMachiningFeatureProperty> properties, out int index)
        {
            var dependents = properties.Where(property => IsDependentProperty((PropId)property.PropertyId)).ToDictionary(property => property.PropertyId);
            const PropId propId = PropId.TypeOfThread;
            dependents.TryGetValue((int)propId, out var val);
            var keyProp = val as IMachiningFeatureEnumValueProperty;
            if (keyProp != null)
            {
                RelatedValuesCache.LoadData(_applicationSettings, _toolSelectionClient, (int)propId, keyProp.ValidEnumValue.ValidEnumValues);
            }
            index = properties.IndexOf(val);
            // rootKey is null at the top level and becomes a thread type value only when
            // BuildSubTree recurses into the Size level.
            return BuildTree(keyProp, dependents, null);
        }

        /// <summary>
        /// Maps each valid value of keyProp to its branch and wraps the map with keyProp; a
        /// repeated enum value makes Dictionary.Add throw.
        /// </summary>
        private MachiningFeatureMetaEnumProperty BuildTree(IMachiningFeatureEnumValueProperty keyProp, Dictionary<int, IMachiningFeatureProperty> dependents, string rootKey)
        {
            if (keyProp != null)
            {
                var metaProps = new Dictionary<string, IList<IMachiningFeatureProperty>>();
                foreach (var key in keyProp.ValidEnumValue.ValidEnumValues)
                {
                    var branch = BuildSubTree(rootKey, key, keyProp.PropertyId, dependents);
                    if (branch != null)
                    {
                        metaProps.Add(key, branch);
                    }
                }
                return new MachiningFeatureMetaEnumProperty(keyProp, metaProps);
            }
            return null;
        }

        /// <summary>
        /// Example: at the top level with key "A", if the cache has sizes for "A", the branch is a
        /// single Size meta property built with rootKey "A". Inside it, key "A1" with propId Size
        /// gives leaf clones for thread type "A" and size "A1". If "A" has no cached sizes, its
        /// leaves are looked up with size "" instead.
        /// </summary>
        private List<IMachiningFeatureProperty> BuildSubTree(string rootKey, string key, int propId, Dictionary<int, IMachiningFeatureProperty> dependents)
        {
            var nextEnumKeyProp = GetEnumKeyProp(key, propId, dependents);
            if (nextEnumKeyProp != null)
            {
                return new List<IMachiningFeatureProperty> { BuildTree(nextEnumKeyProp, dependents, key) };
            }

            return propId == (int)PropId.Size ? GetKeyValueProps(rootKey, key, dependents) : GetKeyValueProps(key, "", dependents);
        }

        /// <summary>
        /// Only the type-of-thread level has a next level: a Size clone limited to the sizes cached
        /// for key. At the Size level this returns null, which stops the recursion after two
        /// levels.
        /// </summary>
        private IMachiningFeatureEnumValueProperty GetEnumKeyProp(string key, int propId, Dictionary<int, IMachiningFeatureProperty> dependents)
        {
            if (propId == (int)PropId.TypeOfThread)
            {
                dependents.TryGetValue((int)PropId.Size, out var propSize);
                return RelatedValuesCache.GetEnumKeyPropClone(key, propSize as IMachiningFeatureEnumValueProperty);
            }
            return null;
        }

        /// <summary>
        /// Builds one numeric clone for each present NominalDiameter, Tpi and ThreadPercentage
        /// dependent, with defaults from the row for thread type rootKey and size key; a null from
        /// Get skips that property.
        /// </summary>
        private List<IMachiningFeatureProperty> GetKeyValueProps(string rootKey, string key, Dictionary<int, IMachiningFeatureProperty> dependents)
        {
            var properties = new List<IMachiningFeatureProperty>();
            foreach (var propId in __relatedPropertyIds)
            {
                switch (propId)
                {
                    case PropId.NominalDiameter:
                        var propDiameter = dependents.Get<IMachiningFeatureNumericProperty>(propId);
                        if (propDiameter != null)
                        {
                            var dest = RelatedValuesCache.GetNumericValueClone(rootKey, key, propDiameter, x => x.NominalDiameter);
                            properties.Add(ToMachiningFeatureNumericPropertyExt(dest));
                        }
                        break;
                    case PropId.Tpi:
                        var propTpi = dependents.Get<IMachiningFeatureNumericProperty>(PropId.Tpi);
                        if (propTpi != null)
                        {
                            var dest = RelatedValuesCache.GetNumericValueClone(rootKey, key, propTpi, x => x.Tpi);
                            properties.Add(ToMachiningFeatureNumericPropertyExt(dest));
                        }
                        break;
                    case PropId.ThreadPercentage:
                        var propThreadPercentage = dependents.Get<IMachiningFeatureNumericProperty>(PropId.ThreadPercentage);
                        if (propThreadPercentage != null)
                        {
                            var dest = RelatedValuesCache.GetNumericValueClone(rootKey, key, propThreadPercentage, x => x.ThreadPercentage);
                            properties.Add(ToMachiningFeatureNumericPropertyExt(dest));
                        }
                        break;
                    default:
                        break;
                }
            }
            return properties;
        }

        /// <summary>
        /// Wraps the clone and copies FieldUnits from the property with the same id held by the
        /// tool selection client, leaving them unset when that lookup returns null.
        /// </summary>
        private IMachiningFeatureNumericPropertyExt ToMachiningFeatureNumericPropertyExt(IMachiningFeatureNumericProperty numProp)
        {
            var dest = new MachiningFeatureNumericPropertyExt(numProp);
            var curProp = _toolSelectionClient.GetPropById((PropId)numProp.PropertyId);
            if (curProp != null)
            {
                dest.FieldUnits = curProp.FieldUnits;
            }
            return dest;
        }
    }
}
