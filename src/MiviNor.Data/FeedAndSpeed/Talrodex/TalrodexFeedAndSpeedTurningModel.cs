namespace MiviNor.Data.FeedAndSpeed.Talrodex
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using Common.Core;
    using Common.DrateDex;
    using Common.DrateDex.Property;
    using DataContracts;
    using DataContracts.FeedAndSpeed;
    using DataContractsInterface;
    using DataContractsInterface.FeedAndSpeed;
    using Enumerations;
    using Enumerations.Constants;
    using Constants = Enumerations.Constants;
    using Enumerations.Pub;
    using Interface;
    using ArgumentNames = Common.Core.ArgumentNames;

    /// <summary>
    /// Turning model for feeds and speeds
    /// </summary>
    public class TalrodexFeedAndSpeedTurningModel : FeedAndSpeedTurningModelBase, IFeedAndSpeedTurningModel
    {
        /// <summary>
        /// The depth of cut property backing field
        /// </summary>
        private FeedAndSpeedRange _depthOfCut;

        /// <summary>
        /// The feed property backing field
        /// </summary>
        private FeedAndSpeedRange _feed;

        /// <summary>
        /// Holds the original speed default value based on the tool and material combination.
        /// </summary>
        private decimal _speedDefault;

        /// <summary>
        /// Gets or sets the depth of cut.
        /// </summary>
        public IFeedAndSpeedRange DepthOfCut
        {
            get
            {
                return _depthOfCut;
            }

            set
            {
                // Returning on the same instance skips the recalculation and change notification
                // that would otherwise fire when the range is reassigned.
                if (ReferenceEquals(_depthOfCut, value))
                {
                    return;
                }

                // A value that is not a FeedAndSpeedRange is stored as null, so the getter then
                // returns null.
                _depthOfCut = value as FeedAndSpeedRange;

                // While a data update is pending or the model is initializing, assignments are
                // stored without starting another recalculation, so programmatic loads do not loop
                // back into UpdateDataAsync.
                if (!UpdateDataRequested && !IsInitializing)
                {
                    LoadType = FeedsAndSpeedsLoadType.InputChanged;
                    UpdateDataAsync();
                    RaisePropertyChanged("DepthOfCut");
                }
            }
        }

        /// <summary>
        /// Gets or sets the feed.
        /// </summary>
        public IFeedAndSpeedRange Feed
        {
            get
            {
                return _feed;
            }

            set
            {
                // Same guard as DepthOfCut: reassigning the same instance neither recalculates nor
                // raises Feed.
                if (ReferenceEquals(_feed, value))
                {
                    return;
                }

                // A value that is not a FeedAndSpeedRange is stored as null, so the getter then
                // returns null.
                _feed = value as FeedAndSpeedRange;

                // Only assignments made outside a pending update or initialization count as user
                // input and trigger a recalculation.
                if (!UpdateDataRequested && !IsInitializing)
                {
                    LoadType = FeedsAndSpeedsLoadType.InputChanged;
                    UpdateDataAsync();
                    RaisePropertyChanged("Feed");
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TalrodexFeedAndSpeedTurningModel"/> class.
        /// </summary>
        /// <param name="assembly">The assembly being used to generate the webservice input</param>
        /// <param name="unit">The unit to generate</param>
        /// <param name="feedAndSpeedHelper">The instance that will be used to obtain the FeedAndSpeedHelper</param>
        public TalrodexFeedAndSpeedTurningModel(IToolAssembly assembly, Constants.Units unit, IFeedAndSpeedHelper feedAndSpeedHelper)
            : base(assembly, unit, feedAndSpeedHelper)
        {
            // Feed is built with separate inch and metric decimal places, while depth of cut uses
            // the range's own defaults.
            _feed = new FeedAndSpeedRange(unit, FeedAndSpeedHelper.FeedDecimalPlacesInch, FeedAndSpeedHelper.FeedDecimalPlacesMetric);
            _depthOfCut = new FeedAndSpeedRange(unit);
        }

        /// <summary>
        /// Gets the FeedAndSpeedCalculationInput DataContract associated with this model.
        /// </summary>
        /// <returns>IFeedAndSpeedCalculationInput</returns>
        protected override IFeedAndSpeedCalculationInput GetFeedAndSpeedCalculationInput()
        {
            var input = new FeedAndSpeedCalculationInputForTurning();

            InitializeFeedAndSpeedCalculationInput(input);

            input.FeatureDiameter = WorkpieceDiameter;
            // For turning, the depth-of-cut range is sent as the axial depth of cut.
            input.AxialDepthOfCut = DepthOfCut.Value;
            input.CuttingSpeed = Speed.Value;
            input.Feed = Feed.Value;
            input.DryMachiningCoolant = DryMachiningCoolant;

            return input;
        }

        /// <summary>
        /// Updates the Min, Max, and Default for the tabs on the UI
        /// </summary>
        /// <param name="information">IFeedAndSpeedInfo</param>
        public override void UpdateDataResults(IFeedAndSpeedInfo information)
        {
            // A null property list is rejected as well as a null info, because both are enumerated
            // below.
            if (information == null || information.ObjectPropertyValues == null)
            {
                throw new ArgumentNullException("information");
            }

            IList<IObjectPropertyValueExtended> infoPropertyValues = information.ObjectPropertyValues.Cast<IObjectPropertyValueExtended>().ToList();

            // Update Feed 
            var defaultAdvanceProp = GetPropertyUnitAndCallout(FixedProperties.AdvanceLight, infoPropertyValues);
            // The feed range takes its minimum from the light column, its maximum from the heavy
            // column and its default from the advance default column.
            var defalutValue = GetDecimalValueByPropertyColumnName(FixedProperties.AdvanceDefault, infoPropertyValues);
            var minValue = GetDecimalValueByPropertyColumnName(FixedProperties.AdvanceLight, infoPropertyValues);
            var maxValue = GetDecimalValueByPropertyColumnName(FixedProperties.AdvanceHeavy, infoPropertyValues);
            Feed.UpdateDefaultInformation(Unit, minValue, maxValue, defalutValue, defaultAdvanceProp, true);

            // Update Speed 
            var defaultSpeedProp = GetPropertyUnitAndCallout(FixedProperties.CuttingSpeedGeneral, infoPropertyValues);
            // For speed, the general column is the default and light and heavy give the bounds, so
            // a medium speed sits between them.
            var defaultSpeedValue = GetDecimalValueByPropertyColumnName(FixedProperties.CuttingSpeedGeneral, infoPropertyValues);
            var minSpeedValue = GetDecimalValueByPropertyColumnName(FixedProperties.CuttingSpeedLight, infoPropertyValues);
            var maxSpeedValue = GetDecimalValueByPropertyColumnName(FixedProperties.CuttingSpeedHeavy, infoPropertyValues);
            Speed.UpdateDefaultInformation(Unit, minSpeedValue, maxSpeedValue, defaultSpeedValue, defaultSpeedProp, true);
            // The range bounds must be in place before the style defaults and values are chosen
            // from the same property list.
            UpdateInputParametersDefaults(information);

            // update information property after we don't need to use the existing resultproperties
            Info = information;
        }

        /// <summary>
        /// Feed and depth of cut are owned by this class, so the base unit broadcast does not reach
        /// them and they are switched here.
        /// </summary>
        protected override void BroadcastUnitChange()
        {
            base.BroadcastUnitChange();

            if(Feed != null)
            {
                Feed.Unit = Unit;
            }

            if(DepthOfCut != null)
            {
                DepthOfCut.Unit = Unit;
            }
        }

        /// <summary>
        /// Updates the input parameters defaults initially.
        /// </summary>
        /// <param name="info">IFeedAndSpeedInfo</param>
        protected override void UpdateInputParametersDefaults(IFeedAndSpeedInfo info)
        {
            if (info == null)
            {
                return;
            }

            // Unlike UpdateDataResults, a null ObjectPropertyValues is not guarded here and fails
            // on Cast.
            List<IObjectPropertyValueExtended> infoPropertyValues = info.ObjectPropertyValues.Cast<IObjectPropertyValueExtended>().ToList();
            IFeedAndSpeedDefaults settingsDefaults = GetDefaults();
            // A style outside Light, Medium and Heavy leaves the speed default and recommendation
            // unchanged.
            switch (settingsDefaults.DefaultCuttingSpeedMachiningStyle)
            {
                case MachiningStyle.Light:
                    SpeedRecommendation = FeedsAndSpeedsRecommendation.Light;
                    Speed.Default = GetFeedSpeedInfoValue(infoPropertyValues, FixedProperties.CuttingSpeedLight);
                    break;
                case MachiningStyle.Medium:
                    SpeedRecommendation = FeedsAndSpeedsRecommendation.Medium;
                    Speed.Default = GetFeedSpeedInfoValue(infoPropertyValues, FixedProperties.CuttingSpeedGeneral);
                    break;
                case MachiningStyle.Heavy:
                    SpeedRecommendation = FeedsAndSpeedsRecommendation.Heavy;
                    Speed.Default = GetFeedSpeedInfoValue(infoPropertyValues, FixedProperties.CuttingSpeedHeavy);
                    break;
            }

            // This will allow us to save this value as the default value so we won't update it when we check for dry machining.
            _speedDefault = Speed.Default;
            // When dry machining is offered, the coolant choice overrides the style: dry uses the
            // light speed and anything else uses the general speed, while _speedDefault keeps the
            // style-based value.
            if (IsDryMachiningAvailable)
            {
                Speed.Default = DryMachiningCoolant == Coolant.Dry ? GetFeedSpeedInfoValue(infoPropertyValues, FixedProperties.CuttingSpeedLight) : GetFeedSpeedInfoValue(infoPropertyValues, FixedProperties.CuttingSpeedGeneral);
            }

            // A style outside Light, Medium and Heavy leaves the feed default and recommendation
            // unchanged.
            switch (settingsDefaults.DefaultFeedPerToothMachiningStyle)
            {
                case MachiningStyle.Light:
                    FeedRecommendation = FeedsAndSpeedsRecommendation.Light;
                    Feed.Default = GetFeedSpeedInfoValue(infoPropertyValues, FixedProperties.AdvanceLight);
                    break;
                case MachiningStyle.Medium:
                    FeedRecommendation = FeedsAndSpeedsRecommendation.Medium;
                    Feed.Default = GetFeedSpeedInfoValue(infoPropertyValues, FixedProperties.AdvanceGeneral);
                    break;
                case MachiningStyle.Heavy:
                    FeedRecommendation = FeedsAndSpeedsRecommendation.Heavy;
                    Feed.Default = GetFeedSpeedInfoValue(infoPropertyValues, FixedProperties.AdvanceHeavy);
                    break;
            }

            //  Invariant with respect to the spindle speed machining style, apply the machining style defaults only for
            //  the 'initial' machining condition and then only when this is not the first time the model has been initialized.
            if (LoadType == FeedsAndSpeedsLoadType.Initialize)
            {
                //  This is not the first time the model has been initialized, apply defaults when not previously persisted (cancel).
                if (!HasSavedData)
                {
                    // On first load, values restored from saved data are kept; only an unsaved
                    // setup takes the defaults.
                    Feed.Value = Feed.Default;
                    Speed.Value = Speed.Default;
                }
            }
            else if (LoadType == FeedsAndSpeedsLoadType.Reset || LoadType == FeedsAndSpeedsLoadType.ToolOrMaterialChanged)
            {
                //  Configuration of the input conditions, FPT range, RPM range, etc have already changed, this must be a result of a tool or material change.
                Feed.Value = Feed.Default;
                // A reset or a tool or material change always replaces the current values with the
                // new defaults, even when they were saved or entered by the user.
                Speed.Value = Speed.Default;
            }
        }

        /// <summary>
        /// Updates the information from recalculation.
        /// </summary>
        /// <param name="information">IFeedAndSpeedInfo</param>
        public override void UpdateInformationFromRecalculation(IFeedAndSpeedInfo information)
        {
            // Without a previous result there is nothing to merge the recalculated values into, so
            // the call is ignored.
            if(Info == null || information == null)
            {
                return;
            }

            if (information.ObjectPropertyValues == null)
            {
                return;
            }

            var infoPropertyValues = information.ObjectPropertyValues.Cast<IObjectPropertyValueExtended>().ToList();
            var infoedPropertyValues = Info.ObjectPropertyValues.Cast<IObjectPropertyValueExtended>().ToList();
            // Only the feed rate, spindle speed, removal rate and advance results are copied from
            // the recalculation into the stored Info; other properties keep their earlier values.
            UpdateInfoProperty(FixedProperties.FeedRateDefault, infoPropertyValues.FirstOrDefault(p => p.Info.ColumnName.Equals(FixedProperties.FeedRateDefault, StringComparison.OrdinalIgnoreCase)), infoedPropertyValues);
            UpdateInfoProperty(FixedProperties.SpindleSpeedDefault, infoPropertyValues.FirstOrDefault(p => p.Info.ColumnName.Equals(FixedProperties.SpindleSpeedDefault, StringComparison.OrdinalIgnoreCase)), infoedPropertyValues);
            UpdateInfoProperty(FixedProperties.MRRDefault, infoPropertyValues.FirstOrDefault(p => p.Info.ColumnName.Equals(FixedProperties.MRRDefault, StringComparison.OrdinalIgnoreCase)), infoedPropertyValues);
            UpdateInfoProperty(FixedProperties.AdvanceDefault, infoPropertyValues.FirstOrDefault(p => p.Info.ColumnName.Equals(FixedProperties.AdvanceDefault, StringComparison.OrdinalIgnoreCase)), infoedPropertyValues);
        }

        public override void SetDefaultParameters(IFeedAndSpeedDefaults defaults)
        {
            if (defaults == null || defaults.ObjectPropertyValues == null)
            {
                return;
            }

            var defaultsProperties = defaults.ObjectPropertyValues.Cast<IObjectPropertyValueExtended>().ToList();
            string maxDepthColumnName = "AxialDocMax";
            string minDepthColumnName = "AxialDocMin";
            string defaultDepthColumnName = "AxialDocDefault";
            // Bounds and default are always refreshed, but the current value changes only under
            // the load conditions below.
            DepthOfCut.Maximum = GetDecimalValueByPropertyColumnName(maxDepthColumnName, defaultsProperties);
            DepthOfCut.Default = GetDecimalValueByPropertyColumnName(defaultDepthColumnName, defaultsProperties);
            DepthOfCut.Minimum = GetDecimalValueByPropertyColumnName(minDepthColumnName, defaultsProperties);

            // The default depth and the default coolant are applied only to an unsaved first load
            // or to a reset, so saved or user-chosen values survive other loads.
            if ((LoadType == FeedsAndSpeedsLoadType.Initialize && !HasSavedData) || LoadType == FeedsAndSpeedsLoadType.Reset)
            {
                _depthOfCut.Value = GetDecimalValueByPropertyColumnName(defaultDepthColumnName, defaultsProperties);

                decimal coolantValue = GetDecimalValueByPropertyColumnName(FixedProperties.Coolant, defaultsProperties);
                // The coolant is stored as a number; it is formatted invariantly and parsed as a
                // Coolant, falling back to Flood.
                DryMachiningCoolant = CommonParseUtil.EnumFromString<Coolant>(coolantValue.ToString(CultureInfo.InvariantCulture), ArgumentNames.Coolant, Coolant.Flood, false, false);
            }

            // This is set even when no defaults were applied, so later coolant-based speed
            // adjustments follow the current tool.
            IsDryMachiningAvailable = defaults.IsDryMachiningAvailable;
        }

        /// <summary>
        /// Restores the persisted defaults.
        /// </summary>
        /// <param name="savedData">The input as obtained from the persistence service.</param>
        public override void RestorePersistedDefaults(IFeedAndSpeedCalculationInput savedData)
        {
            // The base restores the shared inputs first; this class then adds only the
            // turning-specific ones.
            base.RestorePersistedDefaults(savedData);

            if (savedData == null)
            {
                return;
            }

            var turningInput = savedData as IFeedAndSpeedCalculationInputForTurning;
            if (turningInput == null)
            {
                return;
            }

            // The backing fields are set directly so restoring does not go through the property
            // setters and trigger a recalculation.
            _depthOfCut.Value = turningInput.AxialDepthOfCut;
            _feed.Value = turningInput.Feed;
            DryMachiningCoolant = turningInput.DryMachiningCoolant;
        }

        /// <summary>
        /// Rebuilds the results from persisted data.
        /// </summary>
        /// <param name="props">The properties.</param>
        /// <param name="isDefault">if set to <c>true</c> [is default].</param>
        public override void RebuildResultsFromData(IEnumerable<IObjectPropertyValueExtended> props, bool isDefault)
        {
            // The sequence is copied once so it can be read by several lookups without enumerating
            // props again.
            var properties = new List<IObjectPropertyValueExtended>(props);

            if (isDefault)
            {
                string feedEntry = GetFeedEntryByRecommendation();
                string speedEntry = GetSpeedEntryByRecommendation();

                SetFeedResultProperty(feedEntry, properties);
                // In the default case the entries that match the chosen recommendations are copied
                // from the data, and their texts become the input titles.
                SetFeedResultProperty(speedEntry, properties);

                Feed.Title = GetUserInputText(properties, feedEntry);
                Speed.Title = GetUserInputText(properties, speedEntry);
            }
            else
            {
                //Update the FeedAndSpeed result values based on user selected value
                UpdateFeedResultValue(GetFeedEntryByRecommendation(), Feed.Value);
                // The feed and the speed are each written to the entry for their current
                // recommendation.
                UpdateFeedResultValue(GetSpeedEntryByRecommendation(), Speed.Value);
            }

            // Spindle speed and removal rate are copied whether or not the default entries are
            // used.
            SetFeedResultProperty(FixedProperties.SpindleSpeedDefault, properties);
            SetFeedResultProperty(FixedProperties.MRRDefault, properties);
        }

        /// <summary>
        /// Gets the insert holder turning recommendation.
        /// </summary>
        /// <returns>string</returns>
        public override string GetInsertAndHolderTurningRecommendation()
        {
            return string.Empty;
        }

        /// <summary>
        /// Gets the insert only turning recommendation.
        /// </summary>
        /// <returns>string</returns>
        public override string GetInsertOnlyTurningRecommendation()
        {
            return string.Empty;
        }

        /// <summary>
        /// Updates the speed recommendation based on dry machining.
        /// Speed recommendation goes back to initially recommended value.
        /// </summary>
        protected override void UpdateSpeedRecommendationBasedOnDryMachining()
        {
            // Dry machining changes the speed only when the current tool offers it; _speedDefault
            // lets the helper return to the style-based value.
            if (IsDryMachiningAvailable)
            {
                ((TalrodexFeedAndSpeedHelper)FeedAndSpeedHelper).UpdateSpeedRecommendationBasedOnDryMachining(Speed, DryMachiningCoolant, _speedDefault);
            }
        }

        /// <summary>
        /// Gets the feed entry associated with the current FeedRecommendation
        /// </summary>
        /// <returns>string</returns>
        private string GetFeedEntryByRecommendation()
        {
            // An unknown recommendation gives an empty entry name.
            string feedEntry = string.Empty;
            switch (FeedRecommendation)
            {
                case FeedsAndSpeedsRecommendation.Light:
                  feedEntry = FixedProperties.AdvanceLight;
                  break;
                case FeedsAndSpeedsRecommendation.Medium:
                  feedEntry = FixedProperties.AdvanceGeneral;
                  break;
                case FeedsAndSpeedsRecommendation.Heavy:
                  feedEntry = FixedProperties.AdvanceHeavy;
                  break;
            }

            return feedEntry;
        }

        /// <summary>
        /// Gets the speed entry associated with the current SpeedRecommendation
        /// </summary>
        /// <returns>string</returns>
        private string GetSpeedEntryByRecommendation()
        {
            // An unknown recommendation gives an empty entry name.
            string speedEntry = string.Empty;
            switch (SpeedRecommendation)
            {
                case FeedsAndSpeedsRecommendation.Light:
                  speedEntry = FixedProperties.CuttingSpeedLight;
                  break;

                case FeedsAndSpeedsRecommendation.Medium:
                  speedEntry = FixedProperties.CuttingSpeedGeneral;
                  break;

                case FeedsAndSpeedsRecommendation.Heavy:
                  speedEntry = FixedProperties.CuttingSpeedHeavy;
                  break;
            }

            return speedEntry;
        }
    }
}
