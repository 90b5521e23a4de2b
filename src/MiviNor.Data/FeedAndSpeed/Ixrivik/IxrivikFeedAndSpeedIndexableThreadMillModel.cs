/*
 * Models the feed and speed inputs for an indexable thread mill. UpdateDataResults reads catalogue
 * property values into two FeedAndSpeedRange objects (feed and speed), along with the cutting
 * diameter and flute count. It then picks the light, general or heavy value as each default,
 * following the machining styles returned by GetDefaults. GetFeedAndSpeedCalculationInput packs
 * the current values into a solid-thread-mill calculation input, and RebuildResultsFromData writes
 * results back using the recommendation chosen earlier. Setting Feed or Speed, or calling either
 * Recalculate method, sets LoadType and calls UpdateDataAsync; that LoadType later decides whether
 * UpdateInputParametersDefaults overwrites the user's values with defaults.
 */
namespace MiviNor.Data.FeedAndSpeed.Ixrivik
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using MiviNor.Enumerations;
    using MiviNor.Enumerations.Constants;

    #region Aliases

    using CommonInfrastructureProperty = MiviNor.Common.DrateDex.Property;
    using DataContractsImplementation = MiviNor.DataContracts;
    using DataContractsInterfaceFeedAndSpeed = MiviNor.DataContractsInterface.FeedAndSpeed;

    #endregion

    /// <summary>
    /// This class is used for Indexable ThreadMill Feed and Speed calculations.
    /// </summary>
    public class IxrivikFeedAndSpeedIndexableThreadMillModel :
        FeedsAndSpeedsDataModel,
        MiviNor.Interface.IFeedAndSpeedIndexableThreadMillModel
    {
        #region Constants

        // Change this one value to indicate what the Feed recommendation should be, ...
        //   * GENERAL
        //   * LIGHT
        //   * HEAVY
        private MiviNor.Enumerations.Constants.FeedsAndSpeedsRecommendation _feedRecommendation = FeedsAndSpeedsRecommendation.General;

        // Change this one value to indicate what the Speed recommendation should be, ...
        //   * GENERAL
        //   * LIGHT
        //   * HEAVY
        private MiviNor.Enumerations.Constants.FeedsAndSpeedsRecommendation _speedRecommendation = FeedsAndSpeedsRecommendation.Light;

        #endregion

        #region Variables

        /// <summary>
        /// The number of flutes
        /// </summary>
        private Int16 _numberOfFlutes;

        /// <summary>
        /// The speed
        /// </summary>
        private FeedAndSpeedRange _speed;

        /// <summary>
        /// The feed
        /// </summary>
        private FeedAndSpeedRange _feed;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the feed.
        /// </summary>
        /// <value>
        /// The feed.
        /// </value>
        public MiviNor.Interface.IFeedAndSpeedRange Feed
        {
            get
            {
                return _feed;
            }

            set
            {
                // Reference comparison on the interface: assigning the object already held does
                // nothing, so no update is started and no notification is raised.
                if (_feed == value)
                {
                    return;
                }

                // A value that is not a FeedAndSpeedRange is stored as null through the as cast,
                // which is why BroadcastUnitChange null-checks both ranges.
                _feed = value as FeedAndSpeedRange;

                // While an update is already requested or the model is initializing, the new range
                // is stored silently, with no recalculation and no change notification.
                if (!this.UpdateDataRequested && !this.IsInitializing)
                {
                    // SpindleFeed is a load type under which UpdateInputParametersDefaults leaves
                    // the current feed and speed values in place rather than resetting them to
                    // defaults.
                    this.LoadType = FeedsAndSpeedsLoadType.SpindleFeed;
                    this.UpdateDataAsync();
                    this.RaisePropertyChanged(nameof(this.Feed));
                }
            }
        }

        /// <summary>
        /// Gets or sets the speed.
        /// </summary>
        /// <value>
        /// The speed.
        /// </value>
        public MiviNor.Interface.IFeedAndSpeedRange Speed
        {
            get
            {
                return _speed;
            }

            set
            {
                if (_speed == value)
                {
                    return;
                }

                _speed = value as FeedAndSpeedRange;

                // Mirrors the Feed setter with the same guard and the same SpindleFeed load type,
                // so changing the speed also keeps the user's feed value.
                if (!this.UpdateDataRequested && !this.IsInitializing)
                {
                    this.LoadType = FeedsAndSpeedsLoadType.SpindleFeed;
                    this.UpdateDataAsync();
                    this.RaisePropertyChanged(nameof(this.Speed));
                }
            }
        }

        /// <summary>
        /// Gets or sets the Cutting Diameter
        /// </summary>
        /// <value>
        /// The cutting diameter.
        /// </value>
        public decimal CuttingDiameter { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="IxrivikFeedAndSpeedIndexableThreadMillModel" /> class.
        /// </summary>
        /// <param name="assembly">The assembly.</param>
        /// <param name="unit">The unit.</param>
        /// <param name="feedAndSpeedHelper">The feed and speed helper.</param>
        public IxrivikFeedAndSpeedIndexableThreadMillModel(MiviNor.Interface.IToolAssembly assembly, MiviNor.Enumerations.Constants.Units unit, MiviNor.Interface.IFeedAndSpeedHelper feedAndSpeedHelper)
            : base(assembly, unit, feedAndSpeedHelper)
        {
            // The speed range is marked as reversed in direction, while the feed range gets
            // separate inch and metric decimal places from the helper; the base constructor has
            // already run, so FeedAndSpeedHelper is read through the base class.
            _speed = new FeedAndSpeedRange(unit) { IsDirectionReversed = true };
            _feed = new FeedAndSpeedRange(unit, this.FeedAndSpeedHelper.FeedDecimalPlacesInch, this.FeedAndSpeedHelper.FeedDecimalPlacesMetric);
        }

        #endregion

        /// <summary>
        /// Builds the input from current state: base fields first through
        /// InitializeFeedAndSpeedCalculationInput, then flute count, diameter and the current (not
        /// default) feed and speed values. The flute count is only as fresh as the last
        /// UpdateInputParametersDefaults call and is zero before it.
        /// </summary>
        protected override DataContractsInterfaceFeedAndSpeed.IFeedAndSpeedCalculationInput GetFeedAndSpeedCalculationInput()
        {
            // The solid-thread-mill input type is built here, and RestorePersistedDefaults casts
            // saved data back to the same interface, so the two must stay in step.
            DataContractsInterfaceFeedAndSpeed.IFeedAndSpeedCalculationInputForSolidThreadMill returningValue = new DataContractsImplementation.FeedAndSpeed.FeedAndSpeedCalculationInputForSolidThreadMill();
            InitializeFeedAndSpeedCalculationInput(returningValue);

            returningValue.NumOfFlutes = this._numberOfFlutes;
            returningValue.CuttingDiameter = this.CuttingDiameter;
            returningValue.CuttingSpeed = this.Speed.Value;
            returningValue.Feed = this.Feed.Value;
            
            return returningValue;
        }
        #region Public method
        /// <summary>
        /// Resets the model.
        /// </summary>
        public override void ResetModel()
        {
            // The base reset runs first, and clearing Info afterwards makes
            // UpdateInformationFromRecalculation return early until UpdateDataResults stores new
            // information.
            base.ResetModel();

            this.Info = null;
            this.ClearAllResults();
        }

        /// <summary>
        /// Updates the data results.
        /// </summary>
        /// <param name="information">The information.</param>
        /// <exception cref="System.ArgumentNullException">information</exception>
        public override void UpdateDataResults(DataContractsInterfaceFeedAndSpeed.IFeedAndSpeedInfo information)
        {
            // Both the info object and its property collection are required, and either being null
            // throws ArgumentNullException naming the information parameter.
            if (information == null ||
                information.ObjectPropertyValues == null)
            {
                throw new ArgumentNullException(nameof(information));
            }

            // Materialised once so the lookups below share one list; every element must be an
            // IObjectPropertyValueExtended, or Cast throws InvalidCastException while building the
            // list.
            var infoProps = information.ObjectPropertyValues.Cast<MiviNor.Interface.IObjectPropertyValueExtended>().ToList();



            //Updating Cutting Diameter
            this.CuttingDiameter = this.GetDecimalValueByPropertyColumnName(CommonInfrastructureProperty.FixedProperties.CuttingDiameter, infoProps);



            // Update Feed default values
            MiviNor.Interface.IPropertyUnitAndCallout feedUnitAndCallourCutDepthBaseMaterial = this.GetPropertyUnitAndCallout(CommonInfrastructureProperty.FixedProperties.FeedPerToothGeneral, infoProps);

            // Whatever the variable names say, these three values are the general, light and heavy
            // feed per tooth, and the unit and callout come only from the general column.
            decimal feedDefaultCutDepthBaseMaterial = this.GetDecimalValueByPropertyColumnName(CommonInfrastructureProperty.FixedProperties.FeedPerToothGeneral, infoProps);
            decimal feedDefaultCutDepthSideMaterial = this.GetDecimalValueByPropertyColumnName(CommonInfrastructureProperty.FixedProperties.FeedPerToothLight, infoProps);
            decimal feedDefaultCutDepthTwoPointMaterial = this.GetDecimalValueByPropertyColumnName(CommonInfrastructureProperty.FixedProperties.FeedPerToothHeavy, infoProps);

            // Values are passed in the order light, heavy, general, followed by the general
            // callout; the speed range below receives its values in the same order.
            this.Feed.UpdateDefaultInformation(this.Unit, feedDefaultCutDepthSideMaterial, feedDefaultCutDepthTwoPointMaterial, feedDefaultCutDepthBaseMaterial, feedUnitAndCallourCutDepthBaseMaterial, true);



            // Update speed defaults
            MiviNor.Interface.IPropertyUnitAndCallout speedUnitAndCalloutCutDepthBaseMaterial = this.GetPropertyUnitAndCallout(CommonInfrastructureProperty.FixedProperties.CuttingSpeedGeneral, infoProps);

            // Cutting speed follows the same pattern: general, light and heavy columns are read,
            // with the callout taken from the general column.
            decimal speedDefaultCutDepthBaseMaterial = this.GetDecimalValueByPropertyColumnName(CommonInfrastructureProperty.FixedProperties.CuttingSpeedGeneral, infoProps);
            decimal speedDefaultCutDepthSideMaterial = this.GetDecimalValueByPropertyColumnName(CommonInfrastructureProperty.FixedProperties.CuttingSpeedLight, infoProps);
            decimal speedDefaultCutDepthTwoPointMaterial = this.GetDecimalValueByPropertyColumnName(CommonInfrastructureProperty.FixedProperties.CuttingSpeedHeavy, infoProps);

            this.Speed.UpdateDefaultInformation(this.Unit, speedDefaultCutDepthSideMaterial, speedDefaultCutDepthTwoPointMaterial, speedDefaultCutDepthBaseMaterial, speedUnitAndCalloutCutDepthBaseMaterial, true);

            // Info is assigned only after the defaults are applied, so if anything above throws,
            // the previous Info stays in place.
            this.UpdateInputParametersDefaults(information);
            this.Info = information;
        }

        /// <summary>
        /// Broadcasts the unit change.
        /// </summary>
        protected override void BroadcastUnitChange()
        {
            // Base notification runs first, then both ranges receive the new unit.
            base.BroadcastUnitChange();

            if (this.Speed != null)
            {
                this.Speed.Unit = this.Unit;
            }

            if (this.Feed != null)
            {
                this.Feed.Unit = this.Unit;
            }
        }
        #endregion

        #region Private method

        /// <summary>
        /// Assigns the input parameter defaults.
        /// </summary>
        /// <param name="info">The information.</param>
        private void UpdateInputParametersDefaults(DataContractsInterfaceFeedAndSpeed.IFeedAndSpeedInfo info)
        {
            // A null info leaves flute count, recommendations and defaults unchanged and raises no
            // notifications; the property collection is not checked here because UpdateDataResults
            // has already rejected a null one.
            if (info == null)
            {
                return;
            }

            var factors = info.ObjectPropertyValues.Cast<MiviNor.Interface.IObjectPropertyValueExtended>().ToList();
            // Convert.ToInt16 rounds the decimal to the nearest integer, with halves going to even
            // (2.5 becomes 2, 3.5 becomes 4), and throws OverflowException outside the Int16
            // range.
            this._numberOfFlutes = Convert.ToInt16(this.GetDecimalValueByPropertyColumnName(CommonInfrastructureProperty.FixedProperties.NoOfEffectiveCuttingEdge, factors));

            // Each style sets both the recommendation later read by RebuildResultsFromData and the
            // range's Default; a style not listed here leaves the previous recommendation and
            // Default in place.
            var defaults = this.GetDefaults();
            switch (defaults.DefaultCuttingSpeedMachiningStyle)
            {
                case MiviNor.Enumerations.Constants.MachiningStyle.Light:
                    _speedRecommendation = MiviNor.Enumerations.Constants.FeedsAndSpeedsRecommendation.Light;
                    this.Speed.Default = this.GetFeedSpeedInfoValue(factors, CommonInfrastructureProperty.FixedProperties.CuttingSpeedLight);
                    break;
                case MiviNor.Enumerations.Constants.MachiningStyle.General:
                    _speedRecommendation = MiviNor.Enumerations.Constants.FeedsAndSpeedsRecommendation.General;
                    this.Speed.Default = this.GetFeedSpeedInfoValue(factors, CommonInfrastructureProperty.FixedProperties.CuttingSpeedGeneral);
                    break;
                case MiviNor.Enumerations.Constants.MachiningStyle.Heavy:
                    _speedRecommendation = MiviNor.Enumerations.Constants.FeedsAndSpeedsRecommendation.Heavy;
                    this.Speed.Default = this.GetFeedSpeedInfoValue(factors, CommonInfrastructureProperty.FixedProperties.CuttingSpeedHeavy);
                    break;
            }

            // Feed follows the feed-per-tooth style independently of speed, so feed can be Heavy
            // while speed is Light.
            switch (defaults.DefaultFeedPerToothMachiningStyle)
            {
                case MiviNor.Enumerations.Constants.MachiningStyle.Light:
                    _feedRecommendation = MiviNor.Enumerations.Constants.FeedsAndSpeedsRecommendation.Light;
                    this.Feed.Default = this.GetFeedSpeedInfoValue(factors, CommonInfrastructureProperty.FixedProperties.FeedPerToothLight);
                    break;
                case MiviNor.Enumerations.Constants.MachiningStyle.General:
                    _feedRecommendation = MiviNor.Enumerations.Constants.FeedsAndSpeedsRecommendation.General;
                    this.Feed.Default = this.GetFeedSpeedInfoValue(factors, CommonInfrastructureProperty.FixedProperties.FeedPerToothGeneral);
                    break;
                case MiviNor.Enumerations.Constants.MachiningStyle.Heavy:
                    _feedRecommendation = MiviNor.Enumerations.Constants.FeedsAndSpeedsRecommendation.Heavy;
                    this.Feed.Default = this.GetFeedSpeedInfoValue(factors, CommonInfrastructureProperty.FixedProperties.FeedPerToothHeavy);
                    break;
            }

            // Only Default has changed so far, and LoadType decides whether Value follows.
            // RemoveHolderAssembly copies defaults only when there is no saved data, so restored
            // values survive, while SelectOtherNode always copies them. Any other load type, such
            // as SpindleFeed from the setters, keeps the current values.
            if (this.LoadType == FeedsAndSpeedsLoadType.RemoveHolderAssembly)
            {
                if (!this.HasSavedData)
                {
                    // These writes go to the range's Value, not through the Feed and Speed
                    // setters, so they start no further update.
                    this.Feed.Value = this.Feed.Default;
                    this.Speed.Value = this.Speed.Default;
                }
            }
            else if (this.LoadType == FeedsAndSpeedsLoadType.SelectOtherNode)
            {
                this.Feed.Value = this.Feed.Default;
                this.Speed.Value = this.Speed.Default;
            }

            // Raised on every call with non-null info, whichever branch ran.
            this.RaisePropertyChanged(nameof(this.Feed));
            this.RaisePropertyChanged(nameof(this.Speed));
        }

        /// <summary>
        /// Updates the information from recalculation.
        /// </summary>
        /// <param name="information">The information.</param>
        public override void UpdateInformationFromRecalculation(DataContractsInterfaceFeedAndSpeed.IFeedAndSpeedInfo information)
        {
            // Returns early unless a previous UpdateDataResults stored Info and the recalculated
            // information has properties, so after ResetModel this does nothing.
            if (this.Info == null ||
                information == null ||
                information.ObjectPropertyValues == null)
            {
                return;
            }

            var infoProps = information.ObjectPropertyValues.Cast<MiviNor.Interface.IObjectPropertyValueExtended>().ToList();
            var currentProps = this.Info.ObjectPropertyValues.Cast<MiviNor.Interface.IObjectPropertyValueExtended>().ToList();

            // Only flute count, general feed per tooth and the default advance are copied into the
            // stored properties. Column names match ignoring case, and FirstOrDefault yields null
            // for a column the recalculation lacks.
            UpdateInfoProperty(CommonInfrastructureProperty.FixedProperties.NoOfEffectiveCuttingEdge, infoProps.FirstOrDefault(p => p.Info.ColumnName.Equals(CommonInfrastructureProperty.FixedProperties.NoOfEffectiveCuttingEdge, StringComparison.OrdinalIgnoreCase)), currentProps);
            UpdateInfoProperty(CommonInfrastructureProperty.FixedProperties.FeedPerToothGeneral, infoProps.FirstOrDefault(p => p.Info.ColumnName.Equals(CommonInfrastructureProperty.FixedProperties.FeedPerToothGeneral, StringComparison.OrdinalIgnoreCase)), currentProps);
            UpdateInfoProperty(CommonInfrastructureProperty.FixedProperties.AdvanceDefault, infoProps.FirstOrDefault(p => p.Info.ColumnName.Equals(CommonInfrastructureProperty.FixedProperties.AdvanceDefault, StringComparison.OrdinalIgnoreCase)), currentProps);
        }

        /// <summary>
        /// Sets the default parameters.
        /// </summary>
        /// <param name="defaults">The defaults.</param>
        public override void SetDefaultParameters(MiviNor.DataContractsInterface.FeedAndSpeed.IFeedAndSpeedDefaults defaults)
        {
        }

        /// <summary>
        /// Restores the persisted defaults.
        /// </summary>
        /// <param name="savedData">The saved data.</param>
        public override void RestorePersistedDefaults(DataContractsInterfaceFeedAndSpeed.IFeedAndSpeedCalculationInput savedData)
        {

            // Nothing is restored for null saved data or for data that is not the
            // solid-thread-mill input type built by GetFeedAndSpeedCalculationInput.
            if (savedData == null)
            {
                return;
            }

            var castData = savedData as DataContractsInterfaceFeedAndSpeed.IFeedAndSpeedCalculationInputForSolidThreadMill;

            if (castData == null)
            {
                return;
            }

            // Only these two values are restored, written to the ranges directly so no
            // recalculation starts; defaults, flute count and diameter are untouched.
            this.Speed.Value = castData.CuttingSpeed;
            this.Feed.Value = castData.Feed;
        }

        /// <summary>
        /// Recalculates the full feeds speeds (Spindle, Feed table and Spindle Ramp No Load).
        /// </summary>
        public void RecalculateFullFeedsSpeeds()
        {
            // Ignored while an update is already requested; SelectOtherNode is the load type under
            // which UpdateInputParametersDefaults resets feed and speed to their defaults.
            if (!this.UpdateDataRequested)
            {
                this.LoadType = FeedsAndSpeedsLoadType.SelectOtherNode;
                this.UpdateDataAsync();
            }
        }

        /// <summary>
        /// Recalculates the partial feeds speeds (Spindle only).
        /// </summary>
        public void RecalculatePartialFeedsSpeeds()
        {
            // Uses the same guard, but SpindleFeed keeps the current feed and speed values when
            // defaults are handled.
            if (!this.UpdateDataRequested)
            {
                this.LoadType = FeedsAndSpeedsLoadType.SpindleFeed;
                this.UpdateDataAsync();
            }
        }

        /// <summary>
        /// Rebuilds the results from data.
        /// </summary>
        /// <param name="props">The props.</param>
        /// <param name="isDefault">if set to <c>true</c> [is default].</param>
        public override void RebuildResultsFromData(IEnumerable<MiviNor.Interface.IObjectPropertyValueExtended> props, bool isDefault)
        {
            // Copies the sequence into a list once so it can be searched several times below.
            var properties = new List<MiviNor.Interface.IObjectPropertyValueExtended>(props);

            // With isDefault, the entries come from the recommendations last set by
            // UpdateInputParametersDefaults, which are General feed and Light speed before it
            // first runs. Each range's Title is taken from the matching user input text.
            if (isDefault)
            {
                string feedEntry = this.FeedAndSpeedHelper.GetFeedPerToothEntryByRecommendation(this._feedRecommendation);
                string speedEntry = this.FeedAndSpeedHelper.GetSpeedEntryByRecommendation(this._speedRecommendation);

                this.SetFeedResultProperty(feedEntry, properties);
                this.SetFeedResultProperty(speedEntry, properties);

                this._feed.Title = this.GetUserInputText(properties, feedEntry);
                this._speed.Title = this.GetUserInputText(properties, speedEntry);
            }
            else
            {
                // Otherwise the user's current feed and speed values are written as results, under
                // the feed-per-tooth column and the literal key Speed.
                this.UpdateFeedResultValue(CommonInfrastructureProperty.FixedProperties.FeedPerTooth, this._feed.Value);
                this.UpdateFeedResultValue("Speed", this.Speed.Value);
            }

            // These three results are set in both branches.
            this.SetFeedResultProperty(CommonInfrastructureProperty.FixedProperties.AdvanceDefault, properties);
            this.SetFeedResultProperty(CommonInfrastructureProperty.FixedProperties.NoOfEffectiveCuttingEdge, properties);
            this.SetFeedResultProperty(CommonInfrastructureProperty.FixedProperties.SpindleSpeedDefault, properties);
        }

        #endregion
    }
}
