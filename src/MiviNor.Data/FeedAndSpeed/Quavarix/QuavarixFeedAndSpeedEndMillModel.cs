/*
 * Configures an end-mill feeds-and-speeds model on top of the shared base class. The constructor
 * creates fresh ranges for feed, speed, axial depth and radial width and starts in side milling.
 * SetDefaultParameters fills the depth and width bounds from a defaults record.
 * UpdateInputParametersDefaults reads tool geometry and picks speed and feed defaults by machining
 * style. RebuildResultsFromData adds the average chip thickness to the base results. After each of
 * these three steps the feed visibility flag is recomputed from the current radial width and
 * cutting diameter, so it follows whichever step ran last.
 */
namespace MiviNor.Data.FeedAndSpeed.Quavarix
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Common.DrateDex;
    using Common.DrateDex.Property;
    using DataContracts;
    using DataContracts.FeedAndSpeed;
    using DataContractsInterface;
    using DataContractsInterface.FeedAndSpeed;
    using Enumerations;
    using Enumerations.Constants;
    using Constants = Enumerations.Constants;
    using Interface;

    /// <summary>
    /// EndMill model for Feeds and Speeds
    /// </summary>
    public class QuavarixFeedAndSpeedEndMillModel : FeedAndSpeedEndMillModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="QuavarixFeedAndSpeedEndMillModel"/> class.
        /// </summary>
        /// <param name="assembly">The assembly being used to generate the webservice input</param>
        /// <param name="unit">The unit to generate</param>
        /// <param name="feedAndSpeedHelper">The instance that will be used to obtain the IFeedAndSpeedHelper</param>
        public QuavarixFeedAndSpeedEndMillModel(IToolAssembly assembly, Constants.Units unit, IFeedAndSpeedHelper feedAndSpeedHelper) :
            base(assembly, unit, feedAndSpeedHelper)
        {
            // The feed range gets separate inch and metric decimal-place settings from the helper;
            // the other ranges use the unit-only constructor.
            _feed = new FeedAndSpeedRange(unit, FeedAndSpeedHelper.FeedDecimalPlacesInch, FeedAndSpeedHelper.FeedDecimalPlacesMetric);
            _speed = new FeedAndSpeedRange(unit) { IsDirectionReversed = false };
            _axialDepthOfCut = new FeedAndSpeedRange(unit);
            _radialWidthOfCut = new FeedAndSpeedRange(unit);
            // Side milling is the starting operation, so SetDefaultParameters reads the side
            // radial default until the operation becomes slot milling.
            _operationType = MillOperationType.SideMilling;
            if(Feed != null)
            {
                Feed.IsVisibleOverride = true;
            }
        }

        public override void SetDefaultParameters(IFeedAndSpeedDefaults defaults)
        {
            // With no defaults or no property list the method returns before touching any bounds,
            // values or the feed visibility flag.
            if (defaults == null || defaults.ObjectPropertyValues == null)
            {
                return;
            }
            // Property values are cast to the extended interface, so every lookup below searches
            // this one list by column name.
            var defaultsProperties = defaults.ObjectPropertyValues.Cast<IObjectPropertyValueExtended>().ToList();
            string maxDepthColumnName = "AxialDocMax";
            string minDepthColumnName = "AxialDocMin";

            string minWithColumnName = "RadialDocMin";
            string maxWidthColumnName = "RadialDocMax";

            string defaultDepthColumnName = "AxialDocDefault";
            string defaultWidthColumnName ;

            // Only slot milling selects the slot radial default; every other operation type uses
            // the side default.
            if(_operationType == MillOperationType.SlotMilling)
            {
                defaultWidthColumnName = FixedProperties.RadialDocSlotDefault;
            }
            else
            {
                defaultWidthColumnName = FixedProperties.RadialDocSideDefault;
            }

            // Bounds and defaults are refreshed on every call, whatever the load type.
            RadialWidthOfCut.Maximum = GetDecimalValueByPropertyColumnName(maxWidthColumnName, defaultsProperties);
            AxialDepthOfCut.Maximum = GetDecimalValueByPropertyColumnName(maxDepthColumnName, defaultsProperties);

            RadialWidthOfCut.Default = GetDecimalValueByPropertyColumnName(defaultWidthColumnName, defaultsProperties);
            AxialDepthOfCut.Default = GetDecimalValueByPropertyColumnName(defaultDepthColumnName, defaultsProperties);

            RadialWidthOfCut.Minimum = GetDecimalValueByPropertyColumnName(minWithColumnName, defaultsProperties);
            AxialDepthOfCut.Minimum = GetDecimalValueByPropertyColumnName(minDepthColumnName, defaultsProperties);

            // Current depth and width values are replaced only on a first initialize without saved
            // data, or on a reset; other load types keep the values already in the ranges.
            if ((LoadType == FeedsAndSpeedsLoadType.Initialize && !HasSavedData) || LoadType == FeedsAndSpeedsLoadType.Reset)
            {
                _axialDepthOfCut.Value = GetDecimalValueByPropertyColumnName(defaultDepthColumnName, defaultsProperties);
                _radialWidthOfCut.Value = GetDecimalValueByPropertyColumnName(defaultWidthColumnName, defaultsProperties);
            }

            // True when the radial width is at least half the cutting diameter; with diameter 10,
            // a width of 5 gives true and 4 gives false.
            Feed.IsVisibleOverride = (RadialWidthOfCut.Value >= (CuttingDiameter / 2));
        }

        protected override void UpdateInputParametersDefaults(IFeedAndSpeedInfo info)
        {
            if (info == null)
            {
                return;
            }
            List<IObjectPropertyValueExtended> infoPropertyValues = info.ObjectPropertyValues.Cast<IObjectPropertyValueExtended>().ToList();

            // Convert.ToInt16 rounds the decimal to the nearest even integer on a tie (2.5 gives
            // 2, 3.5 gives 4) and throws OverflowException outside the short range.
            _numberOfFlutes = Convert.ToInt16(GetDecimalValueByPropertyColumnName(FixedProperties.NoOfEffectiveCuttingEdge, infoPropertyValues));
            _cuttingDiameter = GetDecimalValueByPropertyColumnName(FixedProperties.CuttingDiameter, infoPropertyValues);
            _maxCuttingDiameter = GetDecimalValueByPropertyColumnName(FixedProperties.MaxCuttingDiameter, infoPropertyValues);
            _cuttingLength = GetDecimalValueByPropertyColumnName(FixedProperties.CuttingLength, infoPropertyValues);
            // The defaults record chooses which info column seeds each default; a style matching
            // no case leaves the recommendation and Default as they were.
            IFeedAndSpeedDefaults settingsDefaults = GetDefaults();
            switch (settingsDefaults.DefaultCuttingSpeedMachiningStyle)
            {
                case MachiningStyle.Light:
                    _speedRecommendation = FeedsAndSpeedsRecommendation.Light;
                    // Each branch sets the recommendation together with the default it came from,
                    // so they stay paired.
                    Speed.Default = GetFeedSpeedInfoValue(infoPropertyValues, FixedProperties.CuttingSpeedLight);
                    break;
                case MachiningStyle.Medium:
                    _speedRecommendation = FeedsAndSpeedsRecommendation.Medium;
                    Speed.Default = GetFeedSpeedInfoValue(infoPropertyValues, FixedProperties.CuttingSpeedGeneral);
                    break;
                case MachiningStyle.Heavy:
                    _speedRecommendation = FeedsAndSpeedsRecommendation.Heavy;
                    Speed.Default = GetFeedSpeedInfoValue(infoPropertyValues, FixedProperties.CuttingSpeedHeavy);
                    break;
            }

            // Feed uses the feed-per-tooth columns and its own style setting, independent of the
            // speed style above.
            switch (settingsDefaults.DefaultFeedPerToothMachiningStyle)
            {
                case MachiningStyle.Light:
                    FeedRecommendation = FeedsAndSpeedsRecommendation.Light;
                    Feed.Default = GetFeedSpeedInfoValue(infoPropertyValues, FixedProperties.FeedPerToothLight);
                    break;
                case MachiningStyle.Medium:
                    FeedRecommendation = FeedsAndSpeedsRecommendation.Medium;
                    Feed.Default = GetFeedSpeedInfoValue(infoPropertyValues, FixedProperties.FeedPerToothGeneral);
                    break;
                case MachiningStyle.Heavy:
                    FeedRecommendation = FeedsAndSpeedsRecommendation.Heavy;
                    Feed.Default = GetFeedSpeedInfoValue(infoPropertyValues, FixedProperties.FeedPerToothHeavy);
                    break;
            }

            //  Invariant with respect to the spindle speed machining style, apply the machining style defaults only for
            //  the 'initial' machining condition and then only when this is not the first time the model has been initialized.
            if (LoadType == FeedsAndSpeedsLoadType.Initialize)
            {
                //  This is not the first time the model has been initialized, apply defaults when not previously persisted (cancel).
                if (!HasSavedData)
                {
                    // Defaults are copied into the values only when nothing was persisted, so a
                    // restored session keeps its saved feed and speed.
                    Speed.Value = Speed.Default;
                    Feed.Value = Feed.Default;
                }
            }
            else if (LoadType == FeedsAndSpeedsLoadType.Reset || LoadType == FeedsAndSpeedsLoadType.ToolOrMaterialChanged)
            {
                //  Configuration of the input conditions, FPT range, RPM range, etc have already changed, this must be a result of a tool or material change.
                Speed.Value = Speed.Default;
                // Reset and tool or material changes always overwrite the values, because the
                // ranges were rebuilt for the new tool or material.
                Feed.Value = Feed.Default;
            }

            // Recomputed here because the cutting diameter was just reread from the info
            // properties.
            Feed.IsVisibleOverride = (RadialWidthOfCut.Value >= (CuttingDiameter / 2));
        }

        public override void RebuildResultsFromData(IEnumerable<IObjectPropertyValueExtended> properties, bool isDefault)
        {
            // The base rebuild runs first, and only then is the average chip thickness result
            // added to its output.
            base.RebuildResultsFromData(properties, isDefault);
            SetFeedResultProperty(FixedProperties.AvgChipThickness, properties);
            // Recomputed after the rebuild so the flag matches the current radial width.
            Feed.IsVisibleOverride = (RadialWidthOfCut.Value >= (CuttingDiameter / 2));
        }
    }
}
