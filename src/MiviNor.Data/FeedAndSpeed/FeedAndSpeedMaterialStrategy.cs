using System.Collections.Generic;
using System.Linq;
using MiviNor.DataContractsInterface.FeedAndSpeed;
using MiviNor.Interface;

namespace MiviNor.Data.FeedAndSpeed
{
    /// <summary>
    /// Default material strategy: offers the feed and speed materials of the assembly in the groups
    /// the calculation supports, and picks the material of the previous calculation, else the job's
    /// material group, else the first one.
    /// </summary>
    public class FeedAndSpeedMaterialStrategy : IFeedAndSpeedMaterialStrategy
    {
        protected IToolAssembly Assembly { get; }

        public FeedAndSpeedMaterialStrategy(IToolAssembly assembly)
        {
            Assembly = assembly;
        }

        public virtual IList<IMaterialDescriptionExt> LoadMaterials(IFeedAndSpeedCalculationInfo calculationInfo, bool showMajorMatGroupOnly)
        {
            var supportedGroups = calculationInfo.SupportedWorkpieceMaterialGroups;
            var materials = Assembly.Info.JobOwner.Info.Owner.DataProvider.MaterialDataProvider
                .GetFeedAndSpeedMaterialsForAssembly(Assembly)
                .Where(p => supportedGroups == null || supportedGroups.Contains(p.MaterialGroup))
                .Select(material => new MaterialDescriptionExt(material, showMajorMatGroupOnly))
                .Cast<IMaterialDescriptionExt>().ToList();

            ProcessPreviousCalculationMaterial(calculationInfo.SavedInputFromPreviousCalculation, materials);
            return materials;
        }

        public virtual IMaterialDescriptionExt GetDefaultMaterial(IList<IMaterialDescriptionExt> materials, IFeedAndSpeedCalculationInfo calculationInfo)
        {
            if (materials == null || !materials.Any()) return null;

            var group = calculationInfo?.SavedInputFromPreviousCalculation?.MaterialGroup
                        ?? Assembly?.Info?.JobOwner?.Info?.Material?.Info?.GroupName;

            return materials.FirstOrDefault(m => m.Info != null && m.Info.MaterialGroup == group) ?? materials.First();
        }

        /// <summary>
        /// The entry of the group used by the previous calculation takes over that calculation's
        /// material standard and name, so the material chosen then is shown again.
        /// </summary>
        protected void ProcessPreviousCalculationMaterial(IFeedAndSpeedCalculationInput savedInput, IList<IMaterialDescriptionExt> materials)
        {
            if (savedInput == null || materials == null) return;

            var previous = materials.FirstOrDefault(m => m.Info != null && m.Info.MaterialGroup == savedInput.MaterialGroup);
            if (previous == null) return;

            previous.MaterialStandard = savedInput.MaterialStandard;
            previous.MaterialName = savedInput.MaterialName;
        }
    }
}
