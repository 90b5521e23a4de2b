/*
 * Holds the inputs and recommended defaults for a turning feed-and-speed calculation and turns
 * them into a turning calculation request. SetDefaultParameters fills the depth-of-cut range and
 * coolant from default properties. UpdateDataResults reads light, general and heavy feed and speed
 * values from returned information. It then lets UpdateInputParametersDefaults pick defaults by
 * machining style and, depending on LoadType and saved data, copy them into the current values.
 * Changing Feed or DepthOfCut starts an asynchronous update unless an update is already requested
 * or the model is initializing. RebuildResultsFromData writes results back under the property
 * entries that match the current feed and speed recommendations.
 */
using System;
using System.Globalization;
using System.Linq;
using MiviNor.Enumerations.Constants;
using MiviNor.Data.FeedAndSpeed.Talrodex;
using MiviNor.DataContracts.FeedAndSpeed;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.FeedAndSpeed;
using MiviNor.Common.Core;
using MiviNor.Enumerations.Pub;
using MiviNor.Common.DrateDex.Property;
using MiviNor.Interface;

namespace MiviNor.Data.FeedAndSpeed.ZALVERO
{
    public class ZALVEROFeedAndSpeedTurningModel : FeedAndSpeedTurningModelBase, IFeedAndSpeedTurningModel
    {
        /// <summary>
        /// Backing ranges for DepthOfCut and Feed; SetDefaultParameters and
        /// RestorePersistedDefaults write their Value directly, which skips the setters' refresh
        /// and notification.
        /// </summary>
        private FeedAndSpeedRange _depthOfCut;
        private FeedAndSpeedRange _feed;
        /// <summary>
        /// Speed default picked from the machining style before any dry-machining override, later
        /// handed to the helper as the baseline speed.
        /// </summary>
        private decimal _speedDefault;

        public IFeedAndSpeedRange DepthOfCut
        {
            get { return _depthOfCut; }
            set
            {
                // Assigning the same instance does nothing; the as cast stores null for an
                // IFeedAndSpeedRange that is not a FeedAndSpeedRange.
                if (_depthOfCut == value) return;

                _depthOfCut = value as FeedAndSpeedRange;
                // Only a change made outside initialization and outside a pending update marks the
                // load as Update and starts a refresh; Update keeps current values in
                // UpdateInputParametersDefaults, and no PropertyChanged is raised on the other
                // path.
                if (!UpdateDataRequested && !IsInitializing)
                {
                    LoadType = FeedsAndSpeedsLoadType.Update;
                    UpdateDataAsync();
                    RaisePropertyChanged(nameof(DepthOfCut));
                }
            }
        }

        public IFeedAndSpeedRange Feed
        {
            get { return _feed; }
            set
            {
                if (_feed == value) return;

                _feed = value as FeedAndSpeedRange;
                // Same rule as DepthOfCut: refresh and notify only when no update is requested and
                // the model is not initializing.
                if (!UpdateDataRequested && !IsInitializing)
                {
                    LoadType = FeedsAndSpeedsLoadType.Update;
                    UpdateDataAsync();
                    RaisePropertyChanged(nameof(Feed));
                }
            }
        }

        public ZALVEROFeedAndSpeedTurningModel(IToolAssembly assembly, Units unit, IFeedAndSpeedHelper feedAndSpeedHelper)
            : base(assembly, unit, feedAndSpeedHelper)
        {
            // Feed gets separate inch and metric decimal places from the helper, while depth of
            // cut is built with the unit only.
            _feed = new FeedAndSpeedRange(unit,
                                          FeedAndSpeedHelper.FeedDecimalPlacesInch,
                                          FeedAndSpeedHelper.FeedDecimalPlacesMetric);
            _depthOfCut = new FeedAndSpeedRange(unit);
        }

        protected override IFeedAndSpeedCalculationInput GetFeedAndSpeedCalculationInput()
        {
            IFeedAndSpeedCalculationInputForTurning result = new FeedAndSpeedCalculationInputForTurning();
            
            // The base fills the shared fields first; the turning-specific values below come from
            // the current ranges and coolant.
            InitializeFeedAndSpeedCalculationInput(result);

            result.FeatureDiameter = WorkpieceDiameter;
            result.AxialDepthOfCut = DepthOfCut.Value;
            result.CuttingSpeed = Speed.Value;
            result.Feed = Feed.Value;
            result.DryMachiningCoolant = DryMachiningCoolant;

            return result;
        }

