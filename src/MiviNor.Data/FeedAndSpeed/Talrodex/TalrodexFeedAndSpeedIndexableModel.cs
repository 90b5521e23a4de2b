/*
 * Extends the indexable milling model with dry-machining coolant handling and with style-based
 * defaults read from the tool's property values. SetDefaultParameters and RestorePersistedDefaults
 * set the coolant before handing off to the base class. UpdateInputParametersDefaults picks the
 * default speed and feed per tooth from the configured machining styles.
 * GetFeedAndSpeedCalculationInput packs the current values into a milling input. The speed chosen
 * before any dry-machining override is kept in _speedDefault, so the shared helper can restore it
 * when the coolant changes away from AirBlast.
 */
using MiviNor.Common.Core;
using MiviNor.Common.DrateDex.Property;
using MiviNor.DataContracts.FeedAndSpeed;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.FeedAndSpeed;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Pub;
using MiviNor.Interface;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace MiviNor.Data.FeedAndSpeed.Talrodex
{
    public class TalrodexFeedAndSpeedIndexableModel : FeedAndSpeedIndexableModel
    {
        /// <summary>
        /// Speed default picked from the machining style alone. It is captured before the
        /// dry-machining override in UpdateInputParametersDefaults and later handed to the helper.
        /// </summary>
        private decimal _speedDefault;

        public TalrodexFeedAndSpeedIndexableModel(IToolAssembly assembly, Units unit, IFeedAndSpeedHelper feedAndSpeedHelper) :
            base(assembly, unit, feedAndSpeedHelper)
        {
        }

        protected override IFeedAndSpeedCalculationInput GetFeedAndSpeedCalculationInput()
        {
            IFeedAndSpeedCalculationInputForMilling calculationInput = new FeedAndSpeedCalculationInputForMilling();
            InitializeFeedAndSpeedCalculationInput(calculationInput);

            //Custom parameters
            calculationInput.NumberOfCuttingEdges = _numberOfFlutes;
            calculationInput.CuttingDiameter = CuttingDiameter;
            calculationInput.CuttingSpeed = Speed.Value;
            calculationInput.Feed = Feed.Value;
            calculationInput.AxialDepthOfCut = AxialDepthOfCut.Value;
            calculationInput.RadialDepthOfCut = RadialWidthOfCut.Value;
            calculationInput.PowerKc = PowerKc.GetValueOrDefault();
            // Depths of cut are sent as absolute values, not percentages, with a fixed starting
            // radial depth of 0.1.
            calculationInput.AxialCutDepthIsPercent = false;
            calculationInput.RadialCutDepthIsPercent = false;
            calculationInput.StartRadialCutDepth = 0.1m;
            calculationInput.DryMachiningCoolant = DryMachiningCoolant;

            return calculationInput;
        }

        public override void SetDefaultParameters(IFeedAndSpeedDefaults defaults)
        {
            if (defaults == null || defaults.ObjectPropertyValues == null)
            {
                return;
            }

            List<IObjectPropertyValueExtended> propValues = defaults.ObjectPropertyValues.Cast<IObjectPropertyValueExtended>().ToList();
            // && binds tighter than ||, so the coolant is taken from the defaults on a tool change
            // without saved data, or on any Preferences load. Otherwise the current coolant,
            // possibly restored from saved data, is kept.
            if (LoadType == FeedsAndSpeedsLoadType.ToolChange && !HasSavedData || LoadType == FeedsAndSpeedsLoadType.Preferences)
            {
                decimal coolant = GetDecimalValueByPropertyColumnName(FixedProperties.Coolant, propValues);
                // The coolant column holds a number. It is formatted with the invariant culture,
                // so the text does not depend on the machine's culture, then parsed to Coolant
                // with Flood as the default argument and both exception flags off.
                DryMachiningCoolant = CommonParseUtil.EnumFromString<Coolant>(coolant.ToString(CultureInfo.InvariantCulture), ArgumentNames.Coolant, Coolant.Flood, exceptionIfNameEmpty: false, exceptionOnFailedConversion: false);
            }
            // Unlike the coolant, dry-machining availability is refreshed on every call, before
            // the base class receives the defaults.
            IsDryMachiningAvailable = defaults.IsDryMachiningAvailable;
            base.SetDefaultParameters(defaults);
        }

        public override void RestorePersistedDefaults(IFeedAndSpeedCalculationInput savedData)
        {
            // Saved data that is not milling input returns before base.RestorePersistedDefaults,
            // so nothing at all is restored from it.
            if (!(savedData is IFeedAndSpeedCalculationInputForMilling calculationInput))
            {
                return;
            }

            DryMachiningCoolant = calculationInput.DryMachiningCoolant;
            base.RestorePersistedDefaults(savedData);
        }

        public override void UpdateInputParametersDefaults(IFeedAndSpeedInfo info)
        {
            if (info == null)
            {
                return;
            }

            // Only info is null-checked; a null ObjectPropertyValues makes Cast throw
            // ArgumentNullException.
            List<IObjectPropertyValueExtended> objectPropertyValueList = info.ObjectPropertyValues.Cast<IObjectPropertyValueExtended>().ToList();
            CuttingDiameter = GetDecimalValueByPropertyColumnName(FixedProperties.CuttingDiameter, objectPropertyValueList);
            // Convert.ToInt16 rounds a fractional edge count to the nearest even integer (2.5
            // gives 2) and throws OverflowException outside the Int16 range.
            _numberOfFlutes = Convert.ToInt16(GetDecimalValueByPropertyColumnName(FixedProperties.NoOfEffectiveCuttingEdge, objectPropertyValueList));

            IFeedAndSpeedDefaults defaults = GetDefaults();
            // A style outside Light, General and Heavy leaves SpeedRecommendation and
            // Speed.Default as they were.
            switch (defaults.DefaultCuttingSpeedMachiningStyle)
            {
                case MachiningStyle.Light:
                    SpeedRecommendation = FeedsAndSpeedsRecommendation.Light;
                    Speed.Default = GetFeedSpeedInfoValue(objectPropertyValueList, FixedProperties.CuttingSpeedLight);
                    break;
                case MachiningStyle.General:
                    SpeedRecommendation = FeedsAndSpeedsRecommendation.General;
                    Speed.Default = GetFeedSpeedInfoValue(objectPropertyValueList, FixedProperties.CuttingSpeedGeneral);
                    break;
                case MachiningStyle.Heavy:
                    SpeedRecommendation = FeedsAndSpeedsRecommendation.Heavy;
                    Speed.Default = GetFeedSpeedInfoValue(objectPropertyValueList, FixedProperties.CuttingSpeedHeavy);
                    break;
            }
            // Stored before the override below. Example: with General style and AirBlast coolant,
            // _speedDefault keeps the general speed while Speed.Default becomes the light speed.
            _speedDefault = Speed.Default;

            if (IsDryMachiningAvailable)
            {
                // When dry machining is available, the coolant rather than the style decides the
                // default: the light speed for AirBlast, the general speed for anything else.
                Speed.Default = DryMachiningCoolant == Coolant.AirBlast ? GetFeedSpeedInfoValue(objectPropertyValueList, FixedProperties.CuttingSpeedLight)
                                                                        : GetFeedSpeedInfoValue(objectPropertyValueList, FixedProperties.CuttingSpeedGeneral);
            }

            switch (defaults.DefaultFeedPerToothMachiningStyle)
            {
                case MachiningStyle.Light:
                    FeedRecommendation = FeedsAndSpeedsRecommendation.Light;
                    Feed.Default = GetFeedSpeedInfoValue(objectPropertyValueList, FixedProperties.FeedPerToothLight);
                    break;
                case MachiningStyle.General:
                    FeedRecommendation = FeedsAndSpeedsRecommendation.General;
                    Feed.Default = GetFeedSpeedInfoValue(objectPropertyValueList, FixedProperties.FeedPerToothGeneral);
                    break;
                case MachiningStyle.Heavy:
                    FeedRecommendation = FeedsAndSpeedsRecommendation.Heavy;
                    Feed.Default = GetFeedSpeedInfoValue(objectPropertyValueList, FixedProperties.FeedPerToothHeavy);
                    break;
            }


            // Values are overwritten with the defaults only on a tool change without saved data or
            // on a Preferences load. Other load types keep the user's current feed and speed.
            if (LoadType == FeedsAndSpeedsLoadType.ToolChange)
            {
                if (!HasSavedData)
                {
                    Feed.Value = Feed.Default;
                    Speed.Value = Speed.Default;
                }
            }
            else if (LoadType == FeedsAndSpeedsLoadType.Preferences)
            {
                Feed.Value = Feed.Default;
                Speed.Value = Speed.Default;
            }
        }

        /// <summary>
        /// Requires FeedAndSpeedHelper to be a TalrodexFeedAndSpeedHelper, otherwise the cast
        /// throws InvalidCastException. The update is skipped entirely when dry machining is
        /// unavailable.
        /// </summary>
        protected override void UpdateSpeedRecommendationBasedOnDryMachining()
        {
            if (IsDryMachiningAvailable)
            {
                ((TalrodexFeedAndSpeedHelper) FeedAndSpeedHelper).UpdateSpeedRecommendationBasedOnDryMachining(Speed, DryMachiningCoolant, _speedDefault);
            }
        }
    }
}
