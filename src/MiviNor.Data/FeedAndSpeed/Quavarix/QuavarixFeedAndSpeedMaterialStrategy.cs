/*
 * Loads workpiece materials for the Quavarix calculation. Only entries whose group differs from
 * their major group are kept, and this list is cached per instance. Each load then filters the
 * cached list to the calculation's supported groups and applies the previous calculation's
 * standard and name. Each description is built with the major-group-only flag, so a change of that
 * flag clears the cache.
 */
using MiviNor.DataContractsInterface.FeedAndSpeed;
using MiviNor.Interface;
using System.Collections.Generic;
using System.Linq;

namespace MiviNor.Data.FeedAndSpeed.Quavarix
{
    /// <summary>
    /// Quavarix material loading, which lists sub-groups only and filters them to the groups the
    /// calculation supports.
    /// </summary>
    public class QuavarixFeedAndSpeedMaterialStrategy : FeedAndSpeedMaterialStrategy
    {
        /// <summary>
        /// This list is built once per instance for its assembly, and is built again when the
        /// major-group-only flag changes.
        /// </summary>
        private IList<IMaterialDescriptionExt> _feedSpeedMaterialsDescriptions;
        /// <summary>
        /// This is the flag the cached descriptions were built with; LoadMaterials compares the
        /// requested flag against it to decide whether the cache is stale.
        /// </summary>
        private bool _showMajorMatGroupOnly;
        private IList<IMaterialDescriptionExt> FeedSpeedMaterialsDescriptions
        {
            get
            {
                if (_feedSpeedMaterialsDescriptions == null)
                {
                    // The list is built lazily and reads _showMajorMatGroupOnly, so LoadMaterials
                    // must store the new flag before it reads this property.
                    _feedSpeedMaterialsDescriptions =
                        Assembly.Info.JobOwner.Info.Owner.DataProvider.MaterialDataProvider
                            .GetFeedAndSpeedMaterialsForAssembly(Assembly)
                            .Where(p => p.MaterialGroup != p.MajorMaterialGroup)
                            .Select(material => new MaterialDescriptionExt(material, _showMajorMatGroupOnly))
                            .Cast<IMaterialDescriptionExt>().ToList();
                }

                return _feedSpeedMaterialsDescriptions;
            }
            set
            {
                _feedSpeedMaterialsDescriptions = value;
            }
        }

        public QuavarixFeedAndSpeedMaterialStrategy(IToolAssembly assembly) : base(assembly)
        {

        }
        public override IList<IMaterialDescriptionExt> LoadMaterials(IFeedAndSpeedCalculationInfo calculationInfo, bool showMajorMatGroupOnly)
        {
            IList<string> supportedGroups = calculationInfo.SupportedWorkpieceMaterialGroups;
            // Example: a call with true after earlier calls with false clears the cache, and the
            // property read below rebuilds it with true.
            if (_showMajorMatGroupOnly != showMajorMatGroupOnly)
                _feedSpeedMaterialsDescriptions = null;
            _showMajorMatGroupOnly = showMajorMatGroupOnly;
            var materials = FeedSpeedMaterialsDescriptions;

            // Filtering produces a new list, so the cache keeps every sub-group entry. The entries
            // themselves are shared, though, so the standard and name set by
            // ProcessPreviousCalculationMaterial stay on the cached objects for later calls.
            materials = materials.Where(p => supportedGroups.Contains(p.Info.MaterialGroup)).ToList();
            ProcessPreviousCalculationMaterial(calculationInfo.SavedInputFromPreviousCalculation, materials);

            return materials;
        }
    }
}