        public override void UpdateDataResults(IFeedAndSpeedInfo information)
        {
            // Throws when the information or its property list is null, unlike the recalculation
            // path, which just returns.
            if (information?.ObjectPropertyValues == null) throw new ArgumentNullException(nameof(information));

            var infoProps = information.ObjectPropertyValues.Cast<IObjectPropertyValueExtended>().ToList();

            // The feed unit and callout come from the light advance property, while the default
            // value comes from the AdvanceDefault column.
            var unitAdvance = GetPropertyUnitAndCallout(FixedProperties.AdvanceLight, infoProps);
            var advanceDefaultValue = GetDecimalValueByPropertyColumnName(FixedProperties.AdvanceDefault, infoProps);
            var advanceLightValue = GetDecimalValueByPropertyColumnName(FixedProperties.AdvanceLight, infoProps);
            var advanceHeavyValue = GetDecimalValueByPropertyColumnName(FixedProperties.AdvanceHeavy, infoProps);

            Feed.UpdateDefaultInformation(Unit,
                                          advanceLightValue,
                                          advanceHeavyValue,
                                          advanceDefaultValue,
                                          unitAdvance);

            // For speed, the general cutting speed supplies both the unit and the default value.
            var unitSpeed = GetPropertyUnitAndCallout(FixedProperties.CuttingSpeedGeneral, infoProps);
            var speedValue = GetDecimalValueByPropertyColumnName(FixedProperties.CuttingSpeedGeneral, infoProps);
            var speedLightValue = GetDecimalValueByPropertyColumnName(FixedProperties.CuttingSpeedLight, infoProps);
            var speedHeavyValue = GetDecimalValueByPropertyColumnName(FixedProperties.CuttingSpeedHeavy, infoProps);

            Speed.UpdateDefaultInformation(Unit,
                                           speedLightValue,
                                           speedHeavyValue,
                                           speedValue,
                                           unitSpeed);
            // Runs before Info is assigned, so UpdateInformationFromRecalculation keeps returning
            // early until this method completes.
            UpdateInputParametersDefaults(information);

            Info = information;
        }

        protected override void BroadcastUnitChange()
        {
            base.BroadcastUnitChange();
            if (Feed != null)
            {
                Feed.Unit = Unit;
            }
            if (DepthOfCut != null)
            {
                DepthOfCut.Unit = Unit;
            }
        }

        protected override void UpdateInputParametersDefaults(IFeedAndSpeedInfo info)
        {
            if (info == null) return;

            var infoProps = info.ObjectPropertyValues.Cast<IObjectPropertyValueExtended>().ToList();

            var defaults = GetDefaults();

            // Speed default follows the configured machining style; a style outside these three
            // cases leaves Speed.Default unchanged.
            switch (defaults.DefaultCuttingSpeedMachiningStyle)
            {
                case MachiningStyle.Light:
                    SpeedRecommendation = FeedsAndSpeedsRecommendation.Light;
                    Speed.Default = GetFeedSpeedInfoValue(infoProps, FixedProperties.CuttingSpeedLight);
                    break;
                case MachiningStyle.General:
                    SpeedRecommendation = FeedsAndSpeedsRecommendation.General;
                    Speed.Default = GetFeedSpeedInfoValue(infoProps, FixedProperties.CuttingSpeedGeneral);
                    break;
                case MachiningStyle.Heavy:
                    SpeedRecommendation = FeedsAndSpeedsRecommendation.Heavy;
                    Speed.Default = GetFeedSpeedInfoValue(infoProps, FixedProperties.CuttingSpeedHeavy);
                    break;
            }
            // Captured before the dry override so the style-based value stays available as a
            // baseline.
            _speedDefault = Speed.Default;

            // When dry machining is offered, coolant decides the default instead: Dry takes the
            // light cutting speed, any other coolant takes the general one.
            if (IsDryMachiningAvailable)
            {
                Speed.Default = DryMachiningCoolant == Coolant.Dry
                                    ? GetFeedSpeedInfoValue(infoProps, FixedProperties.CuttingSpeedLight)
                                    : GetFeedSpeedInfoValue(infoProps, FixedProperties.CuttingSpeedGeneral);
            }

            // Feed default follows its own machining style setting, independent of the speed style
            // chosen above.
            switch (defaults.DefaultFeedPerToothMachiningStyle)
            {
                case MachiningStyle.Light:
                    FeedRecommendation = FeedsAndSpeedsRecommendation.Light;
                    Feed.Default = GetFeedSpeedInfoValue(infoProps, FixedProperties.AdvanceLight);
                    break;
                case MachiningStyle.General:
                    FeedRecommendation = FeedsAndSpeedsRecommendation.General;
                    Feed.Default = GetFeedSpeedInfoValue(infoProps, FixedProperties.AdvanceGeneral);
                    break;
                case MachiningStyle.Heavy:
                    FeedRecommendation = FeedsAndSpeedsRecommendation.Heavy;
                    Feed.Default = GetFeedSpeedInfoValue(infoProps, FixedProperties.AdvanceHeavy);
                    break;
            }

            // Defaults replace current values for a fresh calculation without saved data, for View
            // and for a unit change; Update, and Calculate with saved data, keep the existing
            // values.
            if (LoadType == FeedsAndSpeedsLoadType.Calculate && !HasSavedData)
            {
                Feed.Value = Feed.Default;
                Speed.Value = Speed.Default;
            }
            else if (LoadType == FeedsAndSpeedsLoadType.View ||
                     LoadType == FeedsAndSpeedsLoadType.UpdateWithUnitChange)
            {
                Feed.Value = Feed.Default;
                Speed.Value = Speed.Default;
            }
        }

