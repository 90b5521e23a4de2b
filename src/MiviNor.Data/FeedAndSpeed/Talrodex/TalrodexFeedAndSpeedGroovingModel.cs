/*
 * Models grooving feeds and speeds. Feed and cutting speed are held as ranges, while depth of cut,
 * cutting diameter and workpiece diameter are plain values; these values plus the coolant choice
 * go into a grooving/cutoff calculation input. UpdateDataResults fills the feed and speed limits
 * from result properties. UpdateInputParametersDefaults then picks defaults, choosing the speed
 * column by the default machining style and, when dry machining is available, by the coolant.
 * _speedRecommendation and _speedDefault carry those choices to RebuildResultsFromData and to the
 * dry-machining speed update.
 */
using MiviNor.Common.Core;
using MiviNor.Common.DrateDex.Property;
using Property = MiviNor.Common.DrateDex.Property;
using MiviNor.DataContracts.FeedAndSpeed;
using MiviNor.DataContractsInterface.FeedAndSpeed;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Pub;
using MiviNor.Interface;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MiviNor.Data.FeedAndSpeed.Talrodex
{
    public class TalrodexFeedAndSpeedGroovingModel : FeedAndSpeedTurningModelBase, IFeedAndSpeedGroovingModel
    {
        #region Data Members

        /// <summary>
        /// Starts at 100 for metric units and 4 otherwise, and is reset to that value whenever
        /// BroadcastUnitChange runs.
        /// </summary>
        private decimal _workpieceDiameter;

        /// <summary>
        /// Advance.
        /// </summary>
        private FeedAndSpeedRange _feed;

        /// <summary>
        /// The speed for the given parameter set.
        /// </summary>
        private FeedAndSpeedRange _speed;
        /// <summary>
        /// Records which machining style chose the speed default, so RebuildResultsFromData can
        /// name the matching speed result. It stays LightCut until one of the three known styles is
        /// seen.
        /// </summary>
        private FeedsAndSpeedsRecommendation _speedRecommendation = FeedsAndSpeedsRecommendation.LightCut;
        /// <summary>
        /// Holds the speed default chosen by machining style, kept before any dry-machining
        /// override replaces Speed.Default.
        /// </summary>
        private decimal _speedDefault;

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the depth of cut.
        /// </summary>
        /// <value>The depth of cut.</value>
        public decimal DepthOfCut { get; set; }

        /// <summary>
        /// Gets the type of application for Grooving.
        /// </summary>
        public FeedSpeedApplicationType ApplicationType
        {
            // Grooving reports no application type or cutting condition; both are always Unknown
            // here, and the setters and lookup tables throw NotSupportedException.
            get { return FeedSpeedApplicationType.Unknown; }
            set { throw new NotSupportedException(); }
        }

        public CuttingCondition CuttingCondition
        {
            get { return CuttingCondition.Unknown; }
            set { throw new NotSupportedException(); }
        }

        public Dictionary<FeedSpeedApplicationType, string> Applications
        {
            get { throw new NotSupportedException(); }
        }

        public Dictionary<CuttingCondition, string> CuttingConditions
        {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Gets or sets diameter of the part in selected units.
        /// </summary>
        /// <value>The diameter of the part.</value>
        public override decimal WorkpieceDiameter
        {
            get { return _workpieceDiameter; }
            set
            {
                // Decimals are compared by value, so re-entering the same diameter does nothing. A
                // new value starts an RPM and feed recalculation, unless an update is pending or
                // the model is initializing, and only then raises the change.
                if (_workpieceDiameter == value)
                {
                    return;
                }

                _workpieceDiameter = value;
                if (!UpdateDataRequested && !(IsInitializing))
                {
                    LoadType = Enumerations.Constants.FeedsAndSpeedsLoadType.UpdateRPMFeed;
                    UpdateDataAsync();
                    RaisePropertyChanged("WorkpieceDiameter");
                }
            }
        }

        public IFeedAndSpeedRange Feed
        {
            get { return _feed; }
            set
            {
                if (_feed == value)
                {
                    return;
                }

                // The as-cast stores null for a range that is not a FeedAndSpeedRange. The Speed
                // setter below follows the same reference check and update rule.
                _feed = value as FeedAndSpeedRange;
                if (!UpdateDataRequested && !(IsInitializing))
                {
                    LoadType = Enumerations.Constants.FeedsAndSpeedsLoadType.UpdateRPMFeed;
                    UpdateDataAsync();
                    RaisePropertyChanged("Feed");
                }
            }
        }

        /// <summary>
        /// Gets or sets the speed.
        /// </summary>
        /// <value>The speed.</value>
        public override IFeedAndSpeedRange Speed
        {
            get { return _speed; }
            set
            {
                if (_speed == value)
                {
                    return;
                }

                _speed = value as FeedAndSpeedRange;
                if (!UpdateDataRequested && !(IsInitializing))
                {
                    LoadType = Enumerations.Constants.FeedsAndSpeedsLoadType.UpdateRPMFeed;
                    UpdateDataAsync();
                    RaisePropertyChanged("Speed");
                }
            }
        }

        /// <summary>
        /// Gets the application category.
        /// </summary>
        public GroovingCutoffApplicationCategory ApplicationCategory => GroovingCutoffApplicationCategory.LowFeed;

        /// <summary>
        /// Gets or sets the cutting diameter.
        /// </summary>
        public decimal CuttingDiameter { get; set; }

        #endregion

        #region Constructors

        public TalrodexFeedAndSpeedGroovingModel(IToolAssembly assembly, Units unit, IFeedAndSpeedHelper feedAndSpeedHelper) :
            base(assembly, unit, feedAndSpeedHelper)
        {
            _feed = new FeedAndSpeedRange(unit, FeedAndSpeedHelper.FeedDecimalPlacesInch, FeedAndSpeedHelper.FeedDecimalPlacesMetric);
            _speed = new FeedAndSpeedRange(unit);

            DepthOfCut = 0.0M;
            // DepthOfCut starts at zero and is later read from AxialDocDefault. The workpiece
            // diameter starts at the unit's default.
            _workpieceDiameter = unit == Units.Metric ? 100 : 4;
        }

        #endregion

        #region Methods/Functions

        /// <summary>
        /// Builds the model calculation input contract.
        /// </summary>
        protected override IFeedAndSpeedCalculationInput GetFeedAndSpeedCalculationInput()
        {
            // The grooving input carries the coolant choice, and the plain DepthOfCut value is
            // sent as the axial depth of cut.
            IFeedAndSpeedCalculationInputForGroovingCutoff calculationInput = new FeedAndSpeedCalculationInputForGroovingCutoff();
            InitializeFeedAndSpeedCalculationInput(calculationInput);

            calculationInput.CuttingSpeed = Speed.Value;
            calculationInput.Feed = Feed.Value;

            calculationInput.AxialDepthOfCut = DepthOfCut;

            calculationInput.FeatureDiameter = WorkpieceDiameter;
            calculationInput.DryMachiningCoolant = DryMachiningCoolant;

            return calculationInput;
        }

        public override void UpdateDataResults(IFeedAndSpeedInfo information)
        {
            // No base update is called here. A missing information object or property list throws
            // ArgumentNullException.
            if (information == null || information.ObjectPropertyValues == null)
            {
                throw new ArgumentNullException("information");
            }

            IList<IObjectPropertyValueExtended> props = information.ObjectPropertyValues.Cast<IObjectPropertyValueExtended>().ToList();

            // Extract feed information
            SetupFeed(props);

            // Extract speed information
            IPropertyUnitAndCallout cuttingSpeedUnitData = GetPropertyUnitAndCallout(Property.FixedProperties.CuttingSpeedGeneral, props);
            // For speed, CuttingSpeedLight is passed as the maximum and CuttingSpeedHeavy as the
            // minimum, with CuttingSpeedGeneral as the default and as the source of units and
            // callout.
            var cuttingSpeedDefault = GetDecimalValueByPropertyColumnName(Property.FixedProperties.CuttingSpeedGeneral, props);
            var cuttingSpeedMaxData = GetDecimalValueByPropertyColumnName(Property.FixedProperties.CuttingSpeedLight, props);
            var cuttingSpeedMinData = GetDecimalValueByPropertyColumnName(Property.FixedProperties.CuttingSpeedHeavy, props);
            Speed.UpdateDefaultInformation(Unit, cuttingSpeedMaxData, cuttingSpeedMinData, cuttingSpeedDefault, cuttingSpeedUnitData, true);

            // Update input parameters according to default values
            UpdateInputParametersDefaults(information);

            // Info is set only after defaults are applied, so UpdateInformationFromRecalculation
            // stays a no-op until a full result has been loaded.
            Info = information;
        }

        private void SetupFeed(IList<IObjectPropertyValueExtended> properties)
        {
            // The light-cut feed is the maximum and also supplies the unit and callout; the
            // heavy-cut feed is the minimum.
            string advanceMaximumFeedKey = Property.FixedProperties.AdvanceLight;
            IPropertyUnitAndCallout unitAndCallout = GetPropertyUnitAndCallout(advanceMaximumFeedKey, properties);
            var feedMaximumData = GetDecimalValueByPropertyColumnName(advanceMaximumFeedKey, properties);
            var feedMinimumData = GetDecimalValueByPropertyColumnName(Property.FixedProperties.AdvanceHeavy, properties);
            var feedDefaultData = GetDecimalValueByPropertyColumnName(Property.FixedProperties.AdvanceDefault, properties);
            Feed.UpdateDefaultInformation(Unit, feedMaximumData, feedMinimumData, feedDefaultData, unitAndCallout, true);
        }

        /// <summary>
        /// Updates necessary input parameters as per the defaults, as well as updates
        /// the result set text boxes with defaults
        /// </summary>
        protected override void UpdateInputParametersDefaults(IFeedAndSpeedInfo info)
        {
            // Only a null info is checked. The property list is cast without a check, which
            // UpdateDataResults has already covered for its call.
            if (info == null)
            {
                return;
            }

            var properties = info.ObjectPropertyValues.Cast<IObjectPropertyValueExtended>().ToList();

            // Cutting diameter and depth of cut are reread from the data on every call, for any
            // LoadType.
            CuttingDiameter = GetDecimalValueByPropertyColumnName(Property.FixedProperties.CuttingDiameter, properties);

            DepthOfCut = GetDecimalValueByPropertyColumnName(Property.FixedProperties.AxialDocDefault, properties);

            // A machining style other than Light, General or Heavy leaves both Speed.Default and
            // _speedRecommendation unchanged.
            switch (GetDefaults().DefaultCuttingSpeedMachiningStyle)
            {
                case MachiningStyle.Light:
                    _speedRecommendation = FeedsAndSpeedsRecommendation.LightCut;
                    Speed.Default = GetFeedSpeedInfoValue(properties, Property.FixedProperties.CuttingSpeedLight);
                    break;
                case MachiningStyle.General:
                    _speedRecommendation = FeedsAndSpeedsRecommendation.GeneralPurpose;
                    Speed.Default = GetFeedSpeedInfoValue(properties, Property.FixedProperties.CuttingSpeedGeneral);
                    break;
                case MachiningStyle.Heavy:
                    _speedRecommendation = FeedsAndSpeedsRecommendation.HeavyCut;
                    Speed.Default = GetFeedSpeedInfoValue(properties, Property.FixedProperties.CuttingSpeedHeavy);
                    break;
            }

            // Captured before the dry override, so the dry-machining speed update still receives
            // the style-based default.
            _speedDefault = Speed.Default;

            // For example, style Heavy picks the CuttingSpeedHeavy value and HeavyCut. If dry
            // machining is available, Speed.Default then becomes the CuttingSpeedLight value for
            // Dry coolant, or the CuttingSpeedGeneral value otherwise, while _speedDefault keeps
            // the Heavy value.
            if (IsDryMachiningAvailable)
            {
                Speed.Default = DryMachiningCoolant == Coolant.Dry ? GetFeedSpeedInfoValue(properties, Property.FixedProperties.CuttingSpeedLight) : GetFeedSpeedInfoValue(properties, Property.FixedProperties.CuttingSpeedGeneral);
            }

            // The feed default is set again from AdvanceDefault, after SetupFeed has already
            // passed that value to the range.
            Feed.Default = GetFeedSpeedInfoValue(properties, Property.FixedProperties.AdvanceDefault);

            // Values go through the backing fields, so no recalculation or change event fires
            // here. ApplyDefaultsAndDryMachining resets both values like ApplyDefaults, and any
            // other LoadType keeps the user's feed and speed.
            switch (LoadType)
            {
                case FeedsAndSpeedsLoadType.InitialLoad:
                    if (!HasSavedData)
                    {
                        _feed.Value = Feed.Default;
                        _speed.Value = Speed.Default;
                    }
                    break;
                case FeedsAndSpeedsLoadType.ApplyDefaults:
                case FeedsAndSpeedsLoadType.ApplyDefaultsAndDryMachining:
                    _feed.Value = Feed.Default;
                    _speed.Value = Speed.Default;
                    break;
            }
        }

        /// <summary>
        /// Updates the info properties object based on properties obtained from recalculation.
        /// </summary>
        /// <param name="information">The calculation results from recalculation</param>
        public override void UpdateInformationFromRecalculation(IFeedAndSpeedInfo information)
        {
            // A previous full result in Info is required, since the recalculated values are merged
            // into it.
            if (Info == null || information == null)
            {
                return;
            }

            if (information.ObjectPropertyValues == null)
            {
                return;
            }

            IList<IObjectPropertyValueExtended> properties = information.ObjectPropertyValues.Cast<IObjectPropertyValueExtended>().ToList();
            IList<IObjectPropertyValueExtended> existingProperties = Info.ObjectPropertyValues.Cast<IObjectPropertyValueExtended>().ToList();

            // Only feed and spindle speed are copied from the recalculation, each matched by
            // column name ignoring case. A missing column passes null.
            UpdateInfoProperty(Property.FixedProperties.AdvanceDefault, properties.FirstOrDefault(p => p.Info.ColumnName.Equals(Property.FixedProperties.AdvanceDefault, StringComparison.OrdinalIgnoreCase)), existingProperties);
            UpdateInfoProperty(Property.FixedProperties.SpindleSpeedDefault, properties.FirstOrDefault(p => p.Info.ColumnName.Equals(Property.FixedProperties.SpindleSpeedDefault, StringComparison.OrdinalIgnoreCase)), existingProperties);
        }

        /// <summary>
        /// Resets the model.
        /// </summary>
        public override void ResetModel()
        {
            base.ResetModel();
            // Clearing Info makes later recalculation merges no-ops until UpdateDataResults runs
            // again.
            Info = null;
            ClearAllResults();
        }

        /// <summary>
        /// Initializes the default data.
        /// </summary>
        /// <param name="defaults">The defaults.</param>
        public override void SetDefaultParameters(IFeedAndSpeedDefaults defaults)
        {
            if (defaults == null || defaults.ObjectPropertyValues == null)
            {
                return;
            }

            var properties = defaults.ObjectPropertyValues.Cast<IObjectPropertyValueExtended>().ToList();

            // Coolant is read from the defaults only on a first load without saved data, or on an
            // explicit ApplyDefaults. ApplyDefaultsAndDryMachining and all other loads keep the
            // current coolant.
            if ((LoadType == FeedsAndSpeedsLoadType.InitialLoad && !HasSavedData) || LoadType == FeedsAndSpeedsLoadType.ApplyDefaults)
            {
                var coolant = GetDecimalValueByPropertyColumnName(Property.FixedProperties.Coolant, properties); //this is fudged a bit, but Coolant property is referenced as DRY for the Talrodex Grooving/CutOff models.
                // The decimal is formatted with the invariant culture, so the text handed to the
                // enum parser does not depend on the current number format.
                DryMachiningCoolant = CommonParseUtil.EnumFromString<Coolant>(coolant.ToString(System.Globalization.CultureInfo.InvariantCulture), ArgumentNames.Coolant, Coolant.NoCoolant, false, false);
            }

            // Availability is refreshed on every call, and both it and the coolant are set before
            // the base defaults run.
            IsDryMachiningAvailable = defaults.IsDryMachiningAvailable;

            base.SetDefaultParameters(defaults);
        }

        public override void RestorePersistedDefaults(IFeedAndSpeedCalculationInput savedData)
        {
            if (savedData == null)
            {
                return;
            }

            var input = savedData as IFeedAndSpeedCalculationInputForGroovingCutoff;
            if (input == null)
            {
                return;
            }

            // The diameter goes through its setter, which can start a recalculation unless the
            // model is initializing or an update is pending. Feed and speed are written to the
            // backing fields without side effects, and no base restore is called.
            WorkpieceDiameter = input.FeatureDiameter;

            _feed.Value = input.Feed;
            _speed.Value = input.CuttingSpeed;

            DryMachiningCoolant = input.DryMachiningCoolant;
        }

        public override void RebuildResultsFromData(IEnumerable<IObjectPropertyValueExtended> props, bool isDefault)
        {
            List<IObjectPropertyValueExtended> propertyValues = new List<IObjectPropertyValueExtended>(props);

            // With defaults, the speed result and its title come from the column the helper maps
            // to _speedRecommendation. Otherwise the user's current speed is written into the
            // Speed result.
            if (isDefault)
            {
                // Speed
                string name = FeedAndSpeedHelper.GetSpeedEntryByRecommendation(_speedRecommendation);
                SetFeedResultProperty(name, propertyValues);
                _speed.Title = GetUserInputText(propertyValues, name);
            }
            else
            {
                UpdateFeedResultValue("Speed", Speed.Value);
            }

            // RPM
            SetFeedResultProperty(Property.FixedProperties.SpindleSpeedDefault, propertyValues);

            // Feed
            SetFeedResultProperty(Property.FixedProperties.AdvanceDefault, propertyValues);
            // The feed result is filled from the data first, then its value is replaced by the
            // current feed. This way a user-entered feed shows even on default rebuilds.
            UpdateFeedResultValue(Property.FixedProperties.AdvanceDefault, Feed.Value);

            // MRR
            SetFeedResultProperty(Property.FixedProperties.MRRDefault, propertyValues);
        }

        protected override void BroadcastUnitChange()
        {
            // The diameter is reset through the field, so the setter's recalculation is skipped
            // and a user-entered diameter is replaced by the unit's starting value.
            _workpieceDiameter = Unit == Units.Metric ? 100 : 4;

            base.BroadcastUnitChange();

            // After the base broadcast, both ranges receive the current Unit; the null checks
            // cover ranges left null by the setters' as-cast.
            if (Speed != null)
            {
                Speed.Unit = Unit;
            }
            if (Feed != null)
            {
                Feed.Unit = Unit;
            }
        }

        protected override void UpdateSpeedRecommendationBasedOnDryMachining()
        {
            // This runs only when dry machining is available. The helper gets the speed range, the
            // coolant and the style-based _speedDefault. The cast needs the constructor's helper
            // to be a TalrodexFeedAndSpeedHelper, or it throws InvalidCastException.
            if (IsDryMachiningAvailable)
            {
                ((TalrodexFeedAndSpeedHelper)FeedAndSpeedHelper).UpdateSpeedRecommendationBasedOnDryMachining(Speed, DryMachiningCoolant, _speedDefault);
            }
        }
        #endregion
    }
}
