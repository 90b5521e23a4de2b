/*
 * Chooses and configures feed-and-speed data models for a tool assembly, and supplies the
 * property-column lookups those models share. GetFeedAndSpeedDataModel reads the unit from the
 * assembly owner's preferences and builds one model per product group. It passes the helper itself
 * into each model, so the model can call back into the recommendation getters and the
 * dry-machining speed update. The getters map a Light, General or Heavy recommendation to a
 * FixedProperties column name. UpdateSpeedRecommendationBasedOnDryMachining rewrites a speed range
 * when the coolant changes. The material strategy is built lazily from the assembly given to the
 * constructor.
 */
using System.Collections.Generic;
using MiviNor.DataContracts.FeedAndSpeed;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Pub;
using MiviNor.Interface;
using MiviNor.DataContractsInterface.FeedAndSpeed;
using MiviNor.Common.DrateDex.Property;

namespace MiviNor.Data.FeedAndSpeed.Talrodex
{
    public class TalrodexFeedAndSpeedHelper : IFeedAndSpeedHelper
    {
        private IFeedAndSpeedMaterialStrategy _materialStrategy;
        private IFeedAndSpeedImageStrategy _imageStrategy;
        private readonly IToolAssembly _toolAssembly;

        #region Public Properties

        public int FeedDecimalPlacesInch => 5;

        public int FeedDecimalPlacesMetric => 4;

        /// <summary>
        /// Created on first access and cached, so later calls return the same strategy instance,
        /// bound to the constructor's assembly.
        /// </summary>
        public IFeedAndSpeedMaterialStrategy MaterialStrategy => _materialStrategy ?? (_materialStrategy = new TalrodexFeedAndSpeedMaterialStrategy(_toolAssembly));

        public IFeedAndSpeedImageStrategy ImageStrategy => _imageStrategy;

        #endregion

        public TalrodexFeedAndSpeedHelper(IToolAssembly toolAssembly)
        {
            _toolAssembly = toolAssembly;
        }

        #region Public Methods

        /// <summary>
        /// True for every product group except Milling. Milling passes only with the GrooveTurning
        /// subtype, which GetFeedAndSpeedDataModel routes to the grooving model.
        /// </summary>
        public bool IsValidProductType(IFeedAndSpeedCalculationInfo info, List<Brand> brands)
        {
            return info.FeedAndSpeedType != ProductGroup.Milling || info.FeedAndSpeedSubType == ProductSubGroup.GrooveTurning;
        }

        /// <summary>
        /// Returns null when either argument is null or when the group has no case below. That
        /// includes Milling with any subtype other than GrooveTurning. The method is virtual, so a
        /// derived helper can change the mapping.
        /// </summary>
        public virtual IFeedsAndSpeedsDataModel GetFeedAndSpeedDataModel(IToolAssembly assembly, IFeedAndSpeedCalculationInfo calculationInfo)
        {
            if (assembly == null || calculationInfo == null)
            {
                return null;
            }

            // The unit comes from the job owner's preferences on the assembly, not from the
            // calculation info, and this chain is dereferenced without null checks.
            Units unit = assembly.Info.JobOwner.Info.Owner.Preferences.BaseUnit;

            switch (calculationInfo.FeedAndSpeedType)
            {
                case ProductGroup.Drill:
                    return new FeedAndSpeedDrillModel(assembly, unit, this);
                case ProductGroup.IndexableDrill:
                    return new FeedAndSpeedIndexableDrillModel(assembly, unit, this);
                case ProductGroup.EndMill:
                    return new FeedAndSpeedEndMillModel(assembly, unit, this);
                case ProductGroup.IndexableMilling:
                    return new TalrodexFeedAndSpeedIndexableModel(assembly, unit, this);
                case ProductGroup.Turning:
                    return CreateTurningModel(assembly, calculationInfo, unit);
                case ProductGroup.SolidThreadMill:
                    return new TalrodexFeedAndSpeedIndexableThreadMillModel(assembly, unit, this);
                case ProductGroup.Threading:
                    return new TalrodexFeedAndSpeedThreadingModel(assembly, unit, this);
                case ProductGroup.Milling:
                    // Grooving is carried under the Milling group, so it reuses the turning path,
                    // where the subtype check then picks the grooving model.
                    if (calculationInfo.FeedAndSpeedSubType == ProductSubGroup.GrooveTurning)
                    {
                        return CreateTurningModel(assembly, calculationInfo, unit);
                    }
                    break;
            }

            return null;
        }

