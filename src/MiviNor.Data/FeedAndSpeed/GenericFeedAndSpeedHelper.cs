/*
 * Feed-and-speed helper for generic tools. It accepts calculation info only when it is generic and
 * has a defined FeedSpeedClass, and for such info it creates a GenericFeedAndSpeedDataModel. It
 * builds the material strategy from the tool assembly on first use and maps recommendation levels
 * to property column names. It provides no image strategy.
 */
using System;
using System.Collections.Generic;
using MiviNor.Common.DrateDex.Property;
using MiviNor.DataContracts.FeedAndSpeed;
using MiviNor.DataContractsInterface.FeedAndSpeed;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Pub;
using MiviNor.Interface;

namespace MiviNor.Data.FeedAndSpeed
{
    public partial class GenericFeedAndSpeedHelper : IFeedAndSpeedHelper
    {
        private IFeedAndSpeedMaterialStrategy _materialStrategy;
        private readonly IToolAssembly _toolAssembly;

        /// <summary>
        /// Feed precision per unit system; models pass these to their feed ranges.
        /// </summary>
        public int FeedDecimalPlacesInch { get { return 5; } }

        public int FeedDecimalPlacesMetric { get { return 4; } }

        public virtual IFeedAndSpeedMaterialStrategy MaterialStrategy
        {
            // Created on first access and reused afterwards; subclasses may override it.
            get { return _materialStrategy ?? (_materialStrategy = new FeedAndSpeedMaterialStrategy(_toolAssembly)); }
        }

        public IFeedAndSpeedImageStrategy ImageStrategy { get { return null; } }

        public GenericFeedAndSpeedHelper(IToolAssembly toolAssembly)
        {
            _toolAssembly = toolAssembly;
        }

        /// <summary>
        /// Returns false for info that is not generic and true for any defined FeedSpeedClass; the
        /// brand list does not affect the result.
        /// </summary>
        public bool IsValidProductType(IFeedAndSpeedCalculationInfo info, List<Enumerations.Enum.Brand> brands)
        {
            var components = info as IGenericFeedAndSpeedCalculationInfo;
            if (components == null) { return false; }

            var isValidProductType = components.FeedSpeedClass != FeedSpeedClass.Undefined;
            return isValidProductType;
        }

        public IFeedsAndSpeedsDataModel GetFeedAndSpeedDataModel(IToolAssembly assembly, IFeedAndSpeedCalculationInfo calculationInfo)
        {
            // Null input or an undefined class gives null instead of a model, so callers must
            // check the result.
            if (assembly == null || calculationInfo == null) { return null; }

            var components = calculationInfo as IGenericFeedAndSpeedCalculationInfo;
            if (components == null || components.FeedSpeedClass == FeedSpeedClass.Undefined) { return null; }

            // The base unit comes from the preferences of the given assembly's job owner.
            var unit = assembly.Info.JobOwner.Info.Owner.Preferences.BaseUnit;

            return new GenericFeedAndSpeedDataModel(_toolAssembly, unit, this);
        }

        /// <summary>
        /// Column names of the light, general and heavy entries; any other recommendation gives the
        /// empty string.
        /// </summary>
        private static string EntryByRecommendation(FeedsAndSpeedsRecommendation recommendation, string light, string general, string heavy)
        {
            switch (recommendation)
            {
                case FeedsAndSpeedsRecommendation.Light: return light;
                case FeedsAndSpeedsRecommendation.General: return general;
                case FeedsAndSpeedsRecommendation.Heavy: return heavy;
                default: return string.Empty;
            }
        }

        public string GetSpeedEntryByRecommendation(FeedsAndSpeedsRecommendation recommendation) =>
            EntryByRecommendation(recommendation, FixedProperties.CuttingSpeedLight, FixedProperties.CuttingSpeedGeneral, FixedProperties.CuttingSpeedHeavy);

        /// <summary>
        /// Feed entries map to the minimum, default and maximum feed-rate columns instead of light,
        /// general and heavy ones.
        /// </summary>
        public string GetFeedEntryByRecommendation(FeedsAndSpeedsRecommendation recommendation) =>
            EntryByRecommendation(recommendation, FixedProperties.FeedRateMin, FixedProperties.FeedRateDefault, FixedProperties.FeedRateMax);

        public string GetFeedPerRevolutionEntryByRecommendation(FeedsAndSpeedsRecommendation recommendation) =>
            EntryByRecommendation(recommendation, FixedProperties.AdvanceLight, FixedProperties.AdvanceGeneral, FixedProperties.AdvanceHeavy);

        public string GetFeedPerToothEntryByRecommendation(FeedsAndSpeedsRecommendation recommendation) =>
            EntryByRecommendation(recommendation, FixedProperties.FeedPerToothLight, FixedProperties.FeedPerToothGeneral, FixedProperties.FeedPerToothHeavy);

        /// <summary>
        /// Indexable drills use the feed-per-revolution (advance) columns for their feed entry.
        /// </summary>
        public string GetIndexableDrillFeedEntryByRecommendation(FeedsAndSpeedsRecommendation recommendation) =>
            GetFeedPerRevolutionEntryByRecommendation(recommendation);
    }
}
