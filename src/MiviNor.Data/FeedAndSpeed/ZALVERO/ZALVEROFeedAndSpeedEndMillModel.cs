/*
 * Fills the feed-and-speed state of an end mill from lists of tool properties. The constructor
 * creates four ranges (feed, speed, axial depth and radial width) and starts in milling mode.
 * SetDefaultParameters reads the minimum, maximum and default columns for depth and width.
 * UpdateInputParametersDefaults reads the tool geometry and picks the cutting-speed and
 * feed-per-tooth defaults from the configured machining styles. Both methods copy defaults into
 * current values only for certain load types, so values already in place survive other loads, and
 * RebuildResultsFromData adds average chip thickness to the base results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiviNor.Common.DrateDex.Property;
using MiviNor.DataContracts.FeedAndSpeed;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.FeedAndSpeed;
using MiviNor.Enumerations.Constants;
using MiviNor.Interface;

namespace MiviNor.Data.FeedAndSpeed.ZALVERO
{
    public class ZALVEROFeedAndSpeedEndMillModel : FeedAndSpeedEndMillModel
    {
        #region --- CONSTRUCTORS ---
        public ZALVEROFeedAndSpeedEndMillModel(IToolAssembly assembly, Units unit, IFeedAndSpeedHelper feedAndSpeedHelper)
            : base(assembly, unit, feedAndSpeedHelper)
        {
            // Only the feed range gets separate inch and metric decimal-place counts from the
            // helper, and speed is marked as not reversed in direction. The depth and width ranges
            // use the plain unit constructor.
            _feed = new FeedAndSpeedRange(unit, FeedAndSpeedHelper.FeedDecimalPlacesInch,
                FeedAndSpeedHelper.FeedDecimalPlacesMetric);
            _speed = new FeedAndSpeedRange(unit) { IsDirectionReversed = false };
            _axialDepthOfCut = new FeedAndSpeedRange(unit);
            _radialWidthOfCut = new FeedAndSpeedRange(unit);
            _operationType = MillOperationType.Milling;
        }

        #endregion

        #region --- ZALVERO methods ---
        public override void SetDefaultParameters(IFeedAndSpeedDefaults defaults)
        {
            if (defaults == null || defaults.ObjectPropertyValues == null)
            {
                return;
            }
            var dpvs = defaults.ObjectPropertyValues.Cast<IObjectPropertyValueExtended>().ToList();

            const string axialDocMaxColName = "AxialDocMax";
            const string axialDocMinColName = "AxialDocMin";
            const string radialDocMinColName = "RadialDocMin";
            const string radialDocMaxColName = "RadialDocMax";
            const string axialDocDefaultColName = "AxialDocDefault";
            // Slotting reads the slot default for radial width, and any other operation reads the
            // side default. The constructor sets Milling, so the side column applies until the
            // operation type changes.
            var radialDocDefaultColName = _operationType == MillOperationType.Slotting
                ? FixedProperties.RadialDocSlotDefault
                : FixedProperties.RadialDocSideDefault;

            // The minimum, maximum and default limits of both ranges are filled whatever the load
            // type; only the current values further down depend on it.
            RadialWidthOfCut.Maximum = GetDecimalValueByPropertyColumnName(radialDocMaxColName, dpvs);
            AxialDepthOfCut.Maximum = GetDecimalValueByPropertyColumnName(axialDocMaxColName, dpvs);
            RadialWidthOfCut.Default = GetDecimalValueByPropertyColumnName(radialDocDefaultColName, dpvs);
            AxialDepthOfCut.Default = GetDecimalValueByPropertyColumnName(axialDocDefaultColName, dpvs);
            RadialWidthOfCut.Minimum = GetDecimalValueByPropertyColumnName(radialDocMinColName, dpvs);
            AxialDepthOfCut.Minimum = GetDecimalValueByPropertyColumnName(axialDocMinColName, dpvs);

            // && binds tighter than ||, so this reads (no-shank-warnings load with no saved data)
            // or (shank-warnings-and-defaults-change load). For example, a no-shank-warnings load
            // with saved data fails both sides and keeps the current depth and width.
            if (LoadType == FeedsAndSpeedsLoadType.DefaultWithNoShankWarnings && !HasSavedData ||
                LoadType == FeedsAndSpeedsLoadType.DefaultWithShankWarningsAndDefaultsChange)
            {
                _axialDepthOfCut.Value = GetDecimalValueByPropertyColumnName(axialDocDefaultColName, dpvs);
                _radialWidthOfCut.Value = GetDecimalValueByPropertyColumnName(radialDocDefaultColName, dpvs);
            }
        }

        protected override void UpdateInputParametersDefaults(IFeedAndSpeedInfo info)
        {
            if (info == null)
            {
                return;
            }
            var info1 = info.ObjectPropertyValues.Cast<IObjectPropertyValueExtended>().ToList();
            // Convert.ToInt16 rounds the decimal to the nearest integer with ties to even, so 2.5
            // gives 2 and 3.5 gives 4. It throws OverflowException outside the short range.
            _numberOfFlutes =
                Convert.ToInt16(GetDecimalValueByPropertyColumnName(FixedProperties.NoOfEffectiveCuttingEdge, info1));
            _cuttingDiameter = GetDecimalValueByPropertyColumnName(FixedProperties.CuttingDiameter, info1);
            _maxCuttingDiameter = GetDecimalValueByPropertyColumnName(FixedProperties.MaxCuttingDiameter, info1);
            _cuttingLength = GetDecimalValueByPropertyColumnName(FixedProperties.CuttingLength, info1);
            // The machining styles in the defaults decide which column feeds each range default,
            // and the matching recommendation is stored with it.
            var defaults = GetDefaults();
            // There is no default branch, so a style other than the three listed leaves the
            // previous recommendation and Speed.Default untouched.
            switch (defaults.DefaultCuttingSpeedMachiningStyle)
            {
                case MachiningStyle.Light:
                    _speedRecommendation = FeedsAndSpeedsRecommendation.Light;
                    Speed.Default = GetFeedSpeedInfoValue(info1, FixedProperties.CuttingSpeedLight);
                    break;
                case MachiningStyle.General:
                    _speedRecommendation = FeedsAndSpeedsRecommendation.General;
                    Speed.Default = GetFeedSpeedInfoValue(info1, FixedProperties.CuttingSpeedGeneral);
                    break;
                case MachiningStyle.Heavy:
                    _speedRecommendation = FeedsAndSpeedsRecommendation.Heavy;
                    Speed.Default = GetFeedSpeedInfoValue(info1, FixedProperties.CuttingSpeedHeavy);
                    break;
            }

            switch (defaults.DefaultFeedPerToothMachiningStyle)
            {
                case MachiningStyle.Light:
                    FeedRecommendation = FeedsAndSpeedsRecommendation.Light;
                    Feed.Default = GetFeedSpeedInfoValue(info1, FixedProperties.FeedPerToothLight);
                    break;
                case MachiningStyle.General:
                    FeedRecommendation = FeedsAndSpeedsRecommendation.General;
                    Feed.Default = GetFeedSpeedInfoValue(info1, FixedProperties.FeedPerToothGeneral);
                    break;
                case MachiningStyle.Heavy:
                    FeedRecommendation = FeedsAndSpeedsRecommendation.Heavy;
                    Feed.Default = GetFeedSpeedInfoValue(info1, FixedProperties.FeedPerToothHeavy);
                    break;
            }
                // Current values always follow the defaults for the two defaults-changing load
                // types. For a no-shank-warnings load they follow only when nothing was saved, and
                // any other load type keeps the values already set.
                if (LoadType == FeedsAndSpeedsLoadType.DefaultWithNoShankWarnings)
                {
                    if (!HasSavedData)
                    {
                        Speed.Value = Speed.Default;
                        Feed.Value = Feed.Default;
                    }
                }
                else if (LoadType == FeedsAndSpeedsLoadType.DefaultWithShankWarningsAndDefaultsChange ||
                         LoadType == FeedsAndSpeedsLoadType.DefaultWithNoDefaultsChange)
                {
                    Speed.Value = Speed.Default;
                    Feed.Value = Feed.Default;
                }
        }

        public override void RebuildResultsFromData(IEnumerable<IObjectPropertyValueExtended> properties, bool isDefault)
        {
            // The base results are built first, then the average chip thickness entry is added
            // from the same property list.
            base.RebuildResultsFromData(properties, isDefault);
            SetFeedResultProperty(FixedProperties.AvgChipThickness, properties);
        }


        #endregion
    }
}
