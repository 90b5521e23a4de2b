/*
 * Models turning feeds and speeds for one tool assembly, keeping a feed range and an axial
 * depth-of-cut range. GetFeedAndSpeedCalculationInput packs those ranges, with workpiece diameter,
 * speed and Rx, into a turning calculation input. UpdateDataResults reads limits and defaults from
 * returned property values, then UpdateInputParametersDefaults decides by LoadType whether the
 * user's values are replaced by those defaults. Setting Feed or DepthOfCut outside an update or
 * initialization sets LoadType to UpdateRPMFeed and starts an asynchronous recalculation.
 * RebuildResultsFromData fills the feed, MRR, power, torque and surface finish results.
 */
using MiviNor.Common.Core;
using MiviNor.Common.DrateDex.Property;
using Property = MiviNor.Common.DrateDex.Property;
using MiviNor.DataContracts.FeedAndSpeed;
using MiviNor.DataContractsInterface.FeedAndSpeed;
using MiviNor.Enumerations.Constants;
using MiviNor.Interface;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MiviNor.Data.FeedAndSpeed.Ixrivik
{
    public class IxrivikFeedAndSpeedTurningModel : FeedAndSpeedTurningModelBase, IFeedAndSpeedTurningModel
    {
        /// <summary>
        /// Backing ranges for DepthOfCut and Feed. The setters store incoming values with an
        /// as-cast, so an IFeedAndSpeedRange that is not a FeedAndSpeedRange is stored as null.
        /// RestorePersistedDefaults writes Value on these fields directly.
        /// </summary>
        private FeedAndSpeedRange _depthOfCut;
        private FeedAndSpeedRange _feed;

        /// <summary>
        /// Gets or sets the depth of cut.
        /// </summary>
        /// <value>The depth of cut.</value>
        public IFeedAndSpeedRange DepthOfCut
        {
            get { return _depthOfCut; }
            set
            {
                // This is a reference comparison. Assigning the same range object does nothing,
                // while a different object holding equal values still goes through the update
                // below.
                if (_depthOfCut == value)
                {
                    return;
                }

                _depthOfCut = value as FeedAndSpeedRange;
                // While a data update is already requested or the model is initializing, the new
                // range is stored silently. Otherwise an RPM and feed recalculation is started,
                // and only then is the change raised.
                if (!UpdateDataRequested && !(IsInitializing))
                {
                    LoadType = Enumerations.Constants.FeedsAndSpeedsLoadType.UpdateRPMFeed;
                    UpdateDataAsync();
                    RaisePropertyChanged("DepthOfCut");
                }
            }
        }

        /// <summary>
        /// Gets or sets the feed.
        /// </summary>
        /// <value>The feed.</value>
        public IFeedAndSpeedRange Feed
        {
            get { return _feed; }
            set
            {
                if (_feed == value)
                {
                    return;
                }

                // Same rules as DepthOfCut: reference check, as-cast, and a recalculation only
                // outside a pending update or initialization.
                _feed = value as FeedAndSpeedRange;
                if (!UpdateDataRequested && !(IsInitializing))
                {
                    LoadType = Enumerations.Constants.FeedsAndSpeedsLoadType.UpdateRPMFeed;
                    UpdateDataAsync();
                    RaisePropertyChanged("Feed");
                }
            }
        }

        #region Constructors

        public IxrivikFeedAndSpeedTurningModel(IToolAssembly assembly, Units unit, IFeedAndSpeedHelper feedAndSpeedHelper) :
            base(assembly, unit, feedAndSpeedHelper)
        {
            // Feed gets its inch and metric decimal places from the helper, while depth of cut
            // uses the range's own default precision.
            _feed = new FeedAndSpeedRange(unit, FeedAndSpeedHelper.FeedDecimalPlacesInch, FeedAndSpeedHelper.FeedDecimalPlacesMetric);
            _depthOfCut = new FeedAndSpeedRange(unit);
        }

        #endregion

        protected override IFeedAndSpeedCalculationInput GetFeedAndSpeedCalculationInput()
        {
            IFeedAndSpeedCalculationInputForTurning calculationInput = new FeedAndSpeedCalculationInputForTurning();
            InitializeFeedAndSpeedCalculationInput(calculationInput);
            // All values are read at call time, so Feed and DepthOfCut must be non-null here; Rx
            // is passed through as the base model holds it.
            calculationInput.FeatureDiameter = WorkpieceDiameter;
            calculationInput.AxialDepthOfCut = DepthOfCut.Value;
            calculationInput.CuttingSpeed = Speed.Value;
            calculationInput.Feed = Feed.Value;

            calculationInput.Rx = Rx;

            return calculationInput;
        }

        public override void UpdateDataResults(IFeedAndSpeedInfo information)
        {
            // Base handling runs first. The check that follows throws ArgumentNullException for a
            // missing information object or a missing property list.
            base.UpdateDataResults(information);

            if (information == null || information.ObjectPropertyValues == null)
            {
                throw new ArgumentNullException("information");
            }

            IList<IObjectPropertyValueExtended> props = information.ObjectPropertyValues.Cast<IObjectPropertyValueExtended>().ToList();
            IPropertyUnitAndCallout advanceLightUnitDisplay = GetPropertyUnitAndCallout(Property.FixedProperties.AdvanceLight, props);

            // Extract feed information
            var defaultFeed = GetDecimalValueByPropertyColumnName(Property.FixedProperties.AdvanceDefault, props);
            // AdvanceLight is passed as the high feed and AdvanceHeavy as the low feed, ahead of
            // the default. The AdvanceLight unit and callout label the range.
            var highFeed = GetDecimalValueByPropertyColumnName(Property.FixedProperties.AdvanceLight, props);
            var lowFeed = GetDecimalValueByPropertyColumnName(Property.FixedProperties.AdvanceHeavy, props);
            Feed.UpdateDefaultInformation(Unit, highFeed, lowFeed, defaultFeed, advanceLightUnitDisplay, true);

            // Extract depth of cut information
            var defaultDepth = GetDecimalValueByPropertyColumnName(Property.FixedProperties.AxialDocMin, props);
            // Depth of cut is passed as AxialDocMin first and AxialDocMax second, followed by the
            // default, with no unit callout.
            var highDepthOfCut = GetDecimalValueByPropertyColumnName(Property.FixedProperties.AxialDocMax, props);
            var depthOfCutDefaultData = GetDecimalValueByPropertyColumnName(Property.FixedProperties.AxialDocDefault, props);
            // A zero default falls back to the maximum. For example, with min 0.5, max 3 and
            // default 0, the range default becomes 3.
            if (depthOfCutDefaultData == 0.0M)
            {
                depthOfCutDefaultData = highDepthOfCut;
            }
            DepthOfCut.UpdateDefaultInformation(Unit, defaultDepth, highDepthOfCut, depthOfCutDefaultData, null, true);

            // Update input parameters according to default values
            UpdateInputParametersDefaults(information);

            // Info is stored only after defaults are applied; UpdateInformationFromRecalculation
            // does nothing until it is set.
            Info = information;
        }

        protected override void BroadcastUnitChange()
        {
            // After the base broadcast, both ranges receive the current Unit. The null checks
            // cover ranges left null by the setters' as-cast.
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

        /// <summary>
        /// Updates necessary input parameters as per the defaults, as well as updates
        /// the result set text boxes with defaults
        /// </summary>
        protected override void UpdateInputParametersDefaults(IFeedAndSpeedInfo info)
        {
            base.UpdateInputParametersDefaults(info);

            if (info == null)
            {
                return;
            }

            // Only InitialLoad and ApplyDefaults change the values. Any other LoadType, such as
            // the UpdateRPMFeed set by the setters, keeps what the user entered.
            switch (LoadType)
            {
                case FeedsAndSpeedsLoadType.InitialLoad:
                    {
                        // On a first load without saved data, both values take their defaults.
                        // With saved data the restored values stay, except that a zero depth of
                        // cut is still replaced by its default below.
                        if (!HasSavedData)
                        {
                            Feed.Value = Feed.Default;
                            DepthOfCut.Value = DepthOfCut.Default;
                        }

                        if (DepthOfCut.Value == 0.0M)
                        {
                            DepthOfCut.Value = DepthOfCut.Default;
                        }
                        break;
                    }
                case FeedsAndSpeedsLoadType.ApplyDefaults:
                    {
                        Feed.Value = Feed.Default;
                        DepthOfCut.Value = DepthOfCut.Default;
                        break;
                    }
            }

            // Both changes are raised for every LoadType, even when nothing was reassigned.
            RaisePropertyChanged("Feed");
            RaisePropertyChanged("DepthOfCut");
        }

        /// <summary>
        /// Updates the info properties object based on properties obtained from recalculation.
        /// </summary>
        /// <param name="information">The calculation results from recalculation</param>
        public override void UpdateInformationFromRecalculation(IFeedAndSpeedInfo information)
        {
            if (Info == null || information == null || information.ObjectPropertyValues == null)
            {
                return;
            }

            IList<IObjectPropertyValueExtended> newPropertyValues = information.ObjectPropertyValues.Cast<IObjectPropertyValueExtended>().ToList();
            IList<IObjectPropertyValueExtended> existingPropertyValues = Info.ObjectPropertyValues.Cast<IObjectPropertyValueExtended>().ToList();

            // Only the AdvanceDefault result is merged into the stored Info. The column match
            // ignores case, and FirstOrDefault passes null when the new results lack that column.
            UpdateInfoProperty(Property.FixedProperties.AdvanceDefault, newPropertyValues.FirstOrDefault(p => p.Info.ColumnName.Equals(Property.FixedProperties.AdvanceDefault, StringComparison.OrdinalIgnoreCase)), existingPropertyValues);
        }

        /// <summary>
        /// Sets the default parameters.
        /// </summary>
        /// <param name="defaults">The parameter defaults.</param>
        public override void SetDefaultParameters(IFeedAndSpeedDefaults defaults)
        {
        }

        public override void RestorePersistedDefaults(IFeedAndSpeedCalculationInput savedData)
        {
            // Values are written to the backing fields rather than through Feed and DepthOfCut, so
            // restoring starts no recalculation and raises no change. Saved input of any other
            // type is ignored.
            base.RestorePersistedDefaults(savedData);
            if (savedData == null)
            {
                return;
            }

            IFeedAndSpeedCalculationInputForTurning input = savedData as IFeedAndSpeedCalculationInputForTurning;
            if (input == null)
            {
                return;
            }

            _depthOfCut.Value = input.AxialDepthOfCut;
            _feed.Value = input.Feed;
        }

        public override void RebuildResultsFromData(IEnumerable<IObjectPropertyValueExtended> props, bool isDefault)
        {
            base.RebuildResultsFromData(props, isDefault);

            List<IObjectPropertyValueExtended> propertyValues = new List<IObjectPropertyValueExtended>(props);

            // With defaults, the feed result and its title come from the AdvanceDefault property.
            // Otherwise the user's current feed is written into the Advance result.
            if (isDefault)
            {
                // Feed
                string name = Property.FixedProperties.AdvanceDefault.ToString();
                SetFeedResultProperty(name, propertyValues);
                _feed.Title = GetUserInputText(propertyValues, name);
            }
            else
            {
                UpdateFeedResultValue("Advance", Feed.Value);
            }

            //MRR
            SetFeedResultProperty(Property.FixedProperties.MRRDefault, propertyValues);

            //Power At tool
            SetFeedResultProperty("PowerAtTool", propertyValues);

            //Torque At Tool
            SetFeedResultProperty("TorqueAtTool", propertyValues);

            //Surface Finish
            SetFeedResultProperty(Property.FixedProperties.TurningSurfaceFinish, propertyValues);
        }
    }
}
