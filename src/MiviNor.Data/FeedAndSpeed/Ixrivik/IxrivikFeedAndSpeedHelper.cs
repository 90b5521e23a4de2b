/*
 * Chooses which feed-and-speed data model to build for a tool assembly from its product group and
 * subgroup, and maps a recommendation level to the property column key used to look up a speed or
 * feed value. Every model it creates gets this helper passed in, along with the base unit read
 * from the assembly owner's preferences. Through that reference a model can call the mapping
 * methods and the cached strategies. The material and image strategies are created on first read
 * and then reused. Product groups without a matching model yield null instead of an exception.
 */
using System.Collections.Generic;
using MiviNor.Common.DrateDex.Property;
using MiviNor.DataContractsInterface.FeedAndSpeed;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Pub;
using MiviNor.Interface;

namespace MiviNor.Data.FeedAndSpeed.Ixrivik
{
    public class IxrivikFeedAndSpeedHelper : IFeedAndSpeedHelper
    {
        /// <summary>
        /// Stays null until MaterialStrategy is first read. It is not readonly because that getter
        /// assigns it.
        /// </summary>
        private IFeedAndSpeedMaterialStrategy _materialStrategy;
        private IFeedAndSpeedImageStrategy _imageStrategy;
        /// <summary>
        /// This is the assembly given at construction and is used only to build the material
        /// strategy. GetFeedAndSpeedDataModel works on the assembly passed to it instead.
        /// </summary>
        private readonly IToolAssembly _toolAssembly;

        /// <summary>
        /// Inch feeds keep one more decimal place than metric feeds (5 against 4).
        /// </summary>
        public int FeedDecimalPlacesInch => 5;
        public int FeedDecimalPlacesMetric => 4;
        public IFeedAndSpeedMaterialStrategy MaterialStrategy
        {
            get
            {
                // The first read creates the strategy from the constructor's assembly, and later
                // reads return the same instance.
                if (_materialStrategy == null)
                {
                    _materialStrategy = new FeedAndSpeedMaterialStrategy(_toolAssembly);
                }

                return _materialStrategy;
            }
        }
        public IFeedAndSpeedImageStrategy ImageStrategy
        {
            get
            {
                // The image strategy holds no state from this helper, so it is built without
                // arguments.
                if (_imageStrategy == null)
                {
                    _imageStrategy = new IxrivikFeedAndSpeedImageStrategy();
                }

                return _imageStrategy;
            }
        }

        public IxrivikFeedAndSpeedHelper(IToolAssembly toolAssembly)
        {
            _toolAssembly = toolAssembly;
        }

        /// <summary>
        /// Returns false only for SolidHolders whose subgroup is not HSK. This matches the
        /// SolidHolders case in GetFeedAndSpeedDataModel, which builds a model only for HSK. Every
        /// other group passes, including IndexableThreading with a subgroup other than
        /// Other_BVLTool, for which no model is built. The brands list is not read.
        /// </summary>
        public bool IsValidProductType(IFeedAndSpeedCalculationInfo info, List<Brand> brands)
        {
            if (info.FeedAndSpeedType != ProductGroup.SolidHolders || info.FeedAndSpeedSubType == ProductSubGroup.HSK)
            {
                return true;
            }
            return false;
        }

