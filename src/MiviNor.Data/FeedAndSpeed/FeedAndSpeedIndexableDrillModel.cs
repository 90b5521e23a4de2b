/*
 * Holds the inputs for an indexable-drill feeds-and-speeds calculation (cutting condition, hole
 * depth, feed and speed) together with the defaults and results the service returns. While no
 * update is pending and the model is not initializing, each input setter sets a LoadType, starts
 * UpdateDataAsync and raises a change notification. GetFeedAndSpeedCalculationInput packs the
 * current values into a request. UpdateDataResults and UpdateInputParametersDefaults read the
 * response and pick the feed and speed defaults by machining style. They copy those defaults into
 * the user values only on a full recalculation, or on open/create when there is no saved data.
 * SetDefaultParameters builds the cutting-condition choices, RestorePersistedDefaults reapplies a
 * saved input, and RebuildResultsFromData pushes values into the result properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using MiviNor.Common.DrateDex.Property;
using MiviNor.DataContracts.FeedAndSpeed;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.FeedAndSpeed;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Pub;
using MiviNor.Interface;

namespace MiviNor.Data.FeedAndSpeed
{
    /// <summary>
    ///     Class containing all the system feeds speeds drill data, needed in order to do the REST
    ///     transaction and subscribe for property changed
    /// </summary>
    public class FeedAndSpeedIndexableDrillModel : FeedsAndSpeedsDataModel, IFeedAndSpeedIndexableDrillModel
    {
        /// <summary>
        /// Backing field for CuttingCondition. The setter has no equality check, so assigning the
        /// same condition again still starts an update.
        /// </summary>
        private CuttingCondition _cuttingCondition;

        /// <summary>
        /// The cutting condition.
        /// </summary>
        public CuttingCondition CuttingCondition
        {
            get { return _cuttingCondition; }
            set
            {
                _cuttingCondition = value;
                // While an update is already requested or the model is initializing, only the
                // field is stored: no request is made and no change notification is raised.
                if (!UpdateDataRequested && !IsInitializing)
                {
                    // A condition change uses its own load type, unlike the partial recalculation
                    // that depth, feed and speed edits use.
                    LoadType = FeedsAndSpeedsLoadType.CuttingConditionChange;
                    UpdateDataAsync();
                    RaisePropertyChanged();
                }
            }
        }

        /// <summary>
        /// The depth of hole.
        /// </summary>
        private decimal _depthOfHole;

        /// <summary>
        /// Gets or sets the depth of hole entered by user
        /// </summary>
        public decimal DepthOfHole
        {
            get { return _depthOfHole; }
            set
            {
                _depthOfHole = value;
                // Same guard as CuttingCondition, but a depth change asks only for a partial
                // recalculation.
                if (!UpdateDataRequested && !IsInitializing)
                {
                    LoadType = FeedsAndSpeedsLoadType.PartialRecalculate;
                    UpdateDataAsync();
                    RaisePropertyChanged();
                }
            }
        }

        /// <summary>
        /// The feed.
        /// </summary>
        private FeedAndSpeedRange _feed;

        /// <summary>
        /// Gets or sets the feed entered by user
        /// </summary>
        public IFeedAndSpeedRange Feed
        {
            get
            {
                return _feed;
            }
            set
            {
                // Compares by reference, so assigning the same range object again returns without
                // starting a request.
                if (_feed == value)
                {
                    return;
                }

                // The `as` cast keeps only FeedAndSpeedRange instances; any other
                // IFeedAndSpeedRange implementation is stored as null.
                _feed = value as FeedAndSpeedRange;
                if (!UpdateDataRequested && !IsInitializing)
                {
                    LoadType = FeedsAndSpeedsLoadType.PartialRecalculate;
                    UpdateDataAsync();
                    RaisePropertyChanged();
                }
            }
        }

        /// <summary>
        /// The speed.
        /// </summary>
        private FeedAndSpeedRange _speed;

        /// <summary>
        /// Gets or sets the speed entered by user
        /// </summary>
        public IFeedAndSpeedRange Speed
        {
            get
            {
                return _speed;
            }
            set
            {
                // Reference comparison, as in Feed: reassigning the same range object does
                // nothing.
                if (_speed == value)
                {
                    return;
                }

                // Same cast rule as Feed: a range that is not a FeedAndSpeedRange is stored as
                // null.
                _speed = value as FeedAndSpeedRange;
                if (!UpdateDataRequested && !IsInitializing)
                {
                    LoadType = FeedsAndSpeedsLoadType.PartialRecalculate;
                    UpdateDataAsync();
                    RaisePropertyChanged();
                }
            }
        }

        /// <summary>
        /// Maps each selectable cutting condition to its display name. SetCuttingConditionProperty
        /// fills it from the defaults response.
        /// </summary>
        private Dictionary<CuttingCondition, string> _cuttingConditions = new Dictionary<CuttingCondition,string>();
        public Dictionary<CuttingCondition, string> CuttingConditions 
        { 
            get
            {
                return _cuttingConditions;
            }
            set
            {
                // Only replacing the whole dictionary raises a notification; adding or removing
                // entries in place does not.
                if (_cuttingConditions != value)
                {
                    _cuttingConditions = value;
                    RaisePropertyChanged();
                }
            }
        }


        /// <summary>
        /// The number of flutes.
        /// </summary>
        private short _numberOfFlutes;

        /// <summary>
        /// Gets or sets the cutting diameter.
        /// </summary>
        /// <value>
        /// The cutting diameter.
        /// </value>
        public decimal CuttingDiameter { get; set; }

        #region Feeds And Speeds Name
        /// <summary>
        /// Recommendation levels used by RebuildResultsFromData to pick the feed and speed result
        /// keys. UpdateInputParametersDefaults overwrites them according to the machining style.
        /// </summary>
        protected FeedsAndSpeedsRecommendation _feedRecommendation = FeedsAndSpeedsRecommendation.Moderate;

        protected FeedsAndSpeedsRecommendation _speedRecommendation = FeedsAndSpeedsRecommendation.Light;
        

        #endregion  
        /// <summary>
        /// Initializes a new instance of the <see cref="FeedAndSpeedIndexableDrillModel"/> class.
        /// </summary>
        /// <param name="assembly">The assembly.</param>
        /// <param name="unit">The unit.</param>
        /// <param name="feedAndSpeedHelper">The feed and speed helper.</param>
        public FeedAndSpeedIndexableDrillModel(IToolAssembly assembly, Units unit, IFeedAndSpeedHelper feedAndSpeedHelper)
            : base(assembly, unit, feedAndSpeedHelper)
        {

           // The fields are set directly so that the setters do not start a request during
           // construction. Depth starts at 20 when the unit is metric, otherwise at 1.
           _depthOfHole = Unit == Units.Metric ? 20 : 1;
           // The feed range gets its decimal places for inch and metric from the helper; the speed
           // range uses the constructor's own defaults.
           _feed = new FeedAndSpeedRange(unit, FeedAndSpeedHelper.FeedDecimalPlacesInch, FeedAndSpeedHelper.FeedDecimalPlacesMetric);
           _speed = new FeedAndSpeedRange(unit);
        }

        /// <summary>
        ///     Returns the IFeedAndSpeedCalculationInputForIndexableDrill object required for recalculation
        ///     based on the current values of the data model
        /// </summary>
        /// <returns></returns>
        protected override IFeedAndSpeedCalculationInput GetFeedAndSpeedCalculationInput()
        {
            var calculationInput = new FeedAndSpeedCalculationInputForIndexableDrill();

            // The base method fills the shared request fields first; the drill-specific fields
            // below are then set on top of them.
            InitializeFeedAndSpeedCalculationInput(calculationInput);

            calculationInput.NumOfFlutes = _numberOfFlutes;
            calculationInput.CuttingCondition = CuttingCondition;
            calculationInput.CuttingDiameter = CuttingDiameter;
            // Reads Value from both ranges, so Speed and Feed must be non-null when a request is
            // built.
            calculationInput.CuttingSpeed = Speed.Value;
            calculationInput.Feed = Feed.Value;
            calculationInput.FeatureDepthOfHole = DepthOfHole;
            
            return calculationInput;
        }

        /// <summary>
        /// Partially recalculates the data.
        /// </summary>
        public void RecalculatePartialFeedsSpeeds()
        {
            // Unlike the property setters, this checks only UpdateDataRequested, so it can start a
            // request even while the model is initializing.
            if (!UpdateDataRequested)
            {
                LoadType = FeedsAndSpeedsLoadType.PartialRecalculate;
                UpdateDataAsync();
            }
        }

        /// <summary>
        /// Calls recalculation resource to reset the data.
        /// </summary>
        public void RecalculateFullFeedsSpeeds()
        {
            if (!UpdateDataRequested)
            {
                // A full recalculation makes UpdateInputParametersDefaults overwrite the user's
                // feed and speed with the new defaults.
                LoadType = FeedsAndSpeedsLoadType.FullRecalculate;
                UpdateDataAsync();
            }
        }

        #region Data Setters

        /// <summary>
        /// Updates the data results.
        /// </summary>
        public override void UpdateDataResults(IFeedAndSpeedInfo information)
        {
            // A null response or a null property list is rejected before any state changes.
            if (information == null || information.ObjectPropertyValues == null)
                throw new ArgumentNullException("information");

            var properties =
                information.ObjectPropertyValues.Cast<IObjectPropertyValueExtended>().ToList();

            //update feed default from the update result
            var advanceGeneralPropUnitCallout = GetPropertyUnitAndCallout(FixedProperties.AdvanceGeneral, properties);
            var advanceDefault = GetDecimalValueByPropertyColumnName(FixedProperties.AdvanceGeneral, properties);
            var advanceLightDefault = GetDecimalValueByPropertyColumnName(FixedProperties.AdvanceLight, properties);
            var advanceHeavyDefault = GetDecimalValueByPropertyColumnName(FixedProperties.AdvanceHeavy, properties);

            // The feed range receives its light, heavy and general advance values, plus the unit
            // and callout of the general advance property.
            Feed.UpdateDefaultInformation(Unit, advanceLightDefault, advanceHeavyDefault, advanceDefault, advanceGeneralPropUnitCallout, true);

            //update speed default from the update result
            var cuttingSpeedGeneralPropUnitCallout = GetPropertyUnitAndCallout(FixedProperties.CuttingSpeedGeneral, properties);
            var cuttingSpeedDefault = GetDecimalValueByPropertyColumnName(FixedProperties.CuttingSpeedGeneral, properties);

            var cuttingSpeedLightDefault = GetDecimalValueByPropertyColumnName(FixedProperties.CuttingSpeedLight, properties);
            var cuttingSpeedHeavyDefault = GetDecimalValueByPropertyColumnName(FixedProperties.CuttingSpeedHeavy, properties);
            // Speed is updated the same way, from the cutting-speed light, heavy and general
            // properties.
            Speed.UpdateDefaultInformation(Unit, cuttingSpeedLightDefault, cuttingSpeedHeavyDefault, cuttingSpeedDefault, cuttingSpeedGeneralPropUnitCallout, true);

            //update all other user input parameters defaults
            UpdateInputParametersDefaults(information);

            //update the result from the GET feeds and speeds                
            Info = information;   
        }

        /// <summary>
        /// Updates the model's input parameter defaults based on the provided GET response.
        /// </summary>
        /// <param name="info">The GET feed and speeds info.</param>
        private void UpdateInputParametersDefaults(IFeedAndSpeedInfo info)
        {
            // Returns early on null; UpdateDataResults has already checked this, but the method
            // also assumes ObjectPropertyValues is non-null.
            if (info == null) return;
            var properties = info.ObjectPropertyValues.Cast<IObjectPropertyValueExtended>().ToList();
            //Tool Diameter and Flute number help to determine which speed and feed to produce
            CuttingDiameter = GetDecimalValueByPropertyColumnName(FixedProperties.CuttingDiameter,
                                                                                properties);
            // Convert.ToInt16 rounds the decimal to the nearest integer, with halves going to even
            // (2.5 becomes 2), and throws OverflowException when the value is outside the short
            // range.
            _numberOfFlutes = Convert.ToInt16(GetDecimalValueByPropertyColumnName(FixedProperties.NoOfFlutes,
                                                                                properties));

            IFeedAndSpeedDefaults defaults = GetDefaults();

            // Maps the default style to a level: Moderate gives Light, HighProductivity gives
            // Moderate (the general value), and ForceMinimizing gives Heavy. Any other style
            // leaves the previous recommendation and Speed.Default unchanged.
            switch (defaults.DefaultCuttingSpeedMachiningStyle)
            {
                case MachiningStyle.Moderate:
                    {
                        _speedRecommendation = FeedsAndSpeedsRecommendation.Light;
                        Speed.Default = GetFeedSpeedInfoValue(properties, FixedProperties.CuttingSpeedLight);
                        break;
                    }
                case MachiningStyle.HighProductivity:
                    {
                        _speedRecommendation = FeedsAndSpeedsRecommendation.Moderate;
                        Speed.Default = GetFeedSpeedInfoValue(properties, FixedProperties.CuttingSpeedGeneral);
                        break;
                    }
                case MachiningStyle.ForceMinimizing:
                    {
                        _speedRecommendation = FeedsAndSpeedsRecommendation.Heavy;
                        Speed.Default = GetFeedSpeedInfoValue(properties, FixedProperties.CuttingSpeedHeavy);
                        break;
                    }
            }

            // Feed uses the same style-to-level mapping as speed, but reads the advance properties
            // instead of the cutting-speed ones.
            switch (defaults.DefaultFeedPerToothMachiningStyle)
            {
                case MachiningStyle.Moderate:
                    {
                        _feedRecommendation = FeedsAndSpeedsRecommendation.Light;
                        Feed.Default = GetFeedSpeedInfoValue(properties, FixedProperties.AdvanceLight);
                        break;
                    }
                case MachiningStyle.HighProductivity:
                    {
                        _feedRecommendation = FeedsAndSpeedsRecommendation.Moderate;
                        Feed.Default = GetFeedSpeedInfoValue(properties, FixedProperties.AdvanceGeneral);
                        break;
                    }
                case MachiningStyle.ForceMinimizing:
                    {
                        _feedRecommendation = FeedsAndSpeedsRecommendation.Heavy;
                        Feed.Default = GetFeedSpeedInfoValue(properties, FixedProperties.AdvanceHeavy);
                        break;
                    }
            }


            // For any other load type, such as a partial recalculation or a condition change, the
            // defaults are refreshed but the user's feed and speed values are kept.
            if (LoadType != FeedsAndSpeedsLoadType.OpenCreateMode && LoadType != FeedsAndSpeedsLoadType.FullRecalculate)
                return;


            // A full recalculation always resets both values to the defaults. Open/create does so
            // only when nothing was saved, so values restored from saved data survive.
            if (LoadType == FeedsAndSpeedsLoadType.FullRecalculate || !HasSavedData)
            {
                Feed.Value = Feed.Default;
                Speed.Value = Speed.Default;
            }
            
        }

        /// <summary>
        /// Updates the information from recalculation.
        /// </summary>
        /// <param name="information">The information.</param>
        public override void UpdateInformationFromRecalculation(IFeedAndSpeedInfo information)
        {
            // When there is no earlier Info to merge into, or the recalculation result is empty,
            // the method does nothing.
            if (Info == null) return;
            if (information == null) return;
            if (information.ObjectPropertyValues == null) return;

            var props = information.ObjectPropertyValues.Cast<IObjectPropertyValueExtended>().ToList();

            // Only the feed-rate entry is merged: the recalculation's FeedRateDefault column,
            // matched case-insensitively, is written into Info's AdvanceDefault entry; every other
            // property of Info stays as it was.
            var infoProps = Info.ObjectPropertyValues.Cast<IObjectPropertyValueExtended>().ToList();

            //Update one property at the time
            // - Update associated with feed rate

            UpdateInfoProperty(FixedProperties.AdvanceDefault,
                props.FirstOrDefault(p => p.Info.ColumnName.Equals(FixedProperties.FeedRateDefault, StringComparison.OrdinalIgnoreCase)), infoProps);
        }
        
        #endregion

       

        /// <summary>
        /// Resets the model.
        /// </summary>
        public override void ResetModel()
        {
            // The base reset runs first, then the stored response and all results are cleared. The
            // input values Feed, Speed, DepthOfHole and CuttingCondition are not reset here.
            base.ResetModel();
            Info = null;
            ClearAllResults();            
        }

        /// <summary>
        /// Sets the default parameters.
        /// </summary>
        /// <param name="defaults">The defaults.</param>
        public override void SetDefaultParameters(IFeedAndSpeedDefaults defaults)
        {
            // Requires non-null defaults with a non-null property list. The Cast is lazy and runs
            // when SetCuttingConditionProperty enumerates it.
            var props = defaults.ObjectPropertyValues.Cast<IObjectPropertyValueExtended>();

            //get the cut condition
            SetCuttingConditionProperty(props);

        }

        /// <summary>
        /// Restores the persisted defaults.
        /// </summary>
        /// <param name="savedData">The saved data.</param>
        public override void RestorePersistedDefaults(IFeedAndSpeedCalculationInput savedData)
        {
            if (savedData == null)
            {
                return;
            }

            // Saved input that belongs to a different calculation type is ignored, leaving the
            // current values as they are.
            var savedDataAsIFeedAndSpeedCalculationInputForIndexableDrill = savedData as IFeedAndSpeedCalculationInputForIndexableDrill;
            if (savedDataAsIFeedAndSpeedCalculationInputForIndexableDrill == null)
            {
                return;            
            }

            // Depth and condition go through their setters, which can start an update unless the
            // model is initializing or an update is pending. Feed and speed are written on the
            // backing fields and trigger nothing.
            DepthOfHole = savedDataAsIFeedAndSpeedCalculationInputForIndexableDrill.FeatureDepthOfHole;
            CuttingCondition = savedDataAsIFeedAndSpeedCalculationInputForIndexableDrill.CuttingCondition;
            _feed.Value = savedDataAsIFeedAndSpeedCalculationInputForIndexableDrill.Feed;
            _speed.Value = savedDataAsIFeedAndSpeedCalculationInputForIndexableDrill.CuttingSpeed;
        }

        /// <summary>
        /// Rebuilds the results from data.
        /// </summary>
        public override void RebuildResultsFromData(IEnumerable<IObjectPropertyValueExtended> props, bool isDefault)
        {
            // Copies the incoming sequence into a list that the helper calls below search by
            // column name.
            var properties = new List<IObjectPropertyValueExtended>(props);

            // For defaults, the result keys come from the stored recommendation levels, so they
            // reflect the machining style chosen by UpdateInputParametersDefaults.
            if (isDefault)
            {
                string advanceKey = FeedAndSpeedHelper.GetFeedPerRevolutionEntryByRecommendation(_feedRecommendation);
                string speedKey = FeedAndSpeedHelper.GetSpeedEntryByRecommendation(_speedRecommendation);

                // The same setter handles both the advance key and the speed key; their titles are
                // then read from the user-input text of those properties.
                SetFeedResultProperty(advanceKey, properties);
                SetFeedResultProperty(speedKey, properties);

                //Get Title
                _feed.Title = GetUserInputText(properties, advanceKey);
                _speed.Title = GetUserInputText(properties, speedKey);
            }
            else
            {
                // For non-default results, the user's current feed and speed are written under the
                // "Advance" and "Speed" result names instead.
                UpdateFeedResultValue("Advance", Feed.Value);
                UpdateFeedResultValue("Speed", Speed.Value);
            }

            // The spindle speed, penetration rate, MRR, power, torque and machining time results
            // are set in both cases.
            SetFeedResultProperty(FixedProperties.SpindleSpeedDefault, properties);
            SetFeedResultProperty(FixedProperties.PenetrationRateDefault, properties);
            SetFeedResultProperty(FixedProperties.MRRDefault, properties);
            SetFeedResultProperty("PowerAtTool", properties);
            SetFeedResultProperty("TorqueAtTool", properties);
            SetFeedResultProperty(FixedProperties.MachiningTimeDefault, properties);
             
                        
        }

        /// <summary>
        /// Broadcasts the unit change to all nested classes.
        /// </summary>
        protected override void BroadcastUnitChange()
        {
            // The base change is applied first, then each nested range takes the new unit; null
            // ranges are skipped.
            base.BroadcastUnitChange();
            if (Speed != null)
            {
                Speed.Unit = Unit;
            }
            if (Feed != null)
            {
                Feed.Unit = Unit;
            }

        }

        /// <summary>
        /// Sets the cutting condition property.
        /// </summary>
        /// <param name="defaultProps">The default props.</param>
        private void SetCuttingConditionProperty(IEnumerable<IObjectPropertyValueExtended> defaultProps)
        {
            // Collects every cutting-condition entry, matching the column name case-insensitively.
            IList<IObjectPropertyValueExtended> cutConditions = defaultProps.Where(p => p.Info.ColumnName.Equals(FixedProperties.CuttingCondition, 
                StringComparison.OrdinalIgnoreCase)).ToList();

            if (cutConditions.Any())
            {
                // Entries are grouped by numeric value and the first of each is kept, so a repeated
                // value yields a single key. The name falls back to
                // the enum description when no language-specific name is present.
                CuttingConditions = cutConditions.Where(p => p.NumericValue.HasValue).GroupBy(p => p.NumericValue.Value).Select(g => g.First())
                    .ToDictionary(p => (CuttingCondition)p.NumericValue.Value, 
                                  p => (p as IObjectPropertyValueWithPropertyLangSpecInfo)?.LanguageSpecificPropertyName
                                       ?? ((CuttingCondition)p.NumericValue.Value).Description());
                 
                // On open/create with saved data, the current condition is kept so that a restored
                // value survives. Every other load type resets it to the first key the dictionary
                // enumerates.
                switch (LoadType)
                {
                    case FeedsAndSpeedsLoadType.OpenCreateMode:                        
                         if (!HasSavedData)
                         {
                            // Assigning through the property can start a condition-change update,
                            // unless the model is initializing or an update is pending.
                            CuttingCondition = CuttingConditions.First().Key;
                         }
                         break;
                    default:
                            CuttingCondition = CuttingConditions.First().Key;
                        break; 
                }
            }
            else
            {

                // When the defaults list no conditions, a single Default_General choice is
                // offered, named with the enum's ToString text.
                CuttingConditions = new Dictionary<CuttingCondition, string>()
                {
                    { CuttingCondition.Default_General , CuttingCondition.Default_General.ToString()}
                };

                CuttingCondition = CuttingConditions.First().Key;
            }
        }
    }
}
