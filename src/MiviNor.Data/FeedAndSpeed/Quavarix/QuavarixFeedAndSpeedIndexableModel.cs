/*
 * Indexable milling model that owns its own feed, speed and cut-depth ranges.
 * UpdateInputParametersDefaults reads the diameter and edge count, picks speed and feed defaults
 * by the default machining styles, and then seeds the current values according to the load type.
 * GetFeedAndSpeedCalculationInput later sends those values for calculation, with both cut depths
 * given as absolute values. The feed input is shown only while the radial width reaches half the
 * cutting diameter; this check runs on each defaults update and each rebuild, and it overrides the
 * visibility forced in the constructor.
 */
using MiviNor.Common.DrateDex.Property;
using MiviNor.DataContracts.FeedAndSpeed;
using MiviNor.DataContractsInterface.FeedAndSpeed;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Pub;
using MiviNor.Interface;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace MiviNor.Data.FeedAndSpeed.Quavarix
{
    public class QuavarixFeedAndSpeedIndexableModel : FeedAndSpeedIndexableModel
    {

        public QuavarixFeedAndSpeedIndexableModel(IToolAssembly assembly, Units unit, IFeedAndSpeedHelper feedAndSpeedHelper) : base(assembly, unit, feedAndSpeedHelper)
        {
            // The base ranges are replaced here. Feed takes the helper's inch and metric decimal
            // places, and the other three ranges use the defaults for the unit.
            _feed = new FeedAndSpeedRange(unit, FeedAndSpeedHelper.FeedDecimalPlacesInch, FeedAndSpeedHelper.FeedDecimalPlacesMetric);
            _speed = new FeedAndSpeedRange(unit)
            {
                IsDirectionReversed = false,
            };
            _axialDepthOfCut = new FeedAndSpeedRange(unit);
            _radialWidthOfCut = new FeedAndSpeedRange(unit);
            if (Feed != null)
            {
                Feed.IsVisibleOverride = true;
            }

        }

        protected override IFeedAndSpeedCalculationInput GetFeedAndSpeedCalculationInput()
        {
            // Both depths are sent as absolute values rather than percentages, with a starting
            // radial depth of zero.
            IFeedAndSpeedCalculationInputForMilling result = new FeedAndSpeedCalculationInputForMilling();
            InitializeFeedAndSpeedCalculationInput(result);
            result.NumberOfCuttingEdges = _numberOfFlutes;
            result.CuttingDiameter = CuttingDiameter;
            result.CuttingSpeed = Speed.Value;
            result.Feed = Feed.Value;
            result.AxialDepthOfCut = AxialDepthOfCut.Value;
            result.RadialDepthOfCut = RadialWidthOfCut.Value;
            // A missing PowerKc is sent as 0.
            result.PowerKc = PowerKc ?? 0;
            result.AxialCutDepthIsPercent = false;
            result.RadialCutDepthIsPercent = false;
            result.StartRadialCutDepth = Convert.ToDecimal(0.0);
            result.DryMachiningCoolant = DryMachiningCoolant;
            return result;
        }

        public override void UpdateInputParametersDefaults(IFeedAndSpeedInfo info)
        {
            if (info == null) return;

            // Every lookup below reads from this one list of extended property values.
            var datas = info.ObjectPropertyValues.Cast<IObjectPropertyValueExtended>().ToList();

            CuttingDiameter = GetDecimalValueByPropertyColumnName(FixedProperties.CuttingDiameter, datas);
            // The edge count arrives as a decimal, and Convert.ToInt16 rounds it to the nearest
            // even integer: 3.5 becomes 4 and 2.5 becomes 2. A value outside the Int16 range
            // throws OverflowException.
            _numberOfFlutes = Convert.ToInt16(GetDecimalValueByPropertyColumnName(FixedProperties.NoOfEffectiveCuttingEdge, datas));

            var defaults = GetDefaults();
            // Each machining style maps to a recommendation and its cutting speed column; for
            // example, MC gives Medium and the general speed. Any other style leaves both the
            // recommendation and Speed.Default as they were.
            switch (defaults.DefaultCuttingSpeedMachiningStyle)
            {
                case MachiningStyle.LC:
                    SpeedRecommendation = FeedsAndSpeedsRecommendation.Light;
                    Speed.Default = GetFeedSpeedInfoValue(datas, FixedProperties.CuttingSpeedLight);
                    break;
                case MachiningStyle.MC:
                    SpeedRecommendation = FeedsAndSpeedsRecommendation.Medium;
                    Speed.Default = GetFeedSpeedInfoValue(datas, FixedProperties.CuttingSpeedGeneral);
                    break;
                case MachiningStyle.HM:
                    SpeedRecommendation = FeedsAndSpeedsRecommendation.Heavy;
                    Speed.Default = GetFeedSpeedInfoValue(datas, FixedProperties.CuttingSpeedHeavy);
                    break;
            }

            // When dry machining is available, the coolant replaces the style's speed default: Dry
            // takes the light speed and any other coolant takes the general speed.
            // SpeedRecommendation keeps the value the style set.
            if (IsDryMachiningAvailable)
            {
                Speed.Default = DryMachiningCoolant == Coolant.Dry ? GetFeedSpeedInfoValue(datas, FixedProperties.CuttingSpeedLight) : GetFeedSpeedInfoValue(datas, FixedProperties.CuttingSpeedGeneral);
            }

            switch (defaults.DefaultFeedPerToothMachiningStyle)
            {
                case MachiningStyle.LC:
                    FeedRecommendation = FeedsAndSpeedsRecommendation.Light;
                    Feed.Default = GetFeedSpeedInfoValue(datas, FixedProperties.FeedPerToothLight);
                    break;
                case MachiningStyle.MC:
                    FeedRecommendation = FeedsAndSpeedsRecommendation.Medium;
                    Feed.Default = GetFeedSpeedInfoValue(datas, FixedProperties.FeedPerToothGeneral);
                    break;
                case MachiningStyle.HM:
                    FeedRecommendation = FeedsAndSpeedsRecommendation.Heavy;
                    Feed.Default = GetFeedSpeedInfoValue(datas, FixedProperties.FeedPerToothHeavy);
                    break;
            }

            // A saved load keeps the stored feed and speed unless nothing was saved. A default
            // load resets both to their defaults. Any other load type sets only the feed, from the
            // general feed-per-tooth column, and leaves speed as it is.
            if (LoadType == FeedsAndSpeedsLoadType.Saved)
            {
                if (!HasSavedData)
                {
                    Feed.Value = Feed.Default;
                    Speed.Value = Speed.Default;
                }
            }
            else if (LoadType == FeedsAndSpeedsLoadType.Default)
            {
                Feed.Value = Feed.Default;
                Speed.Value = Speed.Default;
            }
            else
            {
                Feed.Value = GetDecimalValueByPropertyColumnName(FixedProperties.FeedPerToothGeneral, datas);
            }

            // Example: with a cutting diameter of 20, a radial width of 10 or more shows the feed
            // input, and a width of 9.9 hides it.
            Feed.IsVisibleOverride = RadialWidthOfCut.Value >= (CuttingDiameter / 2);
        }

        public override void RebuildResultsFromData(IEnumerable<IObjectPropertyValueExtended> properties, bool isDefault)
        {
            // On a default rebuild, the result rows and input titles come from the keys of the
            // current recommendations. Otherwise the user's feed goes into the feed-per-tooth row,
            // and the user's speed into the row of the current speed recommendation.
            if (isDefault)
            {
                var feedKey = GetFeedEntryByRecommendation();
                var speedKey = GetSpeedEntryByRecommendation();

                SetFeedResultProperty(feedKey, properties);
                SetFeedResultProperty(speedKey, properties);
                
                _feed.Title = GetUserInputText(properties, feedKey);
                _speed.Title = GetUserInputText(properties, speedKey);
            }
            else
            {
                UpdateFeedResultValue(FixedProperties.FeedPerTooth, _feed.Value);
                UpdateFeedResultValue(GetSpeedEntryByRecommendation(), _speed.Value);
            }

            SetFeedResultProperty(FixedProperties.FeedRateDefault, properties);
            SetFeedResultProperty(FixedProperties.SpindleSpeedDefault, properties);
            SetFeedResultProperty(FixedProperties.MRRDefault, properties);
            SetFeedResultProperty(FixedProperties.AdvanceDefault, properties);
            SetFeedResultProperty(FixedProperties.NoOfEffectiveCuttingEdge, properties);
            SetFeedResultProperty(FixedProperties.AvgChipThickness, properties);
            SetFeedResultProperty("PowerAtTool", properties);
            SetFeedResultProperty("TorqueAtTool", properties);

            // Checked again here so that a new radial width takes effect on every rebuild, not
            // only when defaults are loaded.
            Feed.IsVisibleOverride = RadialWidthOfCut.Value >= (CuttingDiameter / 2);
        }
    }
}
