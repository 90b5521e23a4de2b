using System.Collections.Generic;
using System.Linq;
using MiviNor.Common.DrateDex.Property;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.FeedAndSpeed;
using MiviNor.Interface;

namespace MiviNor.Data.FeedAndSpeed.Talrodex
{
    /// <summary>
    /// Material strategy for Talrodex assemblies; offers only the feed and speed materials whose
    /// group is one the current calculation supports.
    /// </summary>
    public class TalrodexFeedAndSpeedMaterialStrategy : FeedAndSpeedMaterialStrategy
    {
        /// <summary>
        /// Provides a list of the feedAndSpeed materials in this assembly cuttingtool.
        /// </summary>
        private IList<IMaterialDescriptionExt> _feedSpeedMaterialsDescriptions;

        /// <summary>
        /// Read by the FeedSpeedMaterialsDescriptions getter, so it must be set before that getter
        /// first builds the list.
        /// </summary>
        private bool _showMajorMatGroupOnly;

        /// <summary>
        /// Gets the feedAndSpeed materials descriptions.
        /// </summary>
        /// <value> The feedAndSpeed materials descriptions. </value>
        private IList<IMaterialDescriptionExt> FeedSpeedMaterialsDescriptions
        {
            get
            {
                // The list is cached per instance and rebuilt when LoadMaterials is called with a
                // different showMajorMatGroupOnly flag. Materials
                // whose group equals their major group are left out.
                return _feedSpeedMaterialsDescriptions ?? (_feedSpeedMaterialsDescriptions = Assembly.Info.JobOwner.Info.Owner.DataProvider.MaterialDataProvider
                    .GetFeedAndSpeedMaterialsForAssembly(Assembly).Where(p => p.MaterialGroup != p.MajorMaterialGroup)
                    .Select(material => new MaterialDescriptionExt(material, _showMajorMatGroupOnly)).Cast<IMaterialDescriptionExt>().ToList());
            }
            set { _feedSpeedMaterialsDescriptions = value; }
        }

        public TalrodexFeedAndSpeedMaterialStrategy(IToolAssembly assembly) : base(assembly) { }

        public override IList<IMaterialDescriptionExt> LoadMaterials(IFeedAndSpeedCalculationInfo calculationInfo, 
            bool showMajorMatGroupOnly)
        {
            var supportedGroups = calculationInfo.SupportedWorkpieceMaterialGroups;
            // Set before reading FeedSpeedMaterialsDescriptions so a first build uses the caller's
            // flag.
            if (_showMajorMatGroupOnly != showMajorMatGroupOnly)
                FeedSpeedMaterialsDescriptions = null;
            _showMajorMatGroupOnly = showMajorMatGroupOnly;
            var materials = FeedSpeedMaterialsDescriptions;
            // filter the Materials for Feed and Speed by those that are supported from the calculation.
            materials = materials.Where(p =>
                supportedGroups.Contains(p.Info.MaterialGroup)).ToList();
            // handles the case where the materials should be filtered by a particular feedAndSpeed. For example calculate
            // options for the graph on the job card detail.
            ProcessPreviousCalculationMaterial(calculationInfo.SavedInputFromPreviousCalculation, materials);
            // Returns a new filtered list; the cached list itself is never narrowed.
            return materials;
        }
    }
}
