/*
 * Holds the inputs and default values for a grooving and cut-off feed-and-speed calculation and
 * keeps them in step with the data the base model loads. SetDefaultParameters fills the
 * cutting-condition and application choices and the application category. UpdateDataResults then
 * reads that category's min, max and default feed columns and the light, general and heavy speed
 * columns into the Feed and Speed ranges, and UpdateInputParametersDefaults decides from LoadType
 * and HasSavedData whether those defaults replace the current values. Edits to the inputs set
 * LoadType and call UpdateDataAsync unless an update or initialization is already under way.
 * GetFeedAndSpeedCalculationInput packs the current state for the calculation, and
 * RebuildResultsFromData publishes results using the speed recommendation picked when defaults
 * were applied.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiviNor.Common.DrateDex.Property;
using MiviNor.DataContracts.FeedAndSpeed;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.FeedAndSpeed;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Pub;
using MiviNor.Interface;

namespace MiviNor.Data.FeedAndSpeed.Ixrivik
{
    /// <summary>
    /// Feed and Speed Grooving model
    /// </summary>
    public class IxrivikFeedAndSpeedGroovingModel : FeedAndSpeedTurningModelBase, IFeedAndSpeedGroovingModel
    {
        #region Members

        /// <summary>
        /// Maps each application type offered to its display label; SetApplicationsProperty
        /// rebuilds it from the default data.
        /// </summary>
        private Dictionary<FeedSpeedApplicationType, string> _applications = new Dictionary<FeedSpeedApplicationType, string>();

        /// <summary>
        /// Maps each cutting condition offered to its display label; when the defaults carry none,
        /// it holds only CuttingCondition.Default.
        /// </summary>
        private Dictionary<CuttingCondition, string> _cuttingConditions = new Dictionary<CuttingCondition, string>();
        private FeedSpeedApplicationType _applicationType;
        private decimal _depthOfCut;
        private decimal _workpieceDiameter;
        private CuttingCondition _cuttingCondition;
        private FeedAndSpeedRange _feed;
        private FeedAndSpeedRange _speed;
        /// <summary>
        /// Chosen in UpdateInputParametersDefaults from the default machining style and read in
        /// RebuildResultsFromData to pick the speed result column, so defaults must be applied
        /// before results are rebuilt. It stays Light when the style is none of the three handled.
        /// </summary>
        private FeedsAndSpeedsRecommendation _speedRecommendation = FeedsAndSpeedsRecommendation.Light;

        #endregion

        #region Properties

        /// <summary>
        /// Gets an object representing the recommended axial depth of cut.
        /// </summary>
        public decimal DepthOfCut
        {
            get => _depthOfCut;
            set
            {
                // Unlike the other inputs, a depth change only notifies listeners and does not
                // start a data update.
                if (_depthOfCut == value) { return; }

                _depthOfCut = value;
                RaisePropertyChanged(nameof(DepthOfCut));
            }
        }

        /// <summary>
        /// Gets or sets the type of the application.
        /// </summary>
        /// <value>The type of the application.</value>
        public FeedSpeedApplicationType ApplicationType
        {
            get => _applicationType;
            set
            {
                if (_applicationType != value)
                {
                    _applicationType = value;

                    // While an update is requested or the model is initializing, the value is
                    // stored silently, with no update and no change notification; this lets
                    // defaults and restored data be written without triggering a reload.
                    if (!UpdateDataRequested && !IsInitializing)
                    {
                        // A changed application alters which defaults apply, so it is marked as a
                        // property change; UpdateInputParametersDefaults then resets feed and
                        // speed to the new defaults.
                        LoadType = FeedsAndSpeedsLoadType.PropertyChange;
                        UpdateDataAsync();
                        RaisePropertyChanged(nameof(ApplicationType));
                    }
                }
            }
        }

        /// <summary>
        /// Gets the applications.
        /// </summary>
        /// <value>The applications.</value>
        public Dictionary<FeedSpeedApplicationType, string> Applications
        {
            get => _applications;
            set
            {
                if (_applications != value)
                {
                    _applications = value;
                    RaisePropertyChanged(nameof(Applications));
                }
            }
        }

        /// <summary>
        /// Gets the cutting conditions.
        /// </summary>
        /// <value>The cutting conditions.</value>
        public Dictionary<CuttingCondition, string> CuttingConditions
        {
            get => _cuttingConditions;
            set
            {
                if (_cuttingConditions != value)
                {
                    _cuttingConditions = value;
                    RaisePropertyChanged(nameof(CuttingConditions));
                }
            }
        }

        /// <summary>
        /// Gets or sets the cutting condition.
        /// </summary>
        /// <value>The cutting condition.</value>
        public CuttingCondition CuttingCondition
        {
            get => _cuttingCondition;
            set
            {
                // There is no equality check here, so assigning the current condition again still
                // starts an update when updates are not suppressed.
                _cuttingCondition = value;

                if (!UpdateDataRequested && !IsInitializing)
                {
                    // Treated like an application change: the reload that follows resets feed and
                    // speed to the new defaults.
                    LoadType = FeedsAndSpeedsLoadType.PropertyChange;
                    UpdateDataAsync();
                    RaisePropertyChanged(nameof(CuttingCondition));
                }
            }
        }

        /// <summary>
        /// Workpiece diameter
        /// </summary>
        public override decimal WorkpieceDiameter
        {
            get => _workpieceDiameter;

            set
            {
                if (_workpieceDiameter == value)
                {
                    return;
                }
                _workpieceDiameter = value;

                if (!UpdateDataRequested && !IsInitializing)
                {
                    // A value change keeps the user's feed and speed;
                    // UpdateInputParametersDefaults leaves the values alone for this load type and
                    // only refreshes the defaults.
                    LoadType = FeedsAndSpeedsLoadType.ValueChange;
                    UpdateDataAsync();
                    RaisePropertyChanged(nameof(WorkpieceDiameter));
                }
            }
        }

        /// <summary>
        /// Gets or sets the feed.
        /// </summary>
        /// <value>The feed.</value>
        public IFeedAndSpeedRange Feed
        {
            get => _feed;
            set
            {
                // This compares range references, so it fires only when a different range object
                // is assigned, not when the Value inside the current range changes.
                if (_feed == value)
                {
                    return;
                }

                // The backing field holds the concrete range type, which
                // UpdateInputParametersDefaults and RestorePersistedDefaults write through
                // directly.
                _feed = value as FeedAndSpeedRange;

                if (!UpdateDataRequested && !IsInitializing)
                {
                    LoadType = FeedsAndSpeedsLoadType.ValueChange;
                    UpdateDataAsync();
                    RaisePropertyChanged(nameof(Feed));
                }
            }
        }

        /// <summary>
        /// Gets or sets the speed.
        /// </summary>
        /// <value>The speed.</value>
        public override IFeedAndSpeedRange Speed
        {
            get => _speed;
            set
            {
                if (_speed == value)
                {
                    return;
                }
                _speed = value as FeedAndSpeedRange;

                if (!UpdateDataRequested && !IsInitializing)
                {
                    LoadType = FeedsAndSpeedsLoadType.ValueChange;
                    UpdateDataAsync();
                    RaisePropertyChanged(nameof(Speed));
                }
            }
        }

        /// <summary>
        /// Gets the category of the application.
        /// </summary>
        /// <value>The category of the application.</value>
        public GroovingCutoffApplicationCategory ApplicationCategory { get; private set; }

        /// <summary>
        /// Gets or sets the cutting diameter.
        /// </summary>
        /// <value>The cutting diameter.</value>
        public decimal CuttingDiameter { get; set; }
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="IxrivikFeedAndSpeedGroovingModel"/> class.
        /// </summary>
        /// <param name="assembly">The assembly.</param>
        /// <param name="unit">The unit.</param>
        /// <param name="feedAndSpeedHelper">The feed and speed helper.</param>
        public IxrivikFeedAndSpeedGroovingModel(IToolAssembly assembly, Units unit, IFeedAndSpeedHelper feedAndSpeedHelper) : base(assembly, unit, feedAndSpeedHelper)
        {
            _depthOfCut = default(decimal);
            // Feed gets its own decimal places for inch and metric units, while speed uses the
            // range's default precision.
            _feed = new FeedAndSpeedRange(unit, FeedAndSpeedHelper.FeedDecimalPlacesInch, FeedAndSpeedHelper.FeedDecimalPlacesMetric);
            _speed = new FeedAndSpeedRange(unit);

            // Starting diameter is 100 in metric units and 4 otherwise; BroadcastUnitChange
            // reapplies the same rule when the unit changes.
            _workpieceDiameter = unit == Units.Metric ? 100 : 4;
        }

        #endregion

        /// <summary>
        /// Gets a filled input object for FeedSpeedCalculationService
        /// </summary>
        /// <returns>IFeedAndSpeedCalculationInput</returns>
        protected override IFeedAndSpeedCalculationInput GetFeedAndSpeedCalculationInput()
        {
            // The grooving-specific input type adds feed, depth, diameter, condition and
            // application to the members the base fills in.
            IFeedAndSpeedCalculationInputForGroovingCutoff input = new FeedAndSpeedCalculationInputForGroovingCutoff();

            //Get Base members
            InitializeFeedAndSpeedCalculationInput(input);

            //Get uniq members
            input.CuttingSpeed = Speed.Value;
            // Values come from the ranges' current Value, not their Default, so user edits and
            // restored data reach the calculation.
            input.Feed = Feed.Value;
            input.CuttingSpeed = Speed.Value;
            input.AxialDepthOfCut = this.DepthOfCut;
            input.FeatureDiameter = this.WorkpieceDiameter;
            input.CuttingCondition = this.CuttingCondition;
            input.ApplicationType = this.ApplicationType;

            return input;
        }

        /// <summary>
        /// Updates the data results.
        /// </summary>
        /// <param name="information">The information.</param>
        /// <exception cref="System.ArgumentNullException">information</exception>
        public override void UpdateDataResults(IFeedAndSpeedInfo information)
        {
            // A missing property list is rejected in the same way as a missing information object.
            if (information == null || information.ObjectPropertyValues == null)
            {
                throw new ArgumentNullException(nameof(information));
            }
            var properties = information.ObjectPropertyValues.Cast<IObjectPropertyValueExtended>().ToList();
            // The category must be set before SetupFeed, which chooses its feed columns from it.
            ApplicationCategory = information.GroovingCutoffApplicationCategory;

            SetupFeed(properties);

            var speedMeasuringUnit = GetPropertyUnitAndCallout(FixedProperties.CuttingSpeedGeneral, properties);
            var generalSpeed = GetDecimalValueByPropertyColumnName(FixedProperties.CuttingSpeedGeneral, properties);
            var lightMachiningSpeed = GetDecimalValueByPropertyColumnName(FixedProperties.CuttingSpeedLight, properties);
            var heavyMachiningSpeed = GetDecimalValueByPropertyColumnName(FixedProperties.CuttingSpeedHeavy, properties);

            // Speed limits are the light and heavy columns, with general as the default and its
            // unit taken from the general column.
            Speed.UpdateDefaultInformation(Unit, lightMachiningSpeed, heavyMachiningSpeed, generalSpeed, speedMeasuringUnit);

            // Defaults are applied only after both ranges have their limits, and Info is stored
            // last, once the model reflects it.
            UpdateInputParametersDefaults(information);
            Info = information;
        }

        private void SetupFeed(IList<IObjectPropertyValueExtended> properties)
        {
            string minFeedColumnName = string.Empty;
            string maxFeedColumnName = string.Empty;
            string feedColumnName = string.Empty;
            // Plunging and profiling each have their own min, max and default feed columns; any
            // other category leaves all three names empty.
            switch (ApplicationCategory)
            {
                case GroovingCutoffApplicationCategory.Plunging:
                    minFeedColumnName = FixedProperties.PlungeMinFeed;
                    maxFeedColumnName = FixedProperties.PlungeMaxFeed;
                    feedColumnName = FixedProperties.PlungeFeed;
                    break;
                case GroovingCutoffApplicationCategory.Profiling:
                    minFeedColumnName = FixedProperties.ProfilingMinFeed;
                    maxFeedColumnName = FixedProperties.ProfilingMaxFeed;
                    feedColumnName = FixedProperties.ProfilingFeed;
                    break;
            }

            // The feed unit and callout are taken from the min feed column alone, for example
            // PlungeMinFeed when plunging.
            var feedMeasuringUnit = GetPropertyUnitAndCallout(minFeedColumnName, properties);
            var minFeed = GetDecimalValueByPropertyColumnName(minFeedColumnName, properties);
            var maxFeed = GetDecimalValueByPropertyColumnName(maxFeedColumnName, properties);
            var modelDefaultFeed = GetDecimalValueByPropertyColumnName(feedColumnName, properties);
            Feed.UpdateDefaultInformation(Unit, minFeed, maxFeed, modelDefaultFeed, feedMeasuringUnit);
        }

        /// <summary>
        /// Updates the input parameters defaults.
        /// </summary>
        /// <param name="info">The information.</param>
        protected override void UpdateInputParametersDefaults(IFeedAndSpeedInfo info)
        {
            if (info == null)
            {
                return;
            }

            // Unlike UpdateDataResults, this does not check ObjectPropertyValues for null before
            // casting.
            var data = info.ObjectPropertyValues.Cast<IObjectPropertyValueExtended>().ToList();

            //update DepthOfCut
            this.CuttingDiameter = base.GetDecimalValueByPropertyColumnName(FixedProperties.CuttingDiameter, data);
            this.DepthOfCut = base.GetDecimalValueByPropertyColumnName(FixedProperties.AxialDocDefault, data);

            // The default machining style picks which speed column becomes Speed.Default and
            // records the matching recommendation for RebuildResultsFromData.
            MachiningStyle machiningStyle = GetDefaults().DefaultCuttingSpeedMachiningStyle;
            if (machiningStyle == MachiningStyle.Light)
            {
                _speedRecommendation = FeedsAndSpeedsRecommendation.Light;
                this.Speed.Default = base.GetFeedSpeedInfoValue(data, FixedProperties.CuttingSpeedLight);
            }
            else if (machiningStyle == MachiningStyle.General)
            {
                _speedRecommendation = FeedsAndSpeedsRecommendation.General;
                this.Speed.Default = base.GetFeedSpeedInfoValue(data, FixedProperties.CuttingSpeedGeneral);
            }
            else if (machiningStyle == MachiningStyle.Heavy)
            {
                _speedRecommendation = FeedsAndSpeedsRecommendation.Heavy;
                this.Speed.Default = base.GetFeedSpeedInfoValue(data, FixedProperties.CuttingSpeedHeavy);
            }

            // The feed default column follows the application category, falling back to the plunge
            // feed column for any category other than profiling.
            this.Feed.Default = GetFeedSpeedInfoValue(data, GetFeedDefaultForApplicationCategory(ApplicationCategory));
            // Persisted loads with saved data keep the restored values; persisted loads without
            // saved data, model switches and property changes take the new defaults; value changes
            // and any other load type keep the current values.
            if (LoadType == FeedsAndSpeedsLoadType.PersistedData)
            {
                if (!HasSavedData)
                {
                    // Writing Value on the existing ranges goes around the Feed and Speed setters,
                    // so applying defaults starts no further update.
                    _feed.Value = Feed.Default;
                    _speed.Value = Speed.Default;
                }
            }
            else if (LoadType == FeedsAndSpeedsLoadType.SwitchModels || LoadType == FeedsAndSpeedsLoadType.PropertyChange)
            {
                _feed.Value = Feed.Default;
                _speed.Value = Speed.Default;
            }
        }

        /// <summary>
        /// Updates the information from recalculation.
        /// </summary>
        /// <param name="information">The information.</param>
        public override void UpdateInformationFromRecalculation(IFeedAndSpeedInfo information)
        {
            // Nothing is merged until a first load has stored Info, and a recalculation without
            // properties is ignored.
            if (Info == null || information == null)
            {
                return;
            }
            if (information.ObjectPropertyValues == null)
            {
                return;
            }
            var updatedInfo = information.ObjectPropertyValues.Cast<IObjectPropertyValueExtended>().ToList();
            var properties = Info.ObjectPropertyValues.Cast<IObjectPropertyValueExtended>().ToList();

            // Update AdvanceDefault
            UpdateInfoProperty(FixedProperties.AdvanceDefault, updatedInfo.FirstOrDefault(p => p.Info.ColumnName.Equals(FixedProperties.AdvanceDefault, StringComparison.OrdinalIgnoreCase)), properties);
            // Update SpindleSpeedDefault
            UpdateInfoProperty(FixedProperties.SpindleSpeedDefault, updatedInfo.FirstOrDefault(p => p.Info.ColumnName.Equals(FixedProperties.SpindleSpeedDefault, StringComparison.OrdinalIgnoreCase)), properties);
        }

        /// <summary>
        /// Resets the model.
        /// </summary>
        public override void ResetModel()
        {
            // Info is cleared after the base reset, so UpdateInformationFromRecalculation does
            // nothing until new data is loaded.
            base.ResetModel();
            Info = null;
            ClearAllResults();
        }

        /// <summary>
        /// Sets default parameters
        /// </summary>
        public override void SetDefaultParameters(IFeedAndSpeedDefaults defaults)
        {
            var props = defaults.ObjectPropertyValues.Cast<IObjectPropertyValueExtended>().ToList();

            // Cutting conditions and applications are set before the category; their setters may
            // start an update if updates are not suppressed at this point.
            SetCuttingConditionProperty(props);
            SetApplicationsProperty(props);

            ApplicationCategory = defaults.GroovingCutoffApplicationCategory;
        }

        private void SetCuttingConditionProperty(IEnumerable<IObjectPropertyValueExtended> defaultProps)
        {
            IList<IObjectPropertyValueExtended> properties = defaultProps.Where(p => p.Info.ColumnName.Equals(FixedProperties.CuttingCondition, StringComparison.OrdinalIgnoreCase)).ToList();

            if (!properties.Any())
            {
                // With no cutting-condition data, a single Default entry labelled by its enum name
                // is offered and selected.
                CuttingConditions = new Dictionary<CuttingCondition, string> {{CuttingCondition.Default, CuttingCondition.Default.ToString()}};
                CuttingCondition = CuttingConditions.First().Key;
                return;
            }

            //Build up the cutting conditions
            CuttingConditions = properties.Where(p => p.NumericValue.HasValue).GroupBy(p => p.NumericValue.Value).Select(g => g.First())
                .ToDictionary(p => (CuttingCondition)p.NumericValue.Value,
                    p => (p as IObjectPropertyValueWithPropertyLangSpecInfo)?.LanguageSpecificPropertyName ??
                         ((CuttingCondition)p.NumericValue.Value).Description());

            // A persisted load with saved data keeps the condition already restored; every other
            // case selects the first entry.
            if (LoadType == FeedsAndSpeedsLoadType.PersistedData)
            {
                if (!HasSavedData)
                {
                    CuttingCondition = CuttingConditions.First().Key;
                    return;
                }
            }
            else
            {
                CuttingCondition = CuttingConditions.First().Key;
            }
        }

        private void SetApplicationsProperty(IEnumerable<IObjectPropertyValueExtended> defaultProps)
        {
            IList<IObjectPropertyValueExtended> properties = defaultProps.Where(p => p.Info.ColumnName.Equals(FixedProperties.Applications, StringComparison.OrdinalIgnoreCase)).ToList();
            if (!properties.Any())
            {
                // With no application data, only the type is reset to Default; the Applications
                // dictionary keeps whatever it held before.
                ApplicationType = FeedSpeedApplicationType.Default;
                return;
            }
            //Build up the applications
            Applications = properties.Where(p => p.NumericValue.HasValue).GroupBy(p => p.NumericValue.Value).Select(g => g.First())
                .ToDictionary(p => (FeedSpeedApplicationType)p.NumericValue.Value,
                    p => (p as IObjectPropertyValueWithPropertyLangSpecInfo)?.LanguageSpecificPropertyName ??
                         ((FeedSpeedApplicationType)p.NumericValue.Value).Description());

            // Same selection rule as for cutting conditions: keep a restored application only for
            // a persisted load with saved data.
            if (LoadType == FeedsAndSpeedsLoadType.PersistedData)
            {
                if (!HasSavedData)
                {
                    ApplicationType = _applications.First().Key;
                }
            }
            else
            {
                ApplicationType = _applications.First().Key;

            }
        }

        /// <summary>
        /// Restoring defaults from saved data
        /// </summary>
        public override void RestorePersistedDefaults(IFeedAndSpeedCalculationInput savedData)
        {
            if (savedData == null)
            {
                return;
            }

            // Saved input of any other calculation type is ignored, leaving the current state
            // unchanged.
            if (!(savedData is IFeedAndSpeedCalculationInputForGroovingCutoff input))
            {
                return;
            }

            //Get Input-specific data
            WorkpieceDiameter = input.FeatureDiameter;
            // Condition, application, depth, feed and speed are written to fields, skipping their
            // setters' updates and notifications; only the diameter goes through its property and
            // may start an update when updates are not suppressed.
            _cuttingCondition = input.CuttingCondition;
            _applicationType = input.ApplicationType;
            _depthOfCut = input.AxialDepthOfCut;

            //Feed Settings
            _feed.Value = input.Feed;

            //Speed Settings
            _speed.Value = input.CuttingSpeed;
        }

        /// <summary>
        /// Rebuilds the results from data.
        /// </summary>
        /// <param name="props">The properties.</param>
        /// <param name="isDefault">if set to <c>true</c> [is default].</param>
        public override void RebuildResultsFromData(IEnumerable<IObjectPropertyValueExtended> props, bool isDefault)
        {
            var properties = new List<IObjectPropertyValueExtended>(props);

            // For defaults, the speed result comes from the column matching _speedRecommendation
            // and the speed title from that entry; otherwise the current speed value overwrites
            // the result.
            if (isDefault)
            {
                var speedEntry = FeedAndSpeedHelper.GetSpeedEntryByRecommendation(_speedRecommendation);
                SetFeedResultProperty(speedEntry, properties);
                _speed.Title = GetUserInputText(properties, speedEntry);
            }
            else
            {
                UpdateFeedResultValue("Speed", Speed.Value);
            }

            // Feed results are published only for plunging or profiling; other categories get no
            // feed result.
            SetFeedResultProperty(FixedProperties.SpindleSpeedDefault, properties);
            /*Feed*/
            if (ApplicationCategory == GroovingCutoffApplicationCategory.Plunging)
            {
                SetFeedResultProperty(FixedProperties.PlungeFeed, properties);
                // After the column's result is set, it is overwritten with the current feed value
                // so the shown feed matches the input.
                UpdateFeedResultValue(FixedProperties.PlungeFeed, Feed.Value);
            }
            else if (ApplicationCategory == GroovingCutoffApplicationCategory.Profiling)
            {
                SetFeedResultProperty(FixedProperties.ProfilingFeed, properties);
                UpdateFeedResultValue(FixedProperties.ProfilingFeed, Feed.Value);
            }

            /*Power & Torque*/
            SetFeedResultProperty(FixedProperties.PowerAtTool, properties);
            // Power and torque are published at both tool and motor, whatever the branch taken
            // above.
            SetFeedResultProperty(FixedProperties.TorqueAtTool, properties);
            SetFeedResultProperty(FixedProperties.PowerAtMotor, properties);
            SetFeedResultProperty(FixedProperties.TorqueAtMotor, properties);
        }

        protected override void BroadcastUnitChange()
        {
            // The diameter is reset to the new unit's default through the field, so no update
            // starts, and before the base handling runs.
            _workpieceDiameter = Unit == Units.Metric ? 100 : 4;

            base.BroadcastUnitChange();

            if (Speed != null)
            {
                // The ranges are told the new unit after the base handling; the null checks cover
                // ranges replaced through the setters.
                Speed.Unit = Unit;
            }

            if (Feed != null)
            {
                Feed.Unit = Unit;
            }
        }

        /// <summary>
        /// Returns the column holding the default feed for a category; Profiling gets ProfilingFeed
        /// and every other category, including Plunging, gets PlungeFeed.
        /// </summary>
        private string GetFeedDefaultForApplicationCategory(GroovingCutoffApplicationCategory category)
        {
            switch (category)
            {
                case GroovingCutoffApplicationCategory.Plunging:
                    return FixedProperties.PlungeFeed;
                case GroovingCutoffApplicationCategory.Profiling:
                    return FixedProperties.ProfilingFeed;
                default:
                    return FixedProperties.PlungeFeed;
            }
        }
    }
}