        public IFeedsAndSpeedsDataModel GetFeedAndSpeedDataModel(IToolAssembly assembly, IFeedAndSpeedCalculationInfo calculationInfo)
        {
            // Both inputs are checked first because the unit lookup and the switch dereference
            // them.
            if (assembly == null || calculationInfo == null)
            {
                return null;
            }

            // Walks assembly, job owner, owner and preferences to get the base unit, so a null
            // anywhere in that chain throws NullReferenceException here.
            var currentUnit = assembly.Info.JobOwner.Info.Owner.Preferences.BaseUnit;

            switch (calculationInfo.FeedAndSpeedType)
            {
                case ProductGroup.IndexableEndMill:
                    return (new IxrivikFeedAndSpeedIndexableModel(assembly, currentUnit, this));
                case ProductGroup.SolidEndMill:
                    return (new IxrivikFeedAndSpeedSolidEndMillModel(assembly, currentUnit, this));
                // Drills and spot drills share one model.
                case ProductGroup.IndexableDrill:
                case ProductGroup.IndexableSpotDrill:
                    return (new FeedAndSpeedDrillModel(assembly, currentUnit, this));
                case ProductGroup.IndexableTurning:
                    return (CreateTurningModel(assembly, calculationInfo, currentUnit));
                // Threading builds the grooving model only for the Other_BVLTool subgroup, and
                // every other subgroup gets null.
                case ProductGroup.IndexableThreading:
                    if (calculationInfo.FeedAndSpeedSubType  ==  ProductSubGroup.Other_BVLTool)
                    {
                        return (new IxrivikFeedAndSpeedGroovingModel(assembly, currentUnit, this));
                    }
                    return (null);
                case ProductGroup.IndexableDrillTap:
                    return (new FeedAndSpeedIndexableDrillModel(assembly, currentUnit, this));
                case ProductGroup.Tap3Flute:
                    return (new FeedAndSpeedTapModel(assembly, currentUnit, this));
                case ProductGroup.SolidThreadMill:
                    return (new FeedAndSpeedSolidThreadMillModel(assembly, currentUnit, this));
                case ProductGroup.Reamer:
                    return (new FeedAndSpeedReamerModel(assembly, currentUnit, this));
                case ProductGroup.IndexableThreadMill:
                    return (new IxrivikFeedAndSpeedIndexableThreadMillModel(assembly, currentUnit, this));
                case ProductGroup.SolidThreading:
                    return (new IxrivikFeedAndSpeedThreadingModel(assembly, currentUnit, this));
                case ProductGroup.SolidGrooving:
                    return (new IxrivikFeedAndSpeedGroovingModel(assembly, currentUnit, this));
                case ProductGroup.RotatingBoringTool:
                    return (new FeedAndSpeedRotatingBoringModel(assembly, currentUnit, this));
                // Only HSK holders get a model, and they take the turning route. HSK is neither
                // Lathe_Threading nor Other_BVLTool, so CreateTurningModel always returns the
                // plain turning model for them.
                case ProductGroup.SolidHolders:
                {
                       var s = calculationInfo.FeedAndSpeedSubType;

                       if (s == ProductSubGroup.HSK)
                    {
                        return (CreateTurningModel(assembly, calculationInfo, currentUnit));
                    }
                    return (null);
                }
                default:
                    return (null);
            }
        }

        /// <summary>
        /// The subgroup is checked in this order: Lathe_Threading gives threading, then
        /// Other_BVLTool gives grooving, and any other subgroup falls through to turning. Turning
        /// is therefore the default rather than a matched case.
        /// </summary>
        private IFeedsAndSpeedsDataModel CreateTurningModel(IToolAssembly assembly, IFeedAndSpeedCalculationInfo calculationInfo, Units unit)
        {
            if (calculationInfo.FeedAndSpeedSubType  ==  ProductSubGroup.Lathe_Threading)
            {
                return (new IxrivikFeedAndSpeedThreadingModel(assembly, unit, this));
            }

            if (calculationInfo.FeedAndSpeedSubType  ==  ProductSubGroup.Other_BVLTool)
            {
                return (new IxrivikFeedAndSpeedGroovingModel(assembly, unit, this));
            }
            return (new IxrivikFeedAndSpeedTurningModel(assembly, unit, this));
        }