        /// <summary>
        /// Shared by the Turning and Milling cases: GrooveTurning gives the grooving model, and any
        /// other subtype gives the plain turning model.
        /// </summary>
        protected IFeedsAndSpeedsDataModel CreateTurningModel(IToolAssembly assembly, IFeedAndSpeedCalculationInfo calculationInfo, Units unit)
        {
            if (calculationInfo.FeedAndSpeedSubType == ProductSubGroup.GrooveTurning)
            {
                return new TalrodexFeedAndSpeedGroovingModel(assembly, unit, this);
            }

            return new TalrodexFeedAndSpeedTurningModel(assembly, unit, this);
        }

        #region Recommendation property getters

        /// <summary>
        /// Each recommendation getter maps Light, General and Heavy to a FixedProperties column
        /// name, which the models use to look up a value in the tool's property list. Any other
        /// recommendation value returns string.Empty. Here the columns are the three cutting
        /// speeds.
        /// </summary>
        public string GetSpeedEntryByRecommendation(FeedsAndSpeedsRecommendation recommendation)
        {
            string entry = string.Empty;
            
            switch (recommendation)
            {
                case FeedsAndSpeedsRecommendation.Light:
                    entry = FixedProperties.CuttingSpeedLight;
                    break;
                case FeedsAndSpeedsRecommendation.General:
                    entry = FixedProperties.CuttingSpeedGeneral;
                    break;
                case FeedsAndSpeedsRecommendation.Heavy:
                    entry = FixedProperties.CuttingSpeedHeavy;
                    break;
            }

            return entry;
        }

        /// <summary>
        /// Feed maps to the minimum, default and maximum feed-rate columns rather than to light,
        /// general and heavy ones.
        /// </summary>
        public string GetFeedEntryByRecommendation(FeedsAndSpeedsRecommendation recommendation)
        {
            string entry = string.Empty;

            switch (recommendation)
            {
                case FeedsAndSpeedsRecommendation.Light:
                    entry = FixedProperties.FeedRateMin;
                    break;
                case FeedsAndSpeedsRecommendation.General:
                    entry = FixedProperties.FeedRateDefault;
                    break;
                case FeedsAndSpeedsRecommendation.Heavy:
                    entry = FixedProperties.FeedRateMax;
                    break;
            }

            return entry;
        }

        /// <summary>
        /// Uses the same Advance columns as GetIndexableDrillFeedEntryByRecommendation, so both
        /// return identical names for a given recommendation.
        /// </summary>
        public string GetFeedPerRevolutionEntryByRecommendation(FeedsAndSpeedsRecommendation recommendation)
        {
            string entry = string.Empty;

            switch (recommendation)
            {
                case FeedsAndSpeedsRecommendation.Light:
                    entry = FixedProperties.AdvanceLight;
                    break;
                case FeedsAndSpeedsRecommendation.General:
                    entry = FixedProperties.AdvanceGeneral;
                    break;
                case FeedsAndSpeedsRecommendation.Heavy:
                    entry = FixedProperties.AdvanceHeavy;
                    break;
            }

            return entry;
        }

        public string GetFeedPerToothEntryByRecommendation(FeedsAndSpeedsRecommendation recommendation)
        {
            string entry = string.Empty;
          
            switch (recommendation)
            {
                case FeedsAndSpeedsRecommendation.Light:
                    entry = FixedProperties.FeedPerToothLight;
                    break;
                case FeedsAndSpeedsRecommendation.General:
                    entry = FixedProperties.FeedPerToothGeneral;
                    break;
                case FeedsAndSpeedsRecommendation.Heavy:
                    entry = FixedProperties.FeedPerToothHeavy;
                    break;
            }

            return entry;
        }

        public string GetIndexableDrillFeedEntryByRecommendation(FeedsAndSpeedsRecommendation recommendation)
        {
            string entry = string.Empty;

            switch (recommendation)
            {
                case FeedsAndSpeedsRecommendation.Light:
                    entry = FixedProperties.AdvanceLight;
                    break;
                case FeedsAndSpeedsRecommendation.General:
                    entry = FixedProperties.AdvanceGeneral;
                    break;
                case FeedsAndSpeedsRecommendation.Heavy:
                    entry = FixedProperties.AdvanceHeavy;
                    break;
            }

            return entry;
        }
        #endregion

        /// <summary>
        /// With AirBlast coolant, both Value and Default drop to the range's Minimum. With any
        /// other coolant, both go back to speedDefault, which the models pass as the speed chosen
        /// from the machining style before any dry-machining override. Example: Minimum 80 and
        /// speedDefault 120 give 80 under AirBlast and 120 under Flood.
        /// </summary>
        public void UpdateSpeedRecommendationBasedOnDryMachining(IFeedAndSpeedRange speed, Coolant dryMachiningCoolant, decimal speedDefault)
        {
            if (dryMachiningCoolant == Coolant.AirBlast)
            {
                speed.Value = speed.Minimum;
                speed.Default = speed.Minimum;
                return;
            }

            speed.Value = speedDefault;
            speed.Default = speedDefault;
        }

        #endregion
    }
}
