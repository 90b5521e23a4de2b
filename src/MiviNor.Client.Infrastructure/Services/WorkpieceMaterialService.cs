/*
 * Fronts a material provider for workpiece material lookups and caches most results in memory.
 * Standards, materials per standard, material number items per standard and material, and grade
 * group information each have their own cache, filled on first request and never cleared here.
 * Results are wrapped in BindingList so they can be bound directly. GetMaterialByStandard and
 * GetMaterialGroupInformation run their check, fetch and store under a lock.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using MiviNor.Data;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Interface;
using MiviNor.Interface.Provider;

namespace MiviNor.Client.Infrastructure.Services
{
    public class WorkpieceMaterialService : IWorkpieceMaterialService
    {
        /// <summary>
        /// Not cached: every read asks the provider for all groups with a null brand and wraps them
        /// in a new list.
        /// </summary>
        public IList<IMaterialDescription> Materials
        {
            get { return GetMaterialGroups(null); }
        }

        public IList<string> MaterialStandards
        {
            get
            {
                return _materialStandards ?? (_materialStandards =
                    new BindingList<string>(GetMaterialStandardNames(Brand.Undefined)));
            }
        }

        public IDictionary<string, IList<IGradeMaterialGroupInfo>> GradeToMaterialsMap
        {
            get { return _gradeToMaterialInformationMap; }
        }

        public IMaterialDescription ActiveMaterial { get; set; }

        public WorkpieceMaterialService(IMaterialProvider materialProvider)
        {
            _materialProvider = materialProvider;
        }

        public IList<IMaterialDescription> GetMaterialGroups(Brand? brand = null)
        {
            return new BindingList<IMaterialDescription>(_materialProvider.GetMaterialGroups(brand));
        }

        /// <summary>
        /// The first call's result is kept in _materialStandards and returned by later calls
        /// whatever brand they pass; MaterialStandards reads through here with Brand.Undefined.
        /// </summary>
        public IList<string> GetMaterialStandardNames(Brand brand = Brand.Undefined)
        {
            return _materialStandards ?? (_materialStandards =
                new BindingList<string>(_materialProvider.GetMaterialStandards(brand)));
        }

        public IList<IToolMaterial> GetMaterialByStandard(string standard, Brand brand)
        {
            lock (_materialFetchLock)
            {
                // The key is the standard alone, so the brand given on the first request for a
                // standard decides the list later callers get.
                if (_standardToMaterialCache.ContainsKey(standard))
                {
                    return _standardToMaterialCache[standard];
                }

                var materials = _materialProvider.GetMaterialsByStandard(standard, brand);
                // Blank or whitespace material names are dropped, and each remaining name becomes
                // a ToolMaterial paired with its standard.
                _standardToMaterialCache[standard] = new BindingList<IToolMaterial>(materials
                    .Where(q => !string.IsNullOrWhiteSpace(q))
                    .Select(p => new ToolMaterial(standard, p))
                    .Cast<IToolMaterial>()
                    .ToList());

                return _standardToMaterialCache[standard];
            }
        }

        public IList<IMaterialNumberItem> GetMaterialSpecification(IToolMaterial material, Brand brand)
        {
            // Null is returned, not an empty list, when either part of the key is blank.
            if (string.IsNullOrWhiteSpace(material.Standard) || string.IsNullOrWhiteSpace(material.Material))
            {
                return null;
            }

            // For standard "A" and material "B" the key is "A-B"; the brand is not part of it.
            var cacheKey = string.Format("{0}-{1}", material.Standard, material.Material);
            if (_materialNumbersCache.ContainsKey(cacheKey))
            {
                return _materialNumbersCache[cacheKey];
            }

            // No hardness range is known here: zero limits with an undefined scale.
            var descriptions = _materialProvider.GetMaterialDescription(material.Standard, material.Material, brand, 0, 0, HardnessScale.Undefined);

            var list = new BindingList<IMaterialNumberItem>();
            // MaterialId must be an integer string; int.Parse throws on anything else, and then
            // nothing is cached for this key.
            foreach (var result in descriptions
                .Select(description => new MaterialNumberItem
                    (material.Standard, material.Material, int.Parse(description.MaterialId))
                {
                    Description = new MaterialDescriptionItem(description)
                }))
            {
                list.Add(result);
            }

            _materialNumbersCache[cacheKey] = list;
            return _materialNumbersCache[cacheKey];
        }

        public IList<IGradeMaterialGroupInfo> GetMaterialGroupInformation(string grade, IList<long> objectIds)
        {
            lock (GradeFetchLock)
            {
                // Sorting makes the key independent of id order: grade "G" with ids 30, 4, 12
                // gives "G_4_12_30", as does 12, 30, 4. An empty id list gives "G_".
                var objectIdString =
                    string.Join("_", objectIds.OrderBy(p => p).ToArray());
                var cacheKey = string.Format("{0}_{1}", grade, objectIdString);

                if (_gradeToMaterialInformationMap.ContainsKey(cacheKey))
                {
                    return _gradeToMaterialInformationMap[cacheKey];
                }

                // Fetch from server
                _gradeToMaterialInformationMap[cacheKey] =
                    _materialProvider.GetMaterialGroupInformation(grade, objectIds);
                return _gradeToMaterialInformationMap[cacheKey];
            }
        }

        private readonly IDictionary<string, BindingList<IToolMaterial>> _standardToMaterialCache =
            new Dictionary<string, BindingList<IToolMaterial>>();

        private readonly IDictionary<string, BindingList<IMaterialNumberItem>> _materialNumbersCache =
            new Dictionary<string, BindingList<IMaterialNumberItem>>();

        /// <summary>
        /// Exposed as is through GradeToMaterialsMap, so readers see entries as they are added.
        /// </summary>
        private readonly IDictionary<string, IList<IGradeMaterialGroupInfo>> _gradeToMaterialInformationMap =
            new Dictionary<string, IList<IGradeMaterialGroupInfo>>();

        private readonly object _materialFetchLock = new object();
        /// <summary>
        /// Public, so outside code can lock on the same object to coordinate with
        /// GetMaterialGroupInformation.
        /// </summary>
        public object GradeFetchLock = new object();

        private IMaterialProvider _materialProvider;

        private BindingList<string> _materialStandards;
    }
}