        /// <summary>
        /// Maps Low, Medium and High (and the duties LightDuty, NormalDuty and HeavyDuty, which the tap
        /// and the solid thread mill recommend) to the light, general and heavy cutting speed column keys.
        /// Any other value returns an empty string rather than throwing.
        /// </summary>
        public string GetSpeedEntryByRecommendation(FeedsAndSpeedsRecommendation recommendation)
        {
            var speedEntry = string.Empty;
            switch (recommendation)
            {
                case FeedsAndSpeedsRecommendation.Low:
                case FeedsAndSpeedsRecommendation.LightDuty:
                    speedEntry = FixedProperties.CuttingSpeedLight;
                    break;
                case FeedsAndSpeedsRecommendation.Medium:
                case FeedsAndSpeedsRecommendation.NormalDuty:
                    speedEntry = FixedProperties.CuttingSpeedGeneral;
                    break;
                case FeedsAndSpeedsRecommendation.High:
                case FeedsAndSpeedsRecommendation.HeavyDuty:
                    speedEntry = FixedProperties.CuttingSpeedHeavy;
                    break;
            }

            return speedEntry;
        }

        /// <summary>
        /// Handles only Low, Medium and High. Unlike GetSpeedEntryByRecommendation, LightDuty,
        /// NormalDuty and HeavyDuty map to nothing here and return an empty string.
        /// </summary>
        public string GetFeedEntryByRecommendation(FeedsAndSpeedsRecommendation recommendation)
        {
            var feedEntry = string.Empty;
            switch (recommendation)
            {
                case FeedsAndSpeedsRecommendation.Low:
                    feedEntry = FixedProperties.FeedRateMin;
                    break;
                case FeedsAndSpeedsRecommendation.Medium:
                    feedEntry = FixedProperties.FeedRateDefault;
                    break;
                case FeedsAndSpeedsRecommendation.High:
                    feedEntry = FixedProperties.FeedRateMax;
                    break;
            }

            return feedEntry;
        }

        /// <summary>
        /// Feed per revolution reads the Advance light, general and heavy columns. Values other
        /// than Low, Medium and High return an empty string.
        /// </summary>
        public string GetFeedPerRevolutionEntryByRecommendation(FeedsAndSpeedsRecommendation recommendation)
        {
            var feedPerRevolutionEntry = string.Empty;
            switch (recommendation)
            {
                case FeedsAndSpeedsRecommendation.Low:
                    feedPerRevolutionEntry = FixedProperties.AdvanceLight;
                    break;
                case FeedsAndSpeedsRecommendation.Medium:
                    feedPerRevolutionEntry = FixedProperties.AdvanceGeneral;
                    break;
                case FeedsAndSpeedsRecommendation.High:
                    feedPerRevolutionEntry = FixedProperties.AdvanceHeavy;
                    break;
            }

            return feedPerRevolutionEntry;
        }

        /// <summary>
        /// Per-tooth feed uses its own light, general and heavy columns. Values other than Low,
        /// Medium and High return an empty string.
        /// </summary>
        public string GetFeedPerToothEntryByRecommendation(FeedsAndSpeedsRecommendation recommendation)
        {
            var feedPerToothEntry = string.Empty;

            switch (recommendation)
            {
                case FeedsAndSpeedsRecommendation.Low:
                    feedPerToothEntry = FixedProperties.FeedPerToothLight;
                    break;
                case FeedsAndSpeedsRecommendation.Medium:
                    feedPerToothEntry = FixedProperties.FeedPerToothGeneral;
                    break;
                case FeedsAndSpeedsRecommendation.High:
                    feedPerToothEntry = FixedProperties.FeedPerToothHeavy;
                    break;
            }

            return feedPerToothEntry;
        }

        /// <summary>
        /// Returns the same Advance column keys as GetFeedPerRevolutionEntryByRecommendation for
        /// every input, so indexable drills read their feed from the per-revolution columns.
        /// </summary>
        public string GetIndexableDrillFeedEntryByRecommendation(FeedsAndSpeedsRecommendation recommendation)
        {
            var drillFeedEntry = string.Empty;

            switch (recommendation)
            {
                case FeedsAndSpeedsRecommendation.Low:
                    drillFeedEntry = FixedProperties.AdvanceLight;
                    break;
                case FeedsAndSpeedsRecommendation.Medium:
                    drillFeedEntry = FixedProperties.AdvanceGeneral;
                    break;
                case FeedsAndSpeedsRecommendation.High:
                    drillFeedEntry = FixedProperties.AdvanceHeavy;
                    break;
            }

            return drillFeedEntry;
        }
    }
}