        public override void UpdateInformationFromRecalculation(IFeedAndSpeedInfo information)
        {
            // Does nothing until UpdateDataResults has stored Info, or when the new information
            // carries no properties.
            if (Info == null || information == null) return;
            if (information.ObjectPropertyValues == null) return;

            var objProps = information.ObjectPropertyValues.Cast<IObjectPropertyValueExtended>().ToList();
            var infoProps = Info.ObjectPropertyValues.Cast<IObjectPropertyValueExtended>().ToList();

            // Each of the four result columns is matched case-insensitively; FirstOrDefault passes
            // null when the recalculation lacks that column.
            UpdateInfoProperty(FixedProperties.FeedRateDefault,
                               objProps.FirstOrDefault(p =>
                                           p.Info.ColumnName.Equals(FixedProperties.FeedRateDefault,
                                                                    StringComparison.OrdinalIgnoreCase)),
                               infoProps);

            UpdateInfoProperty(FixedProperties.SpindleSpeedDefault,
                               objProps.FirstOrDefault(p =>
                                           p.Info.ColumnName.Equals(FixedProperties.SpindleSpeedDefault,
                                                                    StringComparison.OrdinalIgnoreCase)),
                               infoProps);

            UpdateInfoProperty(FixedProperties.MRRDefault,
                               objProps.FirstOrDefault(p =>
                                                       p.Info.ColumnName.Equals(FixedProperties.MRRDefault,
                                                                                StringComparison.OrdinalIgnoreCase)),
                               infoProps);

            UpdateInfoProperty(FixedProperties.AdvanceDefault,
                               objProps.FirstOrDefault(p =>
                                                       p.Info.ColumnName.Equals(FixedProperties.AdvanceDefault,
                                                                                StringComparison.OrdinalIgnoreCase)),
                               infoProps);
        }

        public override void SetDefaultParameters(IFeedAndSpeedDefaults defaults)
        {
            if (defaults?.ObjectPropertyValues == null) return;

            var inputProps = defaults.ObjectPropertyValues.Cast<IObjectPropertyValueExtended>().ToList();

            // Axial depth-of-cut limits and default are read by column name from the default
            // properties.
            const string axialDocColumnNameMax = "AxialDocMax";
            const string axialDocColumnNameMin = "AxialDocMin";

            const string axialDocColumnNameDefault = "AxialDocDefault";

            DepthOfCut.Maximum = GetDecimalValueByPropertyColumnName(axialDocColumnNameMax, inputProps);
            DepthOfCut.Default = GetDecimalValueByPropertyColumnName(axialDocColumnNameDefault, inputProps);
            DepthOfCut.Minimum = GetDecimalValueByPropertyColumnName(axialDocColumnNameMin, inputProps);

            // && binds tighter than ||, so View resets depth and coolant even when saved data
            // exists, while Calculate does so only without saved data.
            if (LoadType == FeedsAndSpeedsLoadType.Calculate && !HasSavedData ||
               LoadType == FeedsAndSpeedsLoadType.View)
            {
                _depthOfCut.Value = GetDecimalValueByPropertyColumnName(axialDocColumnNameDefault, inputProps);
                var coolantValue = GetDecimalValueByPropertyColumnName(FixedProperties.Coolant, inputProps);
                // The coolant arrives as a decimal and is formatted with the invariant culture so
                // the text does not depend on the current culture; Coolant.Flood is passed as the
                // parse default.
                DryMachiningCoolant = CommonParseUtil.EnumFromString(coolantValue.ToString(CultureInfo.InvariantCulture),
                                                                ArgumentNames.Coolant,
                                                                Coolant.Flood);
            }

            // Set on every call that has properties, whatever the load type.
            IsDryMachiningAvailable = defaults.IsDryMachiningAvailable;
        }

