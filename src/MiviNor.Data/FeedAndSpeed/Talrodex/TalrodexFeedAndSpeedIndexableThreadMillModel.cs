/*
 * Models feed and speed for a solid thread mill, where only cutting speed is calculated: Feed
 * always returns null and ignores assignments. UpdateDataResults reads the cutting diameter and
 * the three speed columns into the Speed range. UpdateInputParametersDefaults then picks the
 * default from the machining style or the dry-machining coolant, and uses LoadType to decide
 * whether to overwrite the current value. Assigning a new Speed range, or calling a Recalculate
 * method, sets LoadType and starts UpdateDataAsync, while UpdateDataRequested keeps a second
 * update from starting. RebuildResultsFromData writes the recommended or user speed, plus the
 * spindle speed, into the results.
 */
using MiviNor.Common.Core;
using MiviNor.Common.DrateDex.Property;
using MiviNor.DataContracts.FeedAndSpeed;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.FeedAndSpeed;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Pub;
using MiviNor.Interface;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace MiviNor.Data.FeedAndSpeed.Talrodex
{

    public class TalrodexFeedAndSpeedIndexableThreadMillModel : FeedsAndSpeedsDataModel, IFeedAndSpeedIndexableThreadMillModel
    {
        /// <summary>
        /// Speed chosen from the machining style before the dry-machining override; the helper
        /// restores it when the coolant is not AirBlast.
        /// </summary>
        private decimal _speedDefault;

        #region Private Fields

        /// <summary>
        /// Backing range for Speed, created in the constructor so that Speed is non-null before any
        /// data load.
        /// </summary>
        private FeedAndSpeedRange _speed;

        #endregion

        #region Calculation Results

        public IFeedAndSpeedRange Feed
        {
            get { return null; }
            set { }
        }

        public IFeedAndSpeedRange Speed
        {
            get { return _speed; }
            set
            {
                // Reference comparison: assigning the same range object does nothing, and changes
                // made through the range's own members never reach this setter.
                if (_speed == value)
                {
                    return;
                }
                // A value that is not a FeedAndSpeedRange is stored as null.
                _speed = value as FeedAndSpeedRange;
                // Only assignments made outside an update or initialization trigger work; during
                // those phases the range is swapped silently. CustomCritical keeps the user's
                // speed, because UpdateInputParametersDefaults overwrites values only for
                // ToolChange and Preferences.
                if (!UpdateDataRequested && !IsInitializing)
                {
                    LoadType = FeedsAndSpeedsLoadType.CustomCritical;
                    UpdateDataAsync();
                    RaisePropertyChanged("Speed");
                }
            }
        }

        #endregion //Calculation Results

        #region Cutting Info

        public decimal CuttingDiameter { get; set; }

        #endregion // Cutting Info

        /// <summary>
        /// Starts at Light and is changed only by UpdateInputParametersDefaults.
        /// RebuildResultsFromData uses it to pick the speed column reported as the default result.
        /// </summary>
        private FeedsAndSpeedsRecommendation _speedRecommendation = FeedsAndSpeedsRecommendation.Light;

        public TalrodexFeedAndSpeedIndexableThreadMillModel(IToolAssembly assembly, Units unit, IFeedAndSpeedHelper feedAndSpeedHelper)
            : base(assembly, unit, feedAndSpeedHelper)
        {
            _speed = new FeedAndSpeedRange(unit);
        }

        protected override IFeedAndSpeedCalculationInput GetFeedAndSpeedCalculationInput()
        {
            IFeedAndSpeedCalculationInputForThreading calculationInput = new FeedAndSpeedCalculationInputForThreading();

            InitializeFeedAndSpeedCalculationInput(calculationInput);

            // The cutting diameter is sent as the feature diameter, and no feed is supplied
            // because this model calculates speed only.
            calculationInput.FeatureDiameter = CuttingDiameter;

            calculationInput.CuttingSpeed = Speed.Value;

            calculationInput.DryMachiningCoolant = DryMachiningCoolant;

            return calculationInput;
        }

        /// <summary>
        /// Resets all the properties back to null and sets Info to null
        /// </summary>
        public override void ResetModel()
        {
            base.ResetModel();
            Info = null;
            ClearAllResults();
        }

        public override void UpdateDataResults(IFeedAndSpeedInfo information)
        {
            if (information == null || information.ObjectPropertyValues == null)
            {
                // The same exception is thrown when only ObjectPropertyValues is null.
                throw new ArgumentNullException("information");
            }

            IList<IObjectPropertyValueExtended> objectPropertyValueList = information.ObjectPropertyValues.Cast<IObjectPropertyValueExtended>().ToList();
           
            // Input Info
            CuttingDiameter = GetDecimalValueByPropertyColumnName(FixedProperties.CuttingDiameter, objectPropertyValueList);
            // Unit and callout are taken from the general speed column and applied to all three
            // speeds.
            IPropertyUnitAndCallout unit = GetPropertyUnitAndCallout(FixedProperties.CuttingSpeedGeneral, objectPropertyValueList);
            decimal speedGeneral = GetDecimalValueByPropertyColumnName(FixedProperties.CuttingSpeedGeneral, objectPropertyValueList);
            decimal speedLight = GetDecimalValueByPropertyColumnName(FixedProperties.CuttingSpeedLight, objectPropertyValueList);
            decimal speedHeavy = GetDecimalValueByPropertyColumnName(FixedProperties.CuttingSpeedHeavy, objectPropertyValueList);

            // The arguments go light, heavy, general, which is not the order they are read in.
            Speed.UpdateDefaultInformation(Unit, speedLight, speedHeavy, speedGeneral, unit, true);

            // Bounds are set before the default is picked, and Info is assigned only after the
            // defaults are in place.
            UpdateInputParametersDefaults(information);

            Info = information;
        }

        protected override void BroadcastUnitChange()
        {
            base.BroadcastUnitChange();

            // The base class updates Unit first, then the range takes the same unit so it follows
            // the model.
            if(Speed != null)
            {
                Speed.Unit = Unit;
            }
        }

        private void UpdateInputParametersDefaults(IFeedAndSpeedInfo info)
        {
            if (info == null)
            {
                return;
            }

            List<IObjectPropertyValueExtended> objectPropertyValueList = info.ObjectPropertyValues.Cast<IObjectPropertyValueExtended>().ToList();
            IFeedAndSpeedDefaults defaults = GetDefaults();

            // Same style-to-column mapping as the indexable milling model, for speed only. A style
            // outside the three cases leaves the default and the recommendation unchanged.
            switch (defaults.DefaultCuttingSpeedMachiningStyle)
            {
                case MachiningStyle.Light:
                    _speedRecommendation = FeedsAndSpeedsRecommendation.Light;
                    Speed.Default = GetFeedSpeedInfoValue(objectPropertyValueList, FixedProperties.CuttingSpeedLight);                    
                    break;
                case MachiningStyle.General:
                    _speedRecommendation = FeedsAndSpeedsRecommendation.General;
                    Speed.Default = GetFeedSpeedInfoValue(objectPropertyValueList, FixedProperties.CuttingSpeedGeneral);                    
                    break;
                case MachiningStyle.Heavy:
                    _speedRecommendation = FeedsAndSpeedsRecommendation.Heavy;
                    Speed.Default = GetFeedSpeedInfoValue(objectPropertyValueList, FixedProperties.CuttingSpeedHeavy);                   
                    break;
            }

            _speedDefault = Speed.Default;

            if (IsDryMachiningAvailable)
            {
                // With dry machining available, AirBlast picks the light speed and any other
                // coolant picks the general speed, regardless of style.
                Speed.Default = DryMachiningCoolant == Coolant.AirBlast ? GetFeedSpeedInfoValue(objectPropertyValueList, FixedProperties.CuttingSpeedLight)
                                                                        : GetFeedSpeedInfoValue(objectPropertyValueList, FixedProperties.CuttingSpeedGeneral);
            }          

            // A tool change with saved data keeps the restored speed, and Preferences always
            // resets to the default. Other load types, such as CustomCritical, keep the current
            // value.
            if (LoadType == FeedsAndSpeedsLoadType.ToolChange)
            {
                if (!HasSavedData)
                {
                    Speed.Value = Speed.Default;
                }
            }
            else if (LoadType == FeedsAndSpeedsLoadType.Preferences)
            {
                Speed.Value = Speed.Default;
            }

            // Default and Value were changed on the existing range, which bypasses the Speed
            // setter, so the change notice is raised here.
            RaisePropertyChanged("Speed");
        }

        public override void UpdateInformationFromRecalculation(IFeedAndSpeedInfo information)
        {
            // Do nothing
        }

        public override void SetDefaultParameters(IFeedAndSpeedDefaults defaults)
        {
            if (defaults == null || defaults.ObjectPropertyValues == null)
            {
                return;
            }

            IEnumerable<IObjectPropertyValueExtended> propValues = defaults.ObjectPropertyValues.Cast<IObjectPropertyValueExtended>().ToList();

            // Evaluates as (ToolChange and no saved data) or Preferences. Unlike the indexable
            // model, this method does not call base.SetDefaultParameters.
            if (LoadType == FeedsAndSpeedsLoadType.ToolChange && !HasSavedData || LoadType == FeedsAndSpeedsLoadType.Preferences)
            {
                decimal coolant = GetDecimalValueByPropertyColumnName(FixedProperties.Coolant, propValues);
                DryMachiningCoolant = CommonParseUtil.EnumFromString<Coolant>(coolant.ToString(CultureInfo.InvariantCulture), ArgumentNames.Coolant, Coolant.Flood, exceptionIfNameEmpty: false, exceptionOnFailedConversion: false);
            }

            IsDryMachiningAvailable = defaults.IsDryMachiningAvailable;
        }

        public override void RestorePersistedDefaults(IFeedAndSpeedCalculationInput savedData)
        {
            if (savedData == null)
            {
                return;
            }

            // Saved data is restored only when it is threading input, as produced by
            // GetFeedAndSpeedCalculationInput.
            if (!(savedData is IFeedAndSpeedCalculationInputForThreading calculationInput))
            {
                return;
            }

            // Written on the range itself, so the Speed setter and its recalculation are not
            // triggered.
            Speed.Value = calculationInput.CuttingSpeed;
            DryMachiningCoolant = calculationInput.DryMachiningCoolant;
        }

        /// <summary>
        /// Intended to be called when a critical input changes
        /// </summary>
        public void RecalculateFullFeedsSpeeds()
        {
            if (UpdateDataRequested)
            {
                return;
            }

            // Preferences makes UpdateInputParametersDefaults replace the current speed with the
            // recommended default. The method returns early while an update is already requested.
            LoadType = FeedsAndSpeedsLoadType.Preferences;
            UpdateDataAsync();
        }

        /// <summary>
        /// New Indicator for a lower priority update
        /// </summary>
        public void RecalculatePartialFeedsSpeeds()
        {
            if (UpdateDataRequested)
            {
                return;
            }

            // CustomCritical recalculates while keeping the current speed value.
            LoadType = FeedsAndSpeedsLoadType.CustomCritical;
            UpdateDataAsync();
        }


        public override void RebuildResultsFromData(IEnumerable<IObjectPropertyValueExtended> props, bool isDefault)
        {
            // Copies props into a new list; a null props throws ArgumentNullException.
            List<IObjectPropertyValueExtended> objectPropertyValueList = new List<IObjectPropertyValueExtended>(props);

            if (isDefault)
            {
                // Example: with _speedRecommendation General, the helper returns the
                // CuttingSpeedGeneral column name. That column's value becomes the result, and its
                // user input text becomes the range title.
                string speedEntry = FeedAndSpeedHelper.GetSpeedEntryByRecommendation(_speedRecommendation);
                SetFeedResultProperty(speedEntry, objectPropertyValueList);
                _speed.Title = GetUserInputText(objectPropertyValueList, speedEntry);
            }
            else
            {
                // For non-default results, the user's current speed is reported instead of a table
                // value.
                UpdateFeedResultValue("Speed", Speed.Value);
            }

            // The spindle speed result is set in both branches.
            SetFeedResultProperty(FixedProperties.SpindleSpeedDefault, objectPropertyValueList);
        }

        protected override void UpdateSpeedRecommendationBasedOnDryMachining()
        {
            // Needs a TalrodexFeedAndSpeedHelper, otherwise the cast throws. The update is skipped
            // when dry machining is unavailable.
            if (IsDryMachiningAvailable)
            {
                ((TalrodexFeedAndSpeedHelper) FeedAndSpeedHelper).UpdateSpeedRecommendationBasedOnDryMachining(Speed, DryMachiningCoolant, _speedDefault);
            }
        }

    }
}
