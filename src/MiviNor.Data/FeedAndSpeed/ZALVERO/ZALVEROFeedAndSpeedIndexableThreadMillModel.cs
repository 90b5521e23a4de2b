namespace MiviNor.Data.FeedAndSpeed.ZALVERO
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;

    using MiviNor.Common.Core;
    using MiviNor.Common.DrateDex.Property;
    using MiviNor.DataContracts.FeedAndSpeed;
    using MiviNor.Enumerations.Constants;
    using MiviNor.Enumerations.Pub;
    using MiviNor.Interface;

    using IDataContracts = MiviNor.DataContractsInterface;

    /// <summary>
    ///     The indexable thread mill model.
    /// </summary>
    public class ZALVEROFeedAndSpeedIndexableThreadMillModel : FeedsAndSpeedsDataModel, IFeedAndSpeedIndexableThreadMillModel
    {
        /// <summary>
        /// Speed default picked by the configured machining style, before any dry-machining
        /// override; passed to the helper when the speed recommendation is updated for dry
        /// machining.
        /// </summary>
        private decimal _speedDefault;

        private FeedAndSpeedRange _speed;

        /// <summary>
        ///     Gets or sets the feed doesn't exist here
        /// </summary>
        public IFeedAndSpeedRange Feed
        {
            // This tool has no feed input, so the getter always returns null and the setter
            // discards the value.
            get
            {
                return null;
            }

            set
            {
            }
        }

        /// <summary>
        ///     Gets or sets the speed
        /// </summary>
        public IFeedAndSpeedRange Speed
        {
            get
            {
                return this._speed;
            }

            set
            {
                // Assigning the same range again does nothing, so no recalculation or change
                // notification is triggered.
                if (this._speed == value)
                {
                    return;
                }

                // A value that is not a FeedAndSpeedRange is stored as null, and later reads of
                // Speed.Value would then fail.
                this._speed = value as FeedAndSpeedRange;
                // During initialization or while an update is already requested the value is only
                // stored, so a batch of assignments does not start overlapping recalculations.
                if (this.UpdateDataRequested || this.IsInitializing)
                {
                    return;
                }

                // Editing the speed asks for a speed-only recalculation, not a full one, so other
                // user inputs are kept.
                this.LoadType = FeedsAndSpeedsLoadType.LoadType_CuttingSpeed;
                this.UpdateDataAsync();
                this.RaisePropertyChanged("Speed");
            }
        }

        ///  gets or sets the cutting diameter
        public decimal CuttingDiameter { get; set; }

        /// <summary>
        /// Starts at Light and is replaced in UpdateInputParametersDefaults; used by
        /// RebuildResultsFromData to pick the speed entry and title.
        /// </summary>
        private FeedsAndSpeedsRecommendation _speedRecommendation = FeedsAndSpeedsRecommendation.Light;

        /// <summary>
        ///     The Model.
        /// </summary>
        /// <param name="assembly">
        ///     The assembly.
        /// </param>
        /// <param name="unit">
        ///     The tool assembly unit.
        /// </param>
        /// <param name="feedAndSpeedHelper">
        ///     The feed and speed helper.
        /// </param>
        public ZALVEROFeedAndSpeedIndexableThreadMillModel(
            IToolAssembly assembly,
            Units unit,
            IFeedAndSpeedHelper feedAndSpeedHelper)
            : base(assembly, unit, feedAndSpeedHelper)
        {
            // Created up front so that Speed is never null before the first data load and follows
            // the model's unit.
            this._speed = new FeedAndSpeedRange(unit);
        }

        /// <summary>
        ///     Gets the Feed and speed calculation Input
        /// </summary>
        /// <returns>
        ///     The <see cref="IFeedAndSpeedCalculationInput" />.
        /// </returns>
        protected override IDataContracts.FeedAndSpeed.IFeedAndSpeedCalculationInput GetFeedAndSpeedCalculationInput()
        {
            var feedAndSpeedCalculationInput = new FeedAndSpeedCalculationInputForThreading();
            this.InitializeFeedAndSpeedCalculationInput(feedAndSpeedCalculationInput);
            // The cutting diameter read from the tool data is sent as the feature diameter, so
            // UpdateDataResults must run first or zero is sent.
            feedAndSpeedCalculationInput.FeatureDiameter = this.CuttingDiameter;
            feedAndSpeedCalculationInput.CuttingSpeed = this.Speed.Value;
            feedAndSpeedCalculationInput.DryMachiningCoolant = this.DryMachiningCoolant;
            return feedAndSpeedCalculationInput;
        }

        /// <summary>
        ///     The reset model.
        /// </summary>
        public override void ResetModel()
        {
            base.ResetModel();
            // Info is cleared before the results so no later step reads data from the previous
            // assembly.
            this.Info = null;
            this.ClearAllResults();
        }

        /// <summary>
        ///     The update data results.
        /// </summary>
        /// <param name="information">
        ///     The information.
        /// </param>
        /// <exception cref="ArgumentNullException">
        ///     Null Results Exception
        /// </exception>
        public override void UpdateDataResults(IDataContracts.FeedAndSpeed.IFeedAndSpeedInfo information)
        {
            if (information == null || information.ObjectPropertyValues == null)
            {
                // Both the info and its property list are required; a missing list is reported as
                // the same argument error.
                throw new ArgumentNullException("information");
            }

            IList<IObjectPropertyValueExtended> objectPropertyValue = information.ObjectPropertyValues.Cast<IObjectPropertyValueExtended>().ToList();
            // All three speed defaults are read together with the speed unit, so the range can
            // convert between units when the unit changes.
            this.CuttingDiameter = this.GetDecimalValueByPropertyColumnName(FixedProperties.CuttingDiameter, objectPropertyValue);
            var speedUnitValue = this.GetPropertyUnitAndCallout(FixedProperties.CuttingSpeedGeneral, objectPropertyValue);
            decimal muLibraryAiMForSpeedCuttingSpeedGeneralDefault = this.GetDecimalValueByPropertyColumnName(FixedProperties.CuttingSpeedGeneral, objectPropertyValue);
            decimal muLibraryAiMForSpeedCuttingSpeedLightDefault = this.GetDecimalValueByPropertyColumnName(FixedProperties.CuttingSpeedLight, objectPropertyValue);
            decimal muLibraryAiMForSpeedCuttingSpeedHeavyDefault = this.GetDecimalValueByPropertyColumnName(FixedProperties.CuttingSpeedHeavy, objectPropertyValue);
            this.Speed.UpdateDefaultInformation(this.Unit, muLibraryAiMForSpeedCuttingSpeedLightDefault, muLibraryAiMForSpeedCuttingSpeedHeavyDefault, muLibraryAiMForSpeedCuttingSpeedGeneralDefault, speedUnitValue, true);
            // Defaults are applied before Info is stored, so Info is only set once the inputs are
            // consistent.
            this.UpdateInputParametersDefaults(information);
            this.Info = information;
        }

        /// <summary>
        ///     The broadcast unit change.
        /// </summary>
        protected override void BroadcastUnitChange()
        {
            base.BroadcastUnitChange();

            // The range is converted to the new unit after the base class has switched its own
            // unit.
            if (this.Speed != null)
            {
                this.Speed.Unit = this.Unit;
            }
        }

        /// <summary>
        ///     The update input parameters defaults.
        /// </summary>
        /// <param name="info">
        ///     The info.
        /// </param>
        private void UpdateInputParametersDefaults(IDataContracts.FeedAndSpeed.IFeedAndSpeedInfo info)
        {
            if (info == null)
            {
                return;
            }

            List<IObjectPropertyValueExtended> objectPropertyValue = info.ObjectPropertyValues.Cast<IObjectPropertyValueExtended>().ToList();

            // Any style other than Light, General or Heavy leaves the previous default and
            // recommendation in place.
            switch (this.GetDefaults().DefaultCuttingSpeedMachiningStyle)
            {
                case MachiningStyle.Light:
                    this._speedRecommendation = FeedsAndSpeedsRecommendation.Light;
                    this.Speed.Default = this.GetFeedSpeedInfoValue(objectPropertyValue, FixedProperties.CuttingSpeedLight);
                    break;
                case MachiningStyle.General:
                    this._speedRecommendation = FeedsAndSpeedsRecommendation.General;
                    this.Speed.Default = this.GetFeedSpeedInfoValue(objectPropertyValue, FixedProperties.CuttingSpeedGeneral);
                    break;
                case MachiningStyle.Heavy:
                    this._speedRecommendation = FeedsAndSpeedsRecommendation.Heavy;
                    this.Speed.Default = this.GetFeedSpeedInfoValue(objectPropertyValue, FixedProperties.CuttingSpeedHeavy);
                    break;
                default:
                    break;
            }

            // The style-based default is saved here, before the dry-machining override below
            // changes Speed.Default.
            this._speedDefault = this.Speed.Default;

            // When dry machining applies, the Light speed is used for dry coolant and the General
            // speed otherwise, whatever the style choice.
            if (this.IsDryMachiningAvailable)
            {
                this.Speed.Default = this.DryMachiningCoolant == Coolant.Dry
                    ? this.GetFeedSpeedInfoValue(objectPropertyValue, FixedProperties.CuttingSpeedLight)
                    : this.GetFeedSpeedInfoValue(objectPropertyValue, FixedProperties.CuttingSpeedGeneral);
            }

            // Saved user values win on a default load; a full recalculation always resets the
            // value to the default; a speed-only load keeps the user value.
            if (this.LoadType == FeedsAndSpeedsLoadType.FeedsSpeedsDefault)
            {
                if (!this.HasSavedData)
                {
                    this.Speed.Value = this.Speed.Default;
                }
            }
            else if (this.LoadType == FeedsAndSpeedsLoadType.FullRecalculation)
            {
                this.Speed.Value = this.Speed.Default;
            }

            this.RaisePropertyChanged("Speed");
        }

        /// <summary>
        ///     The update results based on the information returned from the recalculation
        /// </summary>
        /// <param name="information">
        ///     The information from the recalculation
        /// </param>
        public override void UpdateInformationFromRecalculation(IDataContracts.FeedAndSpeed.IFeedAndSpeedInfo information)
        {
            // There is no need to update information for indexable thread milling because no message or warning will happen
        }

        /// <summary>
        ///     The set default parameters.
        /// </summary>
        /// <param name="defaults">
        ///     The defaults.
        /// </param>
        public override void SetDefaultParameters(IDataContracts.FeedAndSpeed.IFeedAndSpeedDefaults defaults)
        {
            if (defaults == null || defaults.ObjectPropertyValues == null)
            {
                return;
            }

            // Coolant is only reset from defaults when no saved input exists or on a full
            // recalculation, so a saved coolant choice survives a normal load.
            IEnumerable<IObjectPropertyValueExtended> objectPropertyValues = defaults.ObjectPropertyValues.Cast<IObjectPropertyValueExtended>().ToList();
            if (this.LoadType == FeedsAndSpeedsLoadType.FeedsSpeedsDefault && !this.HasSavedData
                || this.LoadType == FeedsAndSpeedsLoadType.FullRecalculation)
            {
                decimal coolant = this.GetDecimalValueByPropertyColumnName(FixedProperties.Coolant, objectPropertyValues);
                // The numeric coolant code is formatted with the invariant culture so parsing does
                // not depend on the locale; unknown codes fall back to Wet.
                this.DryMachiningCoolant = coolant.ToString(CultureInfo.InvariantCulture).EnumFromString(ArgumentNames.Coolant, Coolant.Wet);
            }

            this.IsDryMachiningAvailable = defaults.IsDryMachiningAvailable;
        }

        /// <summary>
        ///     The restore persisted defaults.
        /// </summary>
        /// <param name="savedData">
        ///     The saved Data.
        /// </param>
        public override void RestorePersistedDefaults(IDataContracts.FeedAndSpeed.IFeedAndSpeedCalculationInput savedData)
        {
            if (savedData == null)
            {
                return;
            }

            // Only saved input of the threading input type, as GetFeedAndSpeedCalculationInput
            // makes it, is restored; any other saved type is ignored.
            var feedAndSpeedCalculationInput = savedData as IDataContracts.FeedAndSpeed.IFeedAndSpeedCalculationInputForThreading;
            if (feedAndSpeedCalculationInput == null)
            {
                return;
            }

            this.Speed.Value = feedAndSpeedCalculationInput.CuttingSpeed;
            this.DryMachiningCoolant = feedAndSpeedCalculationInput.DryMachiningCoolant;
        }

        /// <summary>
        ///     This will subset the kind of feed and speed calculation
        ///     where the feeds and speeds are be recalculated.
        /// </summary>
        public void RecalculateFullFeedsSpeeds()
        {
            // A request made while an update is already pending is dropped, not queued.
            if (this.UpdateDataRequested)
            {
                return;
            }

            this.LoadType = FeedsAndSpeedsLoadType.FullRecalculation;
            this.UpdateDataAsync();
        }

        /// <summary>
        ///     This will subset the feeds and speeds calculation
        ///     where the speeds are be recalculated.
        /// </summary>
        public void RecalculatePartialFeedsSpeeds()
        {
            if (this.UpdateDataRequested)
            {
                return;
            }

            this.LoadType = FeedsAndSpeedsLoadType.LoadType_CuttingSpeed;
            this.UpdateDataAsync();
        }

        /// <summary>
        ///     The rebuild results from data.
        /// </summary>
        /// <param name="props">
        ///     The props.
        /// </param>
        /// <param name="isDefault">
        ///     The is default.
        /// </param>
        public override void RebuildResultsFromData(IEnumerable<IObjectPropertyValueExtended> props, bool isDefault)
        {
            var input = new List<IObjectPropertyValueExtended>(props);
            // For defaults the result shows the entry for the current recommendation and its
            // title; otherwise it shows the user's speed value.
            if (isDefault)
            {
                string recommendation = this.FeedAndSpeedHelper.GetSpeedEntryByRecommendation(this._speedRecommendation);

                this.SetFeedResultProperty(recommendation, input);
                this._speed.Title = this.GetUserInputText(input, recommendation);
            }
            else
            {
                this.UpdateFeedResultValue("Speed", this.Speed.Value);
            }

            this.SetFeedResultProperty(FixedProperties.SpindleSpeedDefault, input);
        }

        /// <summary>
        ///     The update speed recommendation based on dry machining.
        /// </summary>
        protected override void UpdateSpeedRecommendationBasedOnDryMachining()
        {
            // The helper is cast to the concrete helper type, so a different helper implementation
            // throws InvalidCastException here.
            if (this.IsDryMachiningAvailable)
            {
                ((Talrodex.TalrodexFeedAndSpeedHelper)this.FeedAndSpeedHelper).UpdateSpeedRecommendationBasedOnDryMachining(this.Speed, this.DryMachiningCoolant, this._speedDefault);
            }
        }
    }
}