        public override void RestorePersistedDefaults(IFeedAndSpeedCalculationInput savedData)
        {
            // The base restore runs even for null input; only turning input goes on to restore
            // depth, feed and coolant.
            base.RestorePersistedDefaults(savedData);
            if (savedData == null) return;

            IFeedAndSpeedCalculationInputForTurning turningParams = savedData as IFeedAndSpeedCalculationInputForTurning;
            if (turningParams == null) return;

            // Backing fields are written directly so restoring does not trigger the setters'
            // asynchronous update.
            _depthOfCut.Value = turningParams.AxialDepthOfCut;
            _feed.Value = turningParams.Feed;
            DryMachiningCoolant = turningParams.DryMachiningCoolant;
        }

        public override void RebuildResultsFromData(System.Collections.Generic.IEnumerable<IObjectPropertyValueExtended> props, bool isDefault)
        {
            // Materialized once into a list that the helper calls below share.
            System.Collections.Generic.List<IObjectPropertyValueExtended> properties =
                new System.Collections.Generic.List<IObjectPropertyValueExtended>(props);

            // For defaults, results and titles come from the entries matching the current
            // recommendations; for example, a Heavy feed and General speed recommendation read
            // AdvanceHeavy and CuttingSpeedGeneral.
            if (isDefault)
            {
                var advanceKey = GetFeedEntryByRecommendation();
                var speedKey = GetSpeedEntryByRecommendation();

                SetFeedResultProperty(advanceKey, properties);
                SetFeedResultProperty(speedKey, properties);
                Feed.Title = GetUserInputText(properties,advanceKey);
                Speed.Title = GetUserInputText(properties, speedKey);
            }
            else
            {
                // User feed and speed are each stored under the entry for their recommendation.
                UpdateFeedResultValue(GetFeedEntryByRecommendation(), Feed.Value);
                UpdateFeedResultValue(GetSpeedEntryByRecommendation(), Speed.Value);
            }

            // Spindle speed and MRR results are set in both branches.
            SetFeedResultProperty(FixedProperties.SpindleSpeedDefault, properties);
            SetFeedResultProperty(FixedProperties.MRRDefault, properties);
        }

        /// <summary>
        /// This model supplies no insert-and-holder recommendation text and returns an empty
        /// string.
        /// </summary>
        public override string GetInsertAndHolderTurningRecommendation()
        {
            return string.Empty;
        }

        /// <summary>
        /// Likewise, no insert-only recommendation text is supplied.
        /// </summary>
        public override string GetInsertOnlyTurningRecommendation()
        {
            return string.Empty;
        }

        protected override void UpdateSpeedRecommendationBasedOnDryMachining()
        {
            // Requires the helper to be a TalrodexFeedAndSpeedHelper, since the direct cast throws
            // InvalidCastException otherwise; _speedDefault gives it the style-based speed rather
            // than the dry-adjusted default.
            if (IsDryMachiningAvailable)
            {
                ((TalrodexFeedAndSpeedHelper)FeedAndSpeedHelper).UpdateSpeedRecommendationBasedOnDryMachining(Speed, DryMachiningCoolant, _speedDefault);
            }
        }
        
        /// <summary>
        /// Maps the feed recommendation to its advance column; a recommendation outside the three
        /// cases yields an empty string.
        /// </summary>
        private string GetFeedEntryByRecommendation()
        {
            string entry = string.Empty;
            switch (FeedRecommendation)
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

        /// <summary>
        /// Speed counterpart, mapping the speed recommendation to its cutting-speed column in the
        /// same way.
        /// </summary>
        private string GetSpeedEntryByRecommendation()
        {
            string entry = string.Empty;
            switch (SpeedRecommendation)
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
    }
}
