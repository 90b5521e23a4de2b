using MiviNor.Common.DrateDex.Property;
using MiviNor.DataContracts.FeedAndSpeed;
using MiviNor.DataContractsInterface.FeedAndSpeed;
using MiviNor.Enumerations.Constants;
using MiviNor.Interface;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MiviNor.Data.FeedAndSpeed
{
    /// <summary>
    /// Thread mill variant of the feeds and speeds model. It supplies cutting diameter, cutting
    /// speed, feed per tooth and flute count to the calculation, and takes no application type.
    /// </summary>
    public class FeedAndSpeedSolidThreadMillModel : FeedsAndSpeedsDataModel, IFeedAndSpeedSolidThreadMillModel
    {

        #region Public Properties
        /// <summary>
        /// Class of speed settings and results
        /// </summary>
        private FeedAndSpeedRange _speed;
        public IFeedAndSpeedRange Speed
        {
            get { return _speed; }
            set
            {
                if (_speed==value)
                {
                    return;
                }
                // The "as" cast stores null when the value is not a FeedAndSpeedRange, so later
                // Speed.Value reads would throw.
                _speed = value as FeedAndSpeedRange;

                // load data if update is not currently finishing and model is not initializing
                if (!UpdateDataRequested && !IsInitializing)
                {
                    // A new speed range causes a full reload, and a full load resets Speed.Value
                    // back to the recommended default.
                    LoadType = FeedsAndSpeedsLoadType.FeedAndSpeedFull;
                    UpdateDataAsync();
                    // The change is raised only when a reload starts; assignments made during
                    // initialization or while an update is pending stay silent.
                    RaisePropertyChanged("Speed");
                }
            }
        }

        /// <summary>
        /// The cutting diameter value
        /// </summary>
        public decimal CuttingDiameter { get; set; }

        /// <summary>
        /// The feed value per tooth
        /// </summary>
        public decimal FeedPerTooth { get; set; }
        #endregion

        #region Private Properties
        /// <summary>
        /// The number of flutes
        /// </summary>
        private short _numberOfFlutes;

        /// <summary>
        /// The speed recommendation
        /// </summary>
        private FeedsAndSpeedsRecommendation _speedRecommendation = FeedsAndSpeedsRecommendation.LightDuty;

        #endregion
        /// <summary>
        /// Initializes a new instance of <see cref="FeedAndSpeedSolidThreadMillModel" /> class.
        /// </summary>
        /// <param name="assembly">Current assembly object</param>
        /// <param name="unit">Current unit of measure</param>
        public FeedAndSpeedSolidThreadMillModel(IToolAssembly assembly, Units unit, IFeedAndSpeedHelper feedAndSpeedHelper) : base(assembly, unit, feedAndSpeedHelper)
        {
            // The range needs a speed object before any defaults arrive, because UpdateDataResults
            // and RestorePersistedDefaults write to Speed without a null check.
            _speed = new FeedAndSpeedRange(unit);
        }

        /// <summary>
        /// Gets the feed and speed calculation input for solid thread mill.
        /// </summary>
        /// <returns></returns>
        protected override IFeedAndSpeedCalculationInput GetFeedAndSpeedCalculationInput()
        {
            FeedAndSpeedCalculationInputForSolidThreadMill input = new FeedAndSpeedCalculationInputForSolidThreadMill();
            // The shared fields are filled first, and the thread mill specific values are set
            // after them.
            InitializeFeedAndSpeedCalculationInput(input);
            input.CuttingDiameter = CuttingDiameter;
            input.CuttingSpeed = Speed.Value;
            input.Feed = FeedPerTooth;
            // The flute count comes only from the last loaded information and stays zero until
            // defaults have been applied.
            input.NumOfFlutes = _numberOfFlutes;

            return input;
        }
        /// <summary>
        /// Resets the feeds and speeds model.
        /// </summary>
        public override void ResetModel()
        {
            base.ResetModel();
            // Info is cleared so that UpdateInformationFromRecalculation does nothing until fresh
            // data is loaded.
            Info = null;
            ClearAllResults();
        }

        /// <summary>
        /// Updates the data results.
        /// </summary>
        /// <param name="information">The information.</param>
        /// <exception cref="ArgumentNullException">information</exception>
        public override void UpdateDataResults(IFeedAndSpeedInfo information)
        {
            // An empty property list is accepted. Only a missing object or a missing list is
            // rejected.
            if (information == null || information.ObjectPropertyValues == null)
            {
                throw new ArgumentNullException("information");
            }

            IList<IObjectPropertyValueExtended> properties = information.ObjectPropertyValues.Cast<IObjectPropertyValueExtended>().ToList();

            IPropertyUnitAndCallout speedCallout = GetPropertyUnitAndCallout(FixedProperties.CuttingSpeedGeneral, properties);
            decimal l = GetDecimalValueByPropertyColumnName(FixedProperties.CuttingSpeedLight, properties);
            decimal h = GetDecimalValueByPropertyColumnName(FixedProperties.CuttingSpeedHeavy, properties);
            decimal g = GetDecimalValueByPropertyColumnName(FixedProperties.CuttingSpeedGeneral, properties);
            // The light, heavy and general speeds go in that order, with the general speed's unit
            // and callout used for the whole range.
            Speed.UpdateDefaultInformation(Unit, l, h, g, speedCallout, true);

            // Update input fields default value based on the retrieved information.
            UpdateInputParametersDefaults(information);
            // The change is raised after the input defaults are applied, so listeners see the
            // Speed.Value chosen by the load type.
            RaisePropertyChanged("Speed");
            // Info is stored last, so recalculation updates only ever compare against a fully
            // applied load.
            Info = information;
        }

        /// <summary>
        /// Broadcast the changes of the unit system.
        /// </summary>
        protected override void BroadcastUnitChange()
        {
            base.BroadcastUnitChange();

            if (Speed != null)
            {
                Speed.Unit = Unit;
            }
        }

        /// <summary>
        /// Updates the model properties based on the given information.
        /// </summary>
        /// <param name="info">The information.</param>
        private void UpdateInputParametersDefaults(IFeedAndSpeedInfo info)
        {
            if (info == null)
            {
                return;
            }

            List<IObjectPropertyValueExtended> properties = info.ObjectPropertyValues.Cast<IObjectPropertyValueExtended>().ToList();

            // Update input properties default value based on the information
            CuttingDiameter = GetDecimalValueByPropertyColumnName(FixedProperties.CuttingDiameter, properties);
            // Convert.ToInt16 rounds half to even, so 2.5 flutes becomes 2 and 3.5 becomes 4. A
            // value beyond the range of short throws OverflowException.
            _numberOfFlutes = Convert.ToInt16(GetDecimalValueByPropertyColumnName(FixedProperties.NoOfFlutes, properties));
            FeedPerTooth = GetDecimalValueByPropertyColumnName(FixedProperties.FeedPerToothGeneral, properties);

            // The machining style picks both the recommendation used later for the result speed
            // entry and the column that supplies Speed.Default. For any style not listed here,
            // both keep their previous values.
            switch (GetDefaults()
                .DefaultCuttingSpeedMachiningStyle)
            {
                case MachiningStyle.Conservative:
                    {
                        _speedRecommendation = FeedsAndSpeedsRecommendation.LightDuty;
                        Speed.Default = GetFeedSpeedInfoValue(properties, FixedProperties.CuttingSpeedLight);
                    }
                    break;
                case MachiningStyle.Normal:
                    {
                        _speedRecommendation = FeedsAndSpeedsRecommendation.NormalDuty;
                        Speed.Default = GetFeedSpeedInfoValue(properties, FixedProperties.CuttingSpeedGeneral);
                    }
                    break;
                case MachiningStyle.Agressive:
                    {
                        _speedRecommendation = FeedsAndSpeedsRecommendation.HeavyDuty;
                        Speed.Default = GetFeedSpeedInfoValue(properties,FixedProperties.CuttingSpeedHeavy);
                    }
                    break;
            }

            // A defaults change keeps a value the user saved. A full load always overwrites the
            // value. Partial loads never touch Speed.Value.
            if (LoadType == FeedsAndSpeedsLoadType.DefaultChange)
            {
                if (!HasSavedData)
                {
                    Speed.Value = Speed.Default;
                }
            }
            else if (LoadType == FeedsAndSpeedsLoadType.FeedAndSpeedFull)
            {
                Speed.Value = Speed.Default;
            }
        }

        /// <summary>
        /// Updates the information from recalculation results.
        /// </summary>
        /// <param name="information">The information.</param>
        public override void UpdateInformationFromRecalculation(IFeedAndSpeedInfo information)
        {
            // Recalculation results are merged only into information that was loaded earlier.
            // Otherwise they are dropped.
            if (Info == null || information == null || information.ObjectPropertyValues == null)
            {
                return;
            }

            IList<IObjectPropertyValueExtended> newInfoProps = information.ObjectPropertyValues.Cast<IObjectPropertyValueExtended>().ToList();
            IList<IObjectPropertyValueExtended> oldInfoProps = Info.ObjectPropertyValues.Cast<IObjectPropertyValueExtended>().ToList();

            // update advanced default property result
            UpdateInfoProperty(FixedProperties.AdvanceDefault, newInfoProps.FirstOrDefault(p => p.Info.ColumnName.Equals(FixedProperties.AdvanceDefault, StringComparison.OrdinalIgnoreCase)), oldInfoProps);
        }

        /// <summary>
        /// Sets the default parameter values.
        /// </summary>
        /// <param name="defaults">Collection of default values for object properties</param>
        public override void SetDefaultParameters(IFeedAndSpeedDefaults defaults)
        {
            // The default parameters are not being used in the Solid Thread Mill calculation
        }

        /// <summary>
        /// Restore persisted information from user, if any
        /// </summary>
        /// <param name="savedData">Previously saved data from the user</param>
        public override void RestorePersistedDefaults(IFeedAndSpeedCalculationInput savedData)
        {
            if (savedData == null)
            {
                return;
            }

            // Saved data from another tool type is ignored, so switching tools never restores a
            // foreign speed.
            IFeedAndSpeedCalculationInputForSolidThreadMill saveDatathread = savedData as IFeedAndSpeedCalculationInputForSolidThreadMill;
            if (saveDatathread == null)
            {
                return;
            }

            // Only the cutting speed is restored. The diameter, feed and flute count come from the
            // next load.
            Speed.Value = saveDatathread.CuttingSpeed;
        }

        /// <summary>
        /// Gets the new Cutting Speed recommended value based on the input parameters and updates results
        /// </summary>
        public void RecalculateFullFeedsSpeeds()
        {
            // The request is skipped while an update is pending, to avoid starting overlapping
            // loads.
            if (!UpdateDataRequested)
            {
                LoadType = FeedsAndSpeedsLoadType.FeedAndSpeedFull;
                UpdateDataAsync();
            }
        }

        /// <summary>
        /// Gets the new Cutting Speed recommended value based on the input parameters and updates results
        /// </summary>
        public void RecalculatePartialFeedsSpeeds()
        {
            if (!UpdateDataRequested)
            {
                LoadType = FeedsAndSpeedsLoadType.FeedAndSpeedPartial;
                UpdateDataAsync();
            }
        }

        /// <summary>
        /// Rebuilds results object from returned data
        /// </summary>
        /// <param name="props">List of properties to be used to generate results</param>
        /// <param name="isDefault">Specifies if rebuilt results are default initial values or selectively calculated ones</param>
        public override void RebuildResultsFromData(IEnumerable<IObjectPropertyValueExtended> props, bool isDefault)
        {
            List<IObjectPropertyValueExtended> newProps = new List<IObjectPropertyValueExtended>(props);
            if (isDefault)
            {
                // Default calculation results
                // get result speed entry from FeedAndSpeedHelper speed recommendation
                string speedId = FeedAndSpeedHelper.GetSpeedEntryByRecommendation(_speedRecommendation);
                SetFeedResultProperty(speedId, newProps); // set result speed property

                // Set results speed input title
                _speed.Title = GetUserInputText(newProps, speedId);
            }
            else
            {
                // Selective recalculation, only set speed value
                // Update any of input's properties for which an update is required
                UpdateFeedResultValue("Speed", Speed.Value);
            }

            // Set rest of result properties
            SetFeedResultProperty(FixedProperties.FeedPerTooth, newProps);
            // Feed per tooth, advance and spindle speed are set in both modes, because they depend
            // on the speed in use.
            SetFeedResultProperty(FixedProperties.AdvanceDefault, newProps);
            SetFeedResultProperty(FixedProperties.SpindleSpeedDefault, newProps);
        }
    }
}
