/*
 * Drill feeds-and-speeds model that holds the user-editable feed and cutting-speed ranges and the
 * coolant choice, turns them into a solid-drill calculation input, and folds calculation results
 * back into those ranges. After defaults are loaded, setting Feed, Speed or Coolant starts a full
 * asynchronous update, unless an update is already requested or the model is initializing.
 * SetDefaultParameters fills the coolant list. UpdateDataResults fills the feed and speed ranges,
 * the diameter, the flute count and the chosen defaults from the returned properties, then stores
 * Info. RebuildResultsFromData uses the recommendation levels picked there to choose which result
 * entries to show, and LoadType with HasSavedData decides whether saved values or fresh defaults
 * win.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using MiviNor.Common.Core;
using MiviNor.Common.DrateDex.Property;
using MiviNor.DataContracts.FeedAndSpeed;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.FeedAndSpeed;
using MiviNor.Enumerations;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Pub;
using MiviNor.Interface;

namespace MiviNor.Data.FeedAndSpeed
{
    public class FeedAndSpeedDrillModel : FeedsAndSpeedsDataModel, IFeedAndSpeedDrillModel
    {
        /// <summary>
        /// Restore and default paths write this field directly rather than through the Coolant
        /// setter, so they never start an update or raise a change notification.
        /// </summary>
        private Coolant _coolant;
        private IList<Coolant> _coolants;
        private IFeedAndSpeedRange _speed;
        private IFeedAndSpeedRange _feed;
        /// <summary>
        /// Diameter and flute count come only from returned calculation properties, in
        /// UpdateInputParametersDefaults, and are sent back unchanged in the next calculation
        /// input.
        /// </summary>
        private decimal _cuttingDiameter;
        private short _numberOfFlutes;

        public IFeedAndSpeedRange Feed
        {
            get { return _feed; }
            set
            {
                // Only a different reference counts as a change, so mutating the current range
                // object starts no update. Before defaults are loaded the assignment is dropped
                // entirely, not deferred.
                if (ReferenceEquals(_feed, value) || !DefaultsLoaded)
                {
                    return;
                }

                _feed = value;

                // While an update is pending or the model is initializing, the new value is kept
                // but no further update or notification is started.
                if (!UpdateDataRequested && !IsInitializing)
                {
                    LoadType = FeedsAndSpeedsLoadType.FullUpdate;
                    UpdateDataAsync();
                    RaisePropertyChanged("Feed");
                }
            }
        }

        public IFeedAndSpeedRange Speed
        {
            get { return _speed; }
            set
            {
                if (ReferenceEquals(_speed, value) || !DefaultsLoaded)
                {
                    return;
                }

                _speed = value;

                if (!UpdateDataRequested && !IsInitializing)
                {
                    LoadType = FeedsAndSpeedsLoadType.FullUpdate;
                    UpdateDataAsync();
                    RaisePropertyChanged("Speed");
                }
            }
        }

        public Coolant Coolant
        {
            get { return _coolant; }
            set
            {
                // Unlike Feed and Speed, coolant is accepted even before defaults are loaded.
                if (_coolant == value)
                {
                    return;
                }

                _coolant = value;

                if (!UpdateDataRequested && !IsInitializing)
                {
                    LoadType = FeedsAndSpeedsLoadType.FullUpdate;
                    UpdateDataAsync();
                    RaisePropertyChanged("Coolant");
                }
            }
        }

        public IList<Coolant> Coolants
        {
            get { return _coolants; }
            set
            {
                // A non-empty new list selects its first coolant only when there is no saved data,
                // so a restored coolant survives. A null or empty list falls back to None. Both
                // notifications are raised because the selection may have changed without going
                // through the Coolant setter.
                if (!ReferenceEquals(_coolants, value))
                {
                    _coolants = value;

                    if (_coolants != null && _coolants.Any())
                    {
                        if (!HasSavedData)
                        {
                            _coolant = _coolants.First();
                        }
                    }
                    else
                    {
                        _coolant = Coolant.None;
                    }

                    RaisePropertyChanged("Coolants");
                    RaisePropertyChanged("Coolant");
                }
            }
        }

        public decimal CuttingDiameter
        {
            get { return _cuttingDiameter; }
        }

        /// <summary>
        /// These start as General for feed and Light for speed. UpdateInputParametersDefaults
        /// replaces them when the default machining style matches Light, General or Heavy, and
        /// RebuildResultsFromData reads them to pick result entries.
        /// </summary>
        protected FeedsAndSpeedsRecommendation _feedRecommendation = FeedsAndSpeedsRecommendation.General;
        protected FeedsAndSpeedsRecommendation _speedRecommendation = FeedsAndSpeedsRecommendation.Light;

        public FeedAndSpeedDrillModel(IToolAssembly assembly, Units unit, IFeedAndSpeedHelper feedAndSpeedHelper) : base(assembly, unit, feedAndSpeedHelper)
        {
            // The feed range gets separate decimal-place counts for inch and metric, while the
            // speed range uses the range type's own precision.
            _feed = new FeedAndSpeedRange(unit, FeedAndSpeedHelper.FeedDecimalPlacesInch, FeedAndSpeedHelper.FeedDecimalPlacesMetric);
            _speed = new FeedAndSpeedRange(unit);
        }

        protected override IFeedAndSpeedCalculationInput GetFeedAndSpeedCalculationInput()
        {
            // The shared base fields are filled first, then the drill-only coolant, flutes,
            // diameter and the current feed and speed values.
            IFeedAndSpeedCalculationInputForSolidDrill input = new FeedAndSpeedCalculationInputForSolidDrill();
            InitializeFeedAndSpeedCalculationInput(input);
            input.Coolant = Coolant;
            input.NumOfFlutes = _numberOfFlutes;
            input.CuttingDiameter = CuttingDiameter;
            input.CuttingSpeed = Speed.Value;
            input.Feed = Feed.Value;

            return input;
        }

        public override void ResetModel()
        {
            base.ResetModel();
            // With Info cleared, UpdateInformationFromRecalculation returns early until
            // UpdateDataResults supplies new information.
            Info = null;
            ClearAllResults();
        }

        public override void SetDefaultParameters(IFeedAndSpeedDefaults defaults)
        {
            if (defaults == null || defaults.ObjectPropertyValues == null)
            {
                return;
            }

            // Every property whose column name equals the coolant column, ignoring case, counts.
            // Each numeric value goes through EnumFromString with None as the fallback, and
            // Distinct keeps first-seen order, so three entries where two map to the same coolant
            // give a two-item list.
            var coolantDefaults = defaults.ObjectPropertyValues.Cast<IObjectPropertyValueExtended>().Where(p => p.Info.ColumnName.Equals(FixedProperties.Coolant, StringComparison.OrdinalIgnoreCase)).ToList();
            
            if (coolantDefaults.Any())
            {
                _coolants = new List<Coolant>(coolantDefaults.Select(p => Convert.ToString(p.NumericValue).EnumFromString<Coolant>(FixedProperties.Coolant, Coolant.None)).Distinct());

                // On the initial load with saved data the restored coolant is kept; any other load
                // type resets the selection to the first listed coolant.
                if (LoadType == FeedsAndSpeedsLoadType.Initial)
                {
                    if (!HasSavedData)
                    {
                        _coolant = _coolants.First();
                    }
                } 
                else
                {
                    _coolant = _coolants.First();
                }
            }
            else
            {
                // With no coolant entries the list holds only None, which is also selected.
                _coolants = new List<Coolant>() { Coolant.None };
                _coolant = _coolants.FirstOrDefault();
            }          
        }

        public override void UpdateDataResults(IFeedAndSpeedInfo information)
        {
            if (information == null || information.ObjectPropertyValues == null)
            {
                // A non-null info object whose property values are null is rejected the same way
                // as a null argument.
                throw new ArgumentNullException("information");
            }

            var properties = information.ObjectPropertyValues.Cast<IObjectPropertyValueExtended>().ToList();

            var advanceGeneralUnitAndCallout = GetPropertyUnitAndCallout(FixedProperties.AdvanceGeneral, properties);
            var advanceGeneralValue = GetDecimalValueByPropertyColumnName(FixedProperties.AdvanceGeneral, properties);
            var advanceLightValue = GetDecimalValueByPropertyColumnName(FixedProperties.AdvanceLight, properties);
            var advanceHeavyValue = GetDecimalValueByPropertyColumnName(FixedProperties.AdvanceHeavy, properties);
            
            // The argument order is light, heavy, general, followed by the general entry's unit
            // and callout.
            Feed.UpdateDefaultInformation(Unit, advanceLightValue, advanceHeavyValue, advanceGeneralValue, advanceGeneralUnitAndCallout);
            
            var cuttingSpeedGeneralUnitAndCallout = GetPropertyUnitAndCallout(FixedProperties.CuttingSpeedGeneral, properties);
            var cuttingSpeedGeneralValue = GetDecimalValueByPropertyColumnName(FixedProperties.CuttingSpeedGeneral, properties);
            var cuttingSpeedLightValue = GetDecimalValueByPropertyColumnName(FixedProperties.CuttingSpeedLight, properties);
            var cuttingSpeedHeavyValue = GetDecimalValueByPropertyColumnName(FixedProperties.CuttingSpeedHeavy, properties);

            Speed.UpdateDefaultInformation(Unit,
               cuttingSpeedLightValue,
                cuttingSpeedHeavyValue,
               cuttingSpeedGeneralValue,
                cuttingSpeedGeneralUnitAndCallout);

            // Diameter, flutes and the default values are set before Info is replaced, so anything
            // reading Info in between still sees the previous data.
            UpdateInputParametersDefaults(information);

            Info = information;
        }

        public override void UpdateInformationFromRecalculation(IFeedAndSpeedInfo information)
        {
            if (Info == null || information == null)
            {
                return;
            }

            //Supportedfuntionlity doesn't send back objectPropertyValues, so this is to account for feed difference.
            if (information.ObjectPropertyValues == null)
            {
                return;
            }

            // Only the spindle speed, material removal rate and penetration rate defaults are
            // copied into the stored Info; everything else in Info is left as it was.
            var properties = information.ObjectPropertyValues.Cast<IObjectPropertyValueExtended>().ToList();
            var infoProperty = Info.ObjectPropertyValues.Cast<IObjectPropertyValueExtended>().ToList();
            // Feed from this call will have the smallest DC.
            UpdateInfoProperty(FixedProperties.SpindleSpeedDefault, properties.FirstOrDefault(p => p.Info.ColumnName.Equals(FixedProperties.SpindleSpeedDefault, StringComparison.OrdinalIgnoreCase)), infoProperty);
            UpdateInfoProperty(FixedProperties.MRRDefault, properties.FirstOrDefault(p => p.Info.ColumnName.Equals(FixedProperties.MRRDefault, StringComparison.OrdinalIgnoreCase)), infoProperty);
            UpdateInfoProperty(FixedProperties.PenetrationRateDefault, properties.FirstOrDefault(p => p.Info.ColumnName.Equals(FixedProperties.PenetrationRateDefault, StringComparison.OrdinalIgnoreCase)), infoProperty);
        }

        public override void RestorePersistedDefaults(IFeedAndSpeedCalculationInput savedData)
        {
            if (savedData == null)
            {
                return;
            }

            // The two checks are independent, so an input implementing both interfaces gets feed
            // and speed from the drilling interface while coolant comes from the solid-drill one.
            // Fields are written directly, so no update is triggered.
            if (savedData is IFeedAndSpeedCalculationInputForSolidDrill)
            {
                var drillData = savedData as IFeedAndSpeedCalculationInputForSolidDrill;
                _coolant = drillData.Coolant;
                _feed.Value = drillData.Feed;
                _speed.Value = drillData.CuttingSpeed;
            }

            if (savedData is IFeedAndSpeedCalculationInputForDrilling)
            {
                var data = savedData as IFeedAndSpeedCalculationInputForDrilling;
                _feed.Value = data.Feed;
                _speed.Value = data.CuttingSpeed;
            }
        }

        public void RecalculatePartialFeedsSpeeds()
        {
            // A request made while another update is pending is dropped, not queued.
            if (!UpdateDataRequested)
            {
                LoadType = FeedsAndSpeedsLoadType.PartialUpdateCuttingDataAndDefaults;
                UpdateDataAsync();
            }
        }

        public void RecalculateFullFeedsSpeeds()
        {
            if (!UpdateDataRequested)
            {
                // With this load type UpdateInputParametersDefaults overwrites the current feed
                // and speed values with the new defaults.
                LoadType = FeedsAndSpeedsLoadType.FullUpdateDefaultsOnly;
                UpdateDataAsync();
            }
        }

        private void UpdateInputParametersDefaults(IFeedAndSpeedInfo info)
        {
            if (info == null)
            {
                return;
            }

            var objectPropertyValue = info.ObjectPropertyValues.Cast<IObjectPropertyValueExtended>().ToList();
            _cuttingDiameter = GetDecimalValueByPropertyColumnName(FixedProperties.CuttingDiameter, objectPropertyValue);
            // Convert.ToInt16 rounds the decimal to the nearest whole number, ties to even, and
            // throws OverflowException outside the short range.
            _numberOfFlutes = Convert.ToInt16(GetDecimalValueByPropertyColumnName(FixedProperties.NoOfFlutes, objectPropertyValue));

            // Speed and feed take their default machining styles separately. A style matching none
            // of the three cases leaves the recommendation and the range Default unchanged.
            var inputParameters = GetDefaults();

            switch (inputParameters.DefaultCuttingSpeedMachiningStyle)
            {
                case MachiningStyle.Light:
                    _speedRecommendation = FeedsAndSpeedsRecommendation.Light;
                    Speed.Default = GetFeedSpeedInfoValue(objectPropertyValue, FixedProperties.CuttingSpeedLight);
                    break;
                case MachiningStyle.General:
                    _speedRecommendation = FeedsAndSpeedsRecommendation.General;
                    Speed.Default = GetFeedSpeedInfoValue(objectPropertyValue, FixedProperties.CuttingSpeedGeneral);
                    break;
                case MachiningStyle.Heavy:
                    _speedRecommendation = FeedsAndSpeedsRecommendation.Heavy;
                    Speed.Default = GetFeedSpeedInfoValue(objectPropertyValue, FixedProperties.CuttingSpeedHeavy);
                    break;
            }

            switch (inputParameters.DefaultFeedPerToothMachiningStyle)
            {
                case MachiningStyle.Light:
                    _feedRecommendation = FeedsAndSpeedsRecommendation.Light;
                    Feed.Default = GetFeedSpeedInfoValue(objectPropertyValue, FixedProperties.AdvanceLight);
                    break;
                case MachiningStyle.General:
                    _feedRecommendation = FeedsAndSpeedsRecommendation.General;
                    Feed.Default = GetFeedSpeedInfoValue(objectPropertyValue, FixedProperties.AdvanceGeneral);
                    break;
                case MachiningStyle.Heavy:
                    _feedRecommendation = FeedsAndSpeedsRecommendation.Heavy;
                    Feed.Default = GetFeedSpeedInfoValue(objectPropertyValue, FixedProperties.AdvanceHeavy);
                    break;
            }

            // Initial load applies defaults only when nothing was saved. Both full updates always
            // apply them, and the partial update keeps the user's values while the Default values
            // still refresh.
            if (LoadType == FeedsAndSpeedsLoadType.Initial)
            {
                if (!HasSavedData)
                {
                    _speed.Value = _speed.Default;
                    _feed.Value = _feed.Default;
                }
            }
            else if (LoadType == FeedsAndSpeedsLoadType.FullUpdateDefaultsOnly || LoadType == FeedsAndSpeedsLoadType.FullUpdate)
            {
                _feed.Value = Feed.Default;
                _speed.Value = Speed.Default;
            }
        }

        protected override void BroadcastUnitChange()
        {
            base.BroadcastUnitChange();

            // Each range is told the new unit after the base has handled the change.
            if (Speed != null)
            {
                Speed.Unit = Unit;
            }

            if (Feed != null)
            {
                Feed.Unit = Unit;
            }
        }

        public override void RebuildResultsFromData(IEnumerable<IObjectPropertyValueExtended> properties, bool isDefault)
        {
            // For default results, the shown feed and speed entries follow the recommendation
            // level, so a Heavy speed recommendation shows CuttingSpeedHeavy, and the range titles
            // come from those entries. Otherwise the Advance and CuttingSpeed results are
            // overwritten with the user's current values.
            if (isDefault)
            {
                var feedEntryName = FeedAndSpeedHelper.GetFeedPerRevolutionEntryByRecommendation(_feedRecommendation);
                var speedEntryName = GetSpeedEntryByRecommendation();

                SetFeedResultProperty(feedEntryName, properties);
                SetFeedResultProperty(speedEntryName, properties);

                _feed.Title = GetUserInputText(properties, feedEntryName);
                _speed.Title = GetUserInputText(properties, speedEntryName);                
            }
            else
            {
                UpdateFeedResultValue("Advance", _feed.Value);
                UpdateFeedResultValue("CuttingSpeed", _speed.Value);
            }

            // Spindle speed, penetration rate, removal rate, power and torque results are set in
            // both cases.
            SetFeedResultProperty(FixedProperties.SpindleSpeedDefault, properties);
            SetFeedResultProperty(FixedProperties.PenetrationRateDefault, properties);
            SetFeedResultProperty(FixedProperties.MRRDefault, properties);
            SetFeedResultProperty("PowerAtTool", properties);
            SetFeedResultProperty("TorqueAtTool", properties);
        }
        
        private string GetSpeedEntryByRecommendation()
        {
            // A recommendation outside Light, General and Heavy yields this empty name.
            var returnValue = string.Empty;

            switch (_speedRecommendation)
            {
                case FeedsAndSpeedsRecommendation.Light:
                    returnValue = FixedProperties.CuttingSpeedLight;
                    break;
                case FeedsAndSpeedsRecommendation.General:
                    returnValue = FixedProperties.CuttingSpeedGeneral;
                    break;
                case FeedsAndSpeedsRecommendation.Heavy:
                    returnValue = FixedProperties.CuttingSpeedHeavy;
                    break;
            }

            return returnValue;
        }
    }
}
