/*
 * Keeps the feed and axial depth-of-cut ranges for a rotating boring tool on top of the turning
 * base model, and turns them into a turning calculation input. When a caller assigns Feed or
 * DepthOfCut outside initialization and while no update is pending, the model switches LoadType to
 * Recalculate and starts an asynchronous update. UpdateDataResults loads the light, heavy and
 * default feed and the axial depth-of-cut limits from the returned property values into the
 * ranges. UpdateInputParametersDefaults then picks the working values according to LoadType, while
 * RestorePersistedDefaults writes saved values straight into the fields.
 */
using MiviNor.DataContractsInterface.FeedAndSpeed;
using MiviNor.Common.DrateDex.Property;
using MiviNor.DataContracts.FeedAndSpeed;
using MiviNor.Enumerations.Constants;
using MiviNor.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using FixedProperties = MiviNor.Common.DrateDex.Property.FixedProperties;

namespace MiviNor.Data.FeedAndSpeed
{
    /// <summary>
    /// Class FeedAndSpeedRotatingBoringModel.
    /// </summary>
    /// <seealso cref="MiviNor.Data.FeedAndSpeed.FeedAndSpeedTurningModelBase" />
    /// <seealso cref="MiviNor.Interface.IFeedAndSpeedRotatingBoringModel" />
    public class FeedAndSpeedRotatingBoringModel : FeedAndSpeedTurningModelBase, IFeedAndSpeedRotatingBoringModel
    {
        #region Fields


        private FeedAndSpeedRange _depthOfCut;
        private FeedAndSpeedRange _feed;

        #endregion

        #region Properties

        #region IFeedAndSpeedRotatingBoringModel

        /// <summary>
        /// Gets the depth of cut.
        /// </summary>
        /// <value>The depth of cut.</value>
        public IFeedAndSpeedRange DepthOfCut
        {
            get { return _depthOfCut; }
            set
            {
                // The check compares references only. The cast with as stores null when the value
                // is some other IFeedAndSpeedRange implementation.
                if (_depthOfCut == value) return;
                _depthOfCut = value as FeedAndSpeedRange;
                // During initialization, or while an update is already requested, the new range is
                // only stored: no recalculation starts and no change notification is raised.
                if (UpdateDataRequested == false && IsInitializing == false)
                {
                    LoadType = FeedsAndSpeedsLoadType.Recalculate;
                    // The update is started before the notification, so listeners hear of the
                    // change after recalculation has been requested.
                    UpdateDataAsync();
                    RaisePropertyChanged("DepthOfCut");
                }
            }
        }

        /// <summary>
        /// Gets the feed.
        /// </summary>
        /// <value>The feed.</value>
        public IFeedAndSpeedRange Feed
        {
            get { return this._feed; }
            set
            {
                if (this._feed == value) return;
                this._feed = value as FeedAndSpeedRange;
                if (this.UpdateDataRequested == false && IsInitializing == false)
                {
                    LoadType = FeedsAndSpeedsLoadType.Recalculate;
                    UpdateDataAsync();
                    RaisePropertyChanged("Feed");
                }
            }
        }

