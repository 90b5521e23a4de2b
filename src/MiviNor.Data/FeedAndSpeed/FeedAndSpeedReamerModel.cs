/*
 * Holds a reamer's feed-per-tooth and cutting-speed ranges and drives their recalculation.
 * Changing Feed or Speed, or calling either Recalculate method, sets LoadType and starts
 * UpdateDataAsync unless an update is already requested. Returned data comes back through
 * UpdateDataResults, which fills both ranges from the light, general and heavy column values,
 * picks defaults and recommendation levels in UpdateInputParametersDefaults, and only then stores
 * Info. GetFeedAndSpeedCalculationInput packs the current values into a drilling calculation
 * input. RebuildResultsFromData reads the recommendation fields that UpdateInputParametersDefaults
 * set, so it gives the intended entries only after a data load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiviNor.Common.DrateDex.Property;
using MiviNor.DataContracts.FeedAndSpeed;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.FeedAndSpeed;
using MiviNor.Enumerations.Constants;
using MiviNor.Interface;

namespace MiviNor.Data.FeedAndSpeed
{
    public class FeedAndSpeedReamerModel : FeedsAndSpeedsDataModel, IFeedAndSpeedReamerModel
    {
        #region Private Variable

        /// <summary>
        /// Both ranges are created in the constructor and replaced only through the Feed and Speed
        /// setters.
        /// </summary>
        private IFeedAndSpeedRange _speed;
        private IFeedAndSpeedRange _feed;
        /// <summary>
        /// Stays zero until UpdateInputParametersDefaults reads the flute count, and that zero
        /// would go into any calculation input built before then.
        /// </summary>
        private short _numberOfFlutes;
        /// <summary>
        /// Recommendation levels that choose which column RebuildResultsFromData reports;
        /// UpdateInputParametersDefaults overwrites them from the machining-style defaults.
        /// </summary>
        private FeedsAndSpeedsRecommendation _feedRecommendation = FeedsAndSpeedsRecommendation.High;
        private FeedsAndSpeedsRecommendation _speedRecommendation = FeedsAndSpeedsRecommendation.Low;

        #endregion Private Variable

        #region Public Properties

        public IFeedAndSpeedRange Feed
        {
            get { return _feed; }
            set
            {
                // Returns early on the same instance, so assigning the current range again starts
                // no recalculation.
                if (_feed == value) { return; }

                // The cast stores null for any implementation other than FeedAndSpeedRange.
                _feed = (value as FeedAndSpeedRange);
                // While loading or during a pending update, the value is stored with no
                // recalculation and no change notification; UpdateInputParametersDefaults raises
                // the notifications itself at the end of a load.
                if (UpdateDataRequested == false && IsInitializing == false)
                {
                    // PartialParent marks a partial load, so UpdateInputParametersDefaults keeps
                    // the values the user entered instead of resetting them to defaults.
                    LoadType = FeedsAndSpeedsLoadType.PartialParent;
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
                if (_speed == value) { return; }

                _speed = (value as FeedAndSpeedRange);
                if (UpdateDataRequested == false && IsInitializing == false)
                {
                    LoadType = FeedsAndSpeedsLoadType.PartialParent;
                    UpdateDataAsync();
                    RaisePropertyChanged("Speed");
                }
            }
        }

        /// <summary>
        /// Recalculates while keeping the user's feed and speed, because PartialParent skips the
        /// reset to defaults.
        /// </summary>
        public void RecalculatePartialFeedsSpeeds()
        {
            if (UpdateDataRequested == false)
            {
                LoadType = FeedsAndSpeedsLoadType.PartialParent;
                UpdateDataAsync();
            }
        }

        /// <summary>
        /// A Full load makes UpdateInputParametersDefaults overwrite feed and speed with the newly
        /// read defaults.
        /// </summary>
        public void RecalculateFullFeedsSpeeds()
        {
            if (UpdateDataRequested == false)
            {
                LoadType = FeedsAndSpeedsLoadType.Full;
                UpdateDataAsync();
            }
        }

        public decimal CuttingDiameter { get; set; }

        #endregion Public Properties

        #region Constructor

        public FeedAndSpeedReamerModel(IToolAssembly assembly, Units unit, IFeedAndSpeedHelper feedAndSpeedHelper) : base(assembly, unit, feedAndSpeedHelper)
        {
            _speed = new FeedAndSpeedRange(unit);
            // Feed gets the helper's inch and metric decimal places, while speed uses the range's
            // own rounding.
            _feed = new FeedAndSpeedRange(unit, FeedAndSpeedHelper.FeedDecimalPlacesInch, FeedAndSpeedHelper.FeedDecimalPlacesMetric);
        }

        #endregion Constructor

        #region Abstract Methods

        #region Base Model Calculation

        /// <summary>
        /// Builds a drilling input from the shared base fields plus this model's flute count,
        /// diameter and current feed and speed values.
        /// </summary>
        protected override IFeedAndSpeedCalculationInput GetFeedAndSpeedCalculationInput()
        {
            var information = new FeedAndSpeedCalculationInputForDrilling();

            InitializeFeedAndSpeedCalculationInput(information);

            information.NumOfFlutes = _numberOfFlutes;
            information.CuttingDiameter = CuttingDiameter;
            information.CuttingSpeed = Speed.Value;
            information.Feed = Feed.Value;

            return information;
        }

        /// <summary>
        /// Clears Info as well as the results, so UpdateInformationFromRecalculation does nothing
        /// until UpdateDataResults runs again.
        /// </summary>
        public override void ResetModel()
        {
            base.ResetModel();
            Info = null;
            ClearAllResults();
        }

        #endregion Base Model Calculation

        #region Update Data

        public override void SetDefaultParameters(IFeedAndSpeedDefaults defaults)
        {
        }

        /// <summary>
        /// Fills each range with light values as the floor, heavy values as the ceiling and the
        /// general value as the default. It then sets recommendations and values. Info is assigned
        /// last, so it is only set if every earlier step succeeded.
        /// </summary>
        public override void UpdateDataResults(IFeedAndSpeedInfo information)
        {
            // A missing info object and a missing property list both give the same
            // ArgumentNullException.
            if (information == null || information.ObjectPropertyValues == null)
            {
                throw new ArgumentNullException("information");
            }

            var properties = information.ObjectPropertyValues.Cast<IObjectPropertyValueExtended>().ToList();

            var feedUnitAndCallout = GetPropertyUnitAndCallout(FixedProperties.FeedPerToothGeneral, properties);
            var feedDefaultValue = GetDecimalValueByPropertyColumnName(FixedProperties.FeedPerToothGeneral, properties);
            var feedLightFloorValue = GetDecimalValueByPropertyColumnName(FixedProperties.FeedPerToothLight, properties);
            var feedHeavyCeilingValue = GetDecimalValueByPropertyColumnName(FixedProperties.FeedPerToothHeavy, properties);
            Feed.UpdateDefaultInformation(Unit, feedLightFloorValue, feedHeavyCeilingValue, feedDefaultValue, feedUnitAndCallout, true);

            var speedUnitAndCallout = GetPropertyUnitAndCallout(FixedProperties.CuttingSpeedGeneral, properties);
            var speedDefaultValue = GetDecimalValueByPropertyColumnName(FixedProperties.CuttingSpeedGeneral, properties);
            var speedLightFloorValue = GetDecimalValueByPropertyColumnName(FixedProperties.CuttingSpeedLight, properties);
            var speedHeavyCeilingValue = GetDecimalValueByPropertyColumnName(FixedProperties.CuttingSpeedHeavy, properties);
            Speed.UpdateDefaultInformation(Unit, speedLightFloorValue, speedHeavyCeilingValue, speedDefaultValue, speedUnitAndCallout, true);

            UpdateInputParametersDefaults(information);

            Info = information;
        }

        /// <summary>
        /// Passes the new unit on to both ranges so their values and formatting follow the model's
        /// unit.
        /// </summary>
        protected override void BroadcastUnitChange()
        {
            base.BroadcastUnitChange();

            if (Speed != null) { Speed.Unit = Unit; }
            if (Feed != null) { Feed.Unit = Unit; }
        }

        /// <summary>
        /// Copies four recalculated values into the stored Info by case-insensitive column name. It
        /// returns silently when there is no stored Info or no new data.
        /// </summary>
        public override void UpdateInformationFromRecalculation(IFeedAndSpeedInfo information)
        {
            if (Info == null || information == null) { return; }
            if (information.ObjectPropertyValues == null) { return; }

            var newValues = information.ObjectPropertyValues.Cast<IObjectPropertyValueExtended>().ToList();
            var infoValues = Info.ObjectPropertyValues.Cast<IObjectPropertyValueExtended>().ToList();

            UpdateInfoProperty(FixedProperties.AdvanceDefault, newValues.FirstOrDefault(p => p.Info.ColumnName.Equals(FixedProperties.AdvanceDefault, StringComparison.OrdinalIgnoreCase)), infoValues);
            UpdateInfoProperty(FixedProperties.SpindleSpeedDefault, newValues.FirstOrDefault(p => p.Info.ColumnName.Equals(FixedProperties.SpindleSpeedDefault, StringComparison.OrdinalIgnoreCase)), infoValues);
            UpdateInfoProperty(FixedProperties.CuttingSpeedDefault, newValues.FirstOrDefault(p => p.Info.ColumnName.Equals(FixedProperties.CuttingSpeedDefault, StringComparison.OrdinalIgnoreCase)), infoValues);
            UpdateInfoProperty(FixedProperties.CuttingDiameter, newValues.FirstOrDefault(p => p.Info.ColumnName.Equals(FixedProperties.CuttingDiameter, StringComparison.OrdinalIgnoreCase)), infoValues);
        }

        /// <summary>
        /// Writes the fields' values directly, bypassing the setters, so restoring saved data
        /// starts no recalculation.
        /// </summary>
        public override void RestorePersistedDefaults(IFeedAndSpeedCalculationInput savedData)
        {
            if (savedData == null) { return; }

            _feed.Value = savedData.Feed;
            _speed.Value = savedData.CuttingSpeed;
        }

        #endregion Update Data

        #region Rebuild Results

        public override void RebuildResultsFromData(IEnumerable<IObjectPropertyValueExtended> properties, bool isDefault)
        {
            // For default results, the reported entries are the columns picked by the current
            // recommendation levels, and the range titles come from those same entries.
            if (isDefault)
            {
                var feedEntryRecommendation = GetFeedEntryByRecommendation();
                var speedEntryRecommendation = GetSpeedEntryByRecommendation();

                SetFeedResultProperty(feedEntryRecommendation, properties);
                SetFeedResultProperty(speedEntryRecommendation, properties);

                _feed.Title = GetUserInputText(properties, feedEntryRecommendation);
                _speed.Title = GetUserInputText(properties, speedEntryRecommendation);
            }
            else
            {
                // For non-default results, the user's current speed and feed overwrite the result
                // values.
                UpdateFeedResultValue("CuttingSpeed", _speed.Value);
                UpdateFeedResultValue(FixedProperties.FeedPerTooth, _feed.Value);
            }

            // Advance, diameter and spindle speed are reported in both cases.
            SetFeedResultProperty(FixedProperties.AdvanceDefault, properties);
            SetFeedResultProperty(FixedProperties.CuttingDiameter, properties);
            SetFeedResultProperty(FixedProperties.SpindleSpeedDefault, properties);
        }

        #endregion Rebuild Results

        #endregion Abstract Methods

        #region Private Methods

        /// <summary>
        /// Maps Low to the light column, High to the general column and Heavy to the heavy column;
        /// any other level gives an empty string.
        /// </summary>
        private string GetFeedEntryByRecommendation()
        {
            string entryText = string.Empty;
            switch (_feedRecommendation)
            {
                case FeedsAndSpeedsRecommendation.Low:
                    entryText = FixedProperties.FeedPerToothLight;
                    break;

                case FeedsAndSpeedsRecommendation.High:
                    entryText = FixedProperties.FeedPerToothGeneral;
                    break;

                case FeedsAndSpeedsRecommendation.Heavy:
                    entryText = FixedProperties.FeedPerToothHeavy;
                    break;
            }
            return entryText;
        }

        private string GetSpeedEntryByRecommendation()
        {
            string entryText = string.Empty;
            switch (_speedRecommendation)
            {
                case FeedsAndSpeedsRecommendation.Low:
                    entryText = FixedProperties.CuttingSpeedLight;
                    break;

                case FeedsAndSpeedsRecommendation.High:
                    entryText = FixedProperties.CuttingSpeedGeneral;
                    break;

              case FeedsAndSpeedsRecommendation.Heavy:
                    entryText = FixedProperties.CuttingSpeedHeavy;
                    break;
            }
            return entryText;
        }

        #endregion Private Methods

        /// <summary>
        /// Reads diameter and flute count and picks feed and speed defaults and recommendation
        /// levels from the machining-style defaults. Depending on LoadType, it may then reset the
        /// values to those defaults.
        /// </summary>
        private void UpdateInputParametersDefaults(IFeedAndSpeedInfo info)
        {
            if (info == null) { return; }

            var infoProperties = info.ObjectPropertyValues.Cast<IObjectPropertyValueExtended>().ToList();
            var machiningDefaults = GetDefaults();

            CuttingDiameter = GetDecimalValueByPropertyColumnName(FixedProperties.CuttingDiameter, infoProperties);

            // Convert.ToInt16 rounds the decimal to the nearest whole number, so 4.0 gives 4, and
            // it throws OverflowException outside the short range.
            _numberOfFlutes = Convert.ToInt16(GetDecimalValueByPropertyColumnName(FixedProperties.NoOfFlutes, infoProperties));
            // Speed and feed styles are chosen independently; a Heavy speed style with a Light
            // feed style gives recommendations Heavy and Low. A style outside these three cases
            // leaves both the recommendation and the default unchanged.
            switch (machiningDefaults.DefaultCuttingSpeedMachiningStyle)
            {
                case MachiningStyle.Light:
                    _speedRecommendation = FeedsAndSpeedsRecommendation.Low;
                    Speed.Default = GetFeedSpeedInfoValue(infoProperties, FixedProperties.CuttingSpeedLight);
                    break;

                case MachiningStyle.General:
                    _speedRecommendation = FeedsAndSpeedsRecommendation.High;
                    Speed.Default = GetFeedSpeedInfoValue(infoProperties, FixedProperties.CuttingSpeedGeneral);
                    break;

                case MachiningStyle.Heavy:
                    _speedRecommendation = FeedsAndSpeedsRecommendation.Heavy;
                    Speed.Default = GetFeedSpeedInfoValue(infoProperties, FixedProperties.CuttingSpeedHeavy);
                    break;
            }

            switch (machiningDefaults.DefaultFeedPerToothMachiningStyle)
            {
                case MachiningStyle.Light:
                    _feedRecommendation = FeedsAndSpeedsRecommendation.Low;
                    Feed.Default = GetFeedSpeedInfoValue(infoProperties, FixedProperties.FeedPerToothLight);
                    break;

                case MachiningStyle.General:
                    _feedRecommendation = FeedsAndSpeedsRecommendation.High;
                    Feed.Default = GetFeedSpeedInfoValue(infoProperties, FixedProperties.FeedPerToothGeneral);
                    break;

                case MachiningStyle.Heavy:
                    _feedRecommendation = FeedsAndSpeedsRecommendation.Heavy;
                    Feed.Default = GetFeedSpeedInfoValue(infoProperties, FixedProperties.FeedPerToothHeavy);
                    break;
            }

            // Loading an existing item keeps its saved values and falls back to defaults only when
            // nothing was saved.
            if (LoadType == FeedsAndSpeedsLoadType.LoadExisting)
            {
                if (!HasSavedData)
                {
                    _speed.Value = _speed.Default;
                    _feed.Value = _feed.Default;
                }
            }

            else if (LoadType == FeedsAndSpeedsLoadType.Full || LoadType == FeedsAndSpeedsLoadType.FullUpdateDefaultsOnly)
            {
                _speed.Value = _speed.Default;
                _feed.Value = _feed.Default;
            }

            // Raised here for every load type, because the fields above were written directly and
            // the setters' notifications never ran.
            RaisePropertyChanged("Feed");
            RaisePropertyChanged("Speed");
        }
    }
}
