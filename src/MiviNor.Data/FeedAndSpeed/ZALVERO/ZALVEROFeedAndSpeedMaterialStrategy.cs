namespace MiviNor.Data.FeedAndSpeed.ZALVERO
{
    using System.Collections.Generic;
    using System.Linq;

    using MiviNor.DataContracts.FeedAndSpeed;
    using MiviNor.Interface;

    using IDataContracts = MiviNor.DataContractsInterface;

    /// <summary>
    ///     The feed and speed material strategy.
    /// </summary>
    public class ZALVEROFeedAndSpeedMaterialStrategy : FeedAndSpeedMaterialStrategy
    {
        /// <summary>
        /// Built once per instance for its assembly, and built again when the major-group flag changes.
        /// </summary>
        private IList<IMaterialDescriptionExt> _feedSpeedMaterialsDescriptions;
        private bool _showMajorMatGroupOnly;

        /// <summary>
        ///     Gets or sets the Feed Speed Materials Descriptions
        /// </summary>
        private IList<IMaterialDescriptionExt> FeedSpeedMaterialsDescriptions
        {
            get
            {
                if (_feedSpeedMaterialsDescriptions == null)
                {
                    // Entries whose group equals their major group are left out, so only subgroups
                    // are offered.
                    _feedSpeedMaterialsDescriptions = this.Assembly.Info.JobOwner.Info.Owner.DataProvider.MaterialDataProvider.GetFeedAndSpeedMaterialsForAssembly(Assembly)
                            .Where(p => p.MaterialGroup != p.MajorMaterialGroup)
                            .Select(material => new MaterialDescriptionExt(material, this._showMajorMatGroupOnly))
                            .Cast<IMaterialDescriptionExt>()
                            .ToList();
                }

                return _feedSpeedMaterialsDescriptions;
            }
            set
            {
                _feedSpeedMaterialsDescriptions = value;
            }
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="ZALVEROFeedAndSpeedMaterialStrategy"/> class.
        /// </summary>
        /// <param name="assembly">
        ///     The assembly.
        /// </param>
        public ZALVEROFeedAndSpeedMaterialStrategy(IToolAssembly assembly)
            : base(assembly)
        {
        }

        /// <summary>
        ///     The load materials.
        /// </summary>
        /// <param name="calculationInfo">
        ///     The calculation info.
        /// </param>
        /// <param name="showMajorMatGroupOnly">
        ///     The show major mat group only.
        /// </param>
        /// <returns>
        ///     The <see cref="IList" />.
        /// </returns>
        public override IList<IMaterialDescriptionExt> LoadMaterials(IDataContracts.FeedAndSpeed.IFeedAndSpeedCalculationInfo calculationInfo, bool showMajorMatGroupOnly)
        {
            var supportedGroups = calculationInfo.SupportedWorkpieceMaterialGroups;
            if (this._showMajorMatGroupOnly != showMajorMatGroupOnly)
            {
                FeedSpeedMaterialsDescriptions = null;
            }

            this._showMajorMatGroupOnly = showMajorMatGroupOnly;
            // The cached list itself is never filtered; filtering makes a new list each call.
            var filteredFeedSpeedMaterialsDescriptions = FeedSpeedMaterialsDescriptions;

            // Only materials whose group the calculation supports are offered; an empty supported
            // set yields an empty list.
            filteredFeedSpeedMaterialsDescriptions = filteredFeedSpeedMaterialsDescriptions.Where(p => supportedGroups.Contains(p.Info.MaterialGroup)).ToList();

            // The previously used material is processed against the filtered list, not the full
            // one.
            this.ProcessPreviousCalculationMaterial(calculationInfo.SavedInputFromPreviousCalculation, filteredFeedSpeedMaterialsDescriptions);

            return filteredFeedSpeedMaterialsDescriptions;
        }
    }
}