        #endregion

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="FeedAndSpeedRotatingBoringModel" /> class.
        /// </summary>
        /// <param name="assembly">The assembly.</param>
        /// <param name="unit">The unit.</param>
        /// <param name="feedAndSpeedHelper">The feed and speed helper.</param>
        public FeedAndSpeedRotatingBoringModel(IToolAssembly assembly, Units unit, IFeedAndSpeedHelper feedAndSpeedHelper)
            : base(assembly, unit, feedAndSpeedHelper)
        {
            // Feed gets separate inch and metric decimal places from the helper, while depth of
            // cut is built with the unit alone.
            this._feed = new FeedAndSpeedRange(unit, this.FeedAndSpeedHelper.FeedDecimalPlacesInch, this.FeedAndSpeedHelper.FeedDecimalPlacesMetric);
            this._depthOfCut = new FeedAndSpeedRange(unit);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets the feed and speed calculation input.
        /// </summary>
        /// <returns>IFeedAndSpeedCalculationInput.</returns>
        protected override IFeedAndSpeedCalculationInput GetFeedAndSpeedCalculationInput()
        {
            // The base initializer fills the shared fields first. This override then adds the
            // boring-specific values, using WorkpieceDiameter as the feature diameter.
            IFeedAndSpeedCalculationInputForTurning result = new FeedAndSpeedCalculationInputForTurning();
            InitializeFeedAndSpeedCalculationInput(result);
            result.CuttingSpeed = Speed.Value;
            result.Feed = Feed.Value;
            result.AxialDepthOfCut = DepthOfCut.Value;
            result.FeatureDiameter = WorkpieceDiameter;
            result.Rx = Rx;
            return result;
        }

        /// <summary>
        /// Updates the data results.
        /// </summary>
        /// <param name="information">The information.</param>
        public override void UpdateDataResults(IFeedAndSpeedInfo information)
        {
            // The base update runs before the null check, so base code sees the information even
            // when it is null. The throw follows only afterwards.
            base.UpdateDataResults(information);
            if (information == null || information.ObjectPropertyValues == null)
                throw new ArgumentNullException("information");
            // Cast throws InvalidCastException if any property value does not implement
            // IObjectPropertyValueExtended.
            IList<IObjectPropertyValueExtended> propList = information.ObjectPropertyValues.Cast<IObjectPropertyValueExtended>().ToList();
            var feedDefaultPropUnitCallout = GetPropertyUnitAndCallout(FixedProperties.AdvanceDefault, propList);
            decimal feedDefaultValue = GetDecimalValueByPropertyColumnName(FixedProperties.AdvanceDefault, propList);
            // The light feed becomes the range minimum and the heavy feed the maximum. The unit
            // and callout come from the default feed property.
            decimal feedMinValue = GetDecimalValueByPropertyColumnName(FixedProperties.AdvanceLight, propList);
            decimal feedMaxValue = GetDecimalValueByPropertyColumnName(FixedProperties.AdvanceHeavy, propList);
            this.Feed.UpdateDefaultInformation(Unit, feedMinValue, feedMaxValue, feedDefaultValue, feedDefaultPropUnitCallout, true);
            decimal minDocValue = GetDecimalValueByPropertyColumnName(FixedProperties.AxialDocMin, propList);
            decimal maxDocValue = GetDecimalValueByPropertyColumnName(FixedProperties.AxialDocMax, propList);
            // The default depth of cut is the maximum, not a midpoint. For example, min 0.5 and
            // max 2.0 give a default of 2.0. No unit callout is passed for this range.
            decimal defDocValue = maxDocValue;
            this.DepthOfCut.UpdateDefaultInformation(Unit, minDocValue, maxDocValue, defDocValue, null, true);
            // Defaults are applied before Info is replaced, so UpdateInputParametersDefaults runs
            // while Info still holds the previous value.
            UpdateInputParametersDefaults(information);
            this.Info = information;
        }

        /// <summary>
        /// Updates the information from recalculation.
        /// </summary>
        /// <param name="information">The information.</param>
        public override void UpdateInformationFromRecalculation(IFeedAndSpeedInfo information)
        {
            // Recalculation results are ignored until a first full load has set Info.
            if (Info == null || information == null || information.ObjectPropertyValues == null)
                return;
            var props = information.ObjectPropertyValues.Cast<IObjectPropertyValueExtended>().ToList();
            var currInfo = Info.ObjectPropertyValues.Cast<IObjectPropertyValueExtended>().ToList();
            // Only the AdvanceDefault value is carried into the current info, matched by column
            // name ignoring case. Other recalculated properties are not copied here.
            UpdateInfoProperty(FixedProperties.AdvanceDefault, props.FirstOrDefault(p => p.Info.ColumnName.Equals(FixedProperties.AdvanceDefault, StringComparison.OrdinalIgnoreCase)), currInfo);
        }

        /// <summary>
        /// Sets the default parameters.
        /// </summary>
        /// <param name="defaults">The defaults.</param>
        public override void SetDefaultParameters(IFeedAndSpeedDefaults defaults)
        {
        }

        /// <summary>
        /// Restores the persisted defaults.
        /// </summary>
        /// <param name="savedData">The saved data.</param>
        public override void RestorePersistedDefaults(IFeedAndSpeedCalculationInput savedData)
        {
            base.RestorePersistedDefaults(savedData);
            // The base restore has already run, even for null data. Only turning inputs supply
            // feed and depth of cut.
            if (savedData == null) return;
            IFeedAndSpeedCalculationInputForTurning turningSavedData = savedData as IFeedAndSpeedCalculationInputForTurning;
            if (turningSavedData == null)
                return;
            // Writing the fields' Value directly bypasses the property setters, so restoring saved
            // values starts no recalculation.
            this._depthOfCut.Value = turningSavedData.AxialDepthOfCut;
            this._feed.Value = turningSavedData.Feed;
        }

        /// <summary>
        /// Rebuilds the results from data.
        /// </summary>
        /// <param name="props">The props.</param>
        /// <param name="isDefault">if set to <c>true</c> [is default].</param>
        public override void RebuildResultsFromData(IEnumerable<IObjectPropertyValueExtended> props, bool isDefault)
        {
            base.RebuildResultsFromData(props, isDefault);
            List<IObjectPropertyValueExtended> propList = new List<IObjectPropertyValueExtended>(props);
            // For default results, the feed result and its title come from the AdvanceDefault
            // property. Otherwise the displayed Advance result is overwritten with the user's
            // current Feed value.
            if (isDefault)
            {
                string advanceDefault = FixedProperties.AdvanceDefault.ToString();
                SetFeedResultProperty(advanceDefault, propList);
                _feed.Title = GetUserInputText(propList, advanceDefault);
            }
            else
                UpdateFeedResultValue("Advance", Feed.Value);

            // These results are refreshed in both cases: removal rate, power and torque at the
            // tool, and surface finish.
            SetFeedResultProperty(FixedProperties.MRRDefault, propList);
            SetFeedResultProperty("PowerAtTool", propList);
            SetFeedResultProperty("TorqueAtTool", propList);
            SetFeedResultProperty(FixedProperties.TurningSurfaceFinish, propList);
        }

        /// <summary>
        /// Broadcasts the unit change.
        /// </summary>
        protected override void BroadcastUnitChange()
        {
            base.BroadcastUnitChange();
            // After the base handles the unit change, it is pushed into both ranges so their
            // values follow the same unit.
            if (Feed != null) Feed.Unit = Unit;
            if (DepthOfCut != null) DepthOfCut.Unit = Unit;
        }

        /// <summary>
        /// Updates the input parameters defaults.
        /// </summary>
        /// <param name="info">The information.</param>
        protected override void UpdateInputParametersDefaults(IFeedAndSpeedInfo info)
        {
            base.UpdateInputParametersDefaults(info);
            if (info == null) return;
            // Load resets to defaults only when there is no saved data, so restored values
            // survive. Revert always resets. Recalculate keeps the user's values.
            if (LoadType == FeedsAndSpeedsLoadType.Load)
            {
                if (HasSavedData == false)
                {
                    // Setting Value on the ranges bypasses the model's setters, so resetting to
                    // defaults does not start another update.
                    this.Feed.Value = this.Feed.Default;
                    this.DepthOfCut.Value = this.DepthOfCut.Default;
                }
            }
            else if (LoadType == FeedsAndSpeedsLoadType.Revert)
            {
                this.Feed.Value = this.Feed.Default;
                this.DepthOfCut.Value = this.DepthOfCut.Default;
            }

            // Both notifications are raised unconditionally, so bindings refresh even when no
            // value was changed above.
            RaisePropertyChanged("Feed");
            RaisePropertyChanged("DepthOfCut");
        }
        #endregion
    }
}
