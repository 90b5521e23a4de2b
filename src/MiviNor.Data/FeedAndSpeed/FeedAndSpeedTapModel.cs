using MiviNor.Common.DrateDex.Property;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.FeedAndSpeed;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Pub;
using MiviNor.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using MiviNor.DataContracts.FeedAndSpeed;

namespace MiviNor.Data.FeedAndSpeed
{
    /// <summary>
    /// Tap variant of the feeds and speeds model. It adds an application type chosen from options
    /// loaded with the defaults, and sends it to the calculation together with the diameter and the
    /// speed.
    /// </summary>
    public class FeedAndSpeedTapModel : FeedsAndSpeedsDataModel, IFeedAndSpeedTapModel
    {
        /// <summary>
        /// The dictionary of applications
        /// </summary>
        private Dictionary<FeedSpeedApplicationType, string> _applications = new Dictionary<FeedSpeedApplicationType, string>();

        /// <summary>
        /// Gets or sets the application.
        /// </summary>
        /// <value>
        /// The application.
        /// </value>
        private FeedSpeedApplicationType _applicationType;
        public FeedSpeedApplicationType ApplicationType
        {
            get
            {
                return _applicationType;
            }
            set
            {
                if (_applicationType != value)
                {
                    _applicationType = value;

                    // An application change triggers a reload whose defaults load resets
                    // Speed.Value to the recommended speed for the new application.
                    if (!UpdateDataRequested && !IsInitializing)
                    {
                        LoadType = FeedsAndSpeedsLoadType.ApplicationTypeChange;
                        UpdateDataAsync();
                        RaisePropertyChanged("ApplicationType");
                    }
                }
            }
        }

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
                _speed = value as FeedAndSpeedRange;

                // load data if update is not currently finishing and model is not initializing
                if (!UpdateDataRequested && !IsInitializing)
                {
                    // Unlike the thread mill, a new speed range here triggers only a partial
                    // reload, so Speed.Value is kept.
                    LoadType = FeedsAndSpeedsLoadType.FeedAndSpeedPartial;
                    UpdateDataAsync();
                    RaisePropertyChanged("Speed");
                }
            }
        }

        /// <summary>
        /// The cutting diameter value
        /// </summary>
        public decimal CuttingDiameter { get; set; }

        /// <summary>
        /// The speed recommendation
        /// </summary>
        private FeedsAndSpeedsRecommendation _speedRecommendation = FeedsAndSpeedsRecommendation.LightDuty;

        /// <summary>
        /// Gets or sets the application options.
        /// </summary>
        public Dictionary<FeedSpeedApplicationType, string> Applications {
            get
            {
                return _applications;
            }
            set
            {
                // The check compares references, so a new dictionary with the same entries still
                // raises the change.
                if (_applications != value)
                {
                    _applications = value;
                    RaisePropertyChanged("Applications");
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of <see cref="FeedAndSpeedTapModel" /> class.
        /// </summary>
        /// <param name="assembly">Current assembly object</param>
        /// <param name="unit">Current unit of measure</param>
        public FeedAndSpeedTapModel(IToolAssembly assembly, Units unit, IFeedAndSpeedHelper feedAndSpeedHelper) : base(assembly, unit, feedAndSpeedHelper)
        {
            // The range must exist before defaults or saved data are applied, because those paths
            // use Speed without a null check.
            _speed = new FeedAndSpeedRange(unit);
        }

        /// <summary>
        /// Gets the feed and speed calculation input for Tap.
        /// </summary>
        /// <returns></returns>
        protected override IFeedAndSpeedCalculationInput GetFeedAndSpeedCalculationInput()
        {
            FeedAndSpeedCalculationInputForTap input = new FeedAndSpeedCalculationInputForTap();
            InitializeFeedAndSpeedCalculationInput(input);
            // ApplicationType may be NoValue when the defaults contained no tap application
            // entries.
            input.Application = ApplicationType;
            input.CuttingDiameter = CuttingDiameter;
            input.CuttingSpeed = Speed.Value;

            return input;
        }

        /// <summary>
        /// Resets the feeds and speeds model.
        /// </summary>
        public override void ResetModel()
        {
            base.ResetModel();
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
            if (information == null || information.ObjectPropertyValues == null)
            {
                throw new ArgumentNullException("information");
            }

            IList<IObjectPropertyValueExtended> properties = information.ObjectPropertyValues.Cast<IObjectPropertyValueExtended>().ToList();

            IPropertyUnitAndCallout speedCallout = GetPropertyUnitAndCallout(FixedProperties.CuttingSpeedGeneral,properties);
            // The values are read in the order general, light, heavy, but they are passed as
            // light, heavy, general, as the range expects.
            decimal g= GetDecimalValueByPropertyColumnName(FixedProperties.CuttingSpeedGeneral, properties);
            decimal l = GetDecimalValueByPropertyColumnName(FixedProperties.CuttingSpeedLight, properties);
            decimal h = GetDecimalValueByPropertyColumnName(FixedProperties.CuttingSpeedHeavy, properties);
            Speed.UpdateDefaultInformation(Unit, l, h, g, speedCallout, true);

            // Update input fields default value based on the retrieved information.
            UpdateInputParametersDefaults(information);
            // The change is raised after the input defaults have set Speed.Value for the current
            // load type.
            RaisePropertyChanged("Speed");
            // Info is stored last, so recalculation merges only ever run against a fully applied
            // load.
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

            // The machining style selects the recommendation and its speed column. For an unlisted
            // style, both the previous recommendation and the previous default stay in place.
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

            // A defaults change keeps a saved user speed. Full, application change and defaults loads
            // reset the value to the default, and partial loads leave it alone.
            if (LoadType == FeedsAndSpeedsLoadType.DefaultChange)
            {
                if (!HasSavedData)
                {
                    Speed.Value = Speed.Default;
                }
            }
            else if (LoadType == FeedsAndSpeedsLoadType.FeedAndSpeedFull || LoadType == FeedsAndSpeedsLoadType.ApplicationTypeChange || LoadType == FeedsAndSpeedsLoadType.FullUpdateDefaultsOnly)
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
            // Results are ignored until an initial load has stored Info.
            if (Info == null || information == null || information.ObjectPropertyValues == null)
            {
                return;
            }

            IList<IObjectPropertyValueExtended> newInfoProps = information.ObjectPropertyValues.Cast<IObjectPropertyValueExtended>().ToList();
            IList<IObjectPropertyValueExtended> oldInfoProps = Info.ObjectPropertyValues.Cast<IObjectPropertyValueExtended>().ToList();

            // update advanced default and spindle speed property results
            UpdateInfoProperty(FixedProperties.AdvanceDefault, newInfoProps.FirstOrDefault(p => p.Info.ColumnName.Equals(FixedProperties.AdvanceDefault, StringComparison.OrdinalIgnoreCase)), oldInfoProps);
            UpdateInfoProperty(FixedProperties.SpindleSpeedDefault, newInfoProps.FirstOrDefault(p => p.Info.ColumnName.Equals(FixedProperties.SpindleSpeedDefault, StringComparison.OrdinalIgnoreCase)), oldInfoProps);
        }

        /// <summary>
        /// Sets the default parameter values.
        /// </summary>
        /// <param name="defaults">Collection of default values for object properties</param>
        public override void SetDefaultParameters(IFeedAndSpeedDefaults defaults)
        {
            // Set up possible applications type
            IList<IObjectPropertyValueExtended> applicationsDefaults = defaults.ObjectPropertyValues.Cast<IObjectPropertyValueExtended>()
                .Where(p => p.Info.ColumnName.Equals(FixedProperties.TAP_APPLICATION, StringComparison.OrdinalIgnoreCase)).ToList();

            if (applicationsDefaults.Any(p => p.NumericValue.HasValue))
            {
                // Entries without a numeric value are dropped, and of entries with the same numeric
                // value only the first is kept.
                Applications = applicationsDefaults.Where(p => p.NumericValue.HasValue).GroupBy(p => p.NumericValue.Value).Select(g => g.First()).ToDictionary(
                    p => (FeedSpeedApplicationType)p.NumericValue.Value, // Key, translate numeric value into its enumeration
                    p => ((p as IObjectPropertyValueWithPropertyLangSpecInfo)?.LanguageSpecificPropertyName ??
                        ((FeedSpeedApplicationType)p.NumericValue.Value).Description())); // value, use language specific property name or enumeration description by default


                // Default application type
                if (LoadType == FeedsAndSpeedsLoadType.DefaultChange)
                {
                    if (!HasSavedData)
                    {
                        // The first dictionary entry becomes the default. With a saved selection
                        // present, the current application is kept so that the restored choice
                        // survives.
                        ApplicationType = Applications.First().Key;
                    }
                }
                else
                {
                    // This assignment can start an application change reload if the value differs
                    // and the model is not initializing.
                    ApplicationType = Applications.First().Key;
                }
            }
            else
            {
                // With no application options, NoValue is used so the calculation input never
                // keeps a stale application.
                ApplicationType = FeedSpeedApplicationType.NoValue;
            }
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

            // Saved input of another tool type is ignored.
            IFeedAndSpeedCalculationInputForTap saveDataTap = savedData as IFeedAndSpeedCalculationInputForTap;
            if (saveDataTap == null)
            {
                return;
            }

            // The speed is restored before the application. If setting the application starts a
            // reload, that load may reset the speed to its default.
            Speed.Value = saveDataTap.CuttingSpeed;
            ApplicationType = saveDataTap.Application;
        }

        /// <summary>
        /// Gets the new Cutting Speed recommended value based on the input parameters and updates results
        /// </summary>
        public void RecalculateFullFeedsSpeeds()
        {
            // The request is skipped while an update is pending, so loads are never stacked.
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
                UpdateFeedResultValue("Speed",Speed.Value);
            }
            
            // Set rest of result properties
            SetFeedResultProperty(FixedProperties.AdvanceDefault, newProps);
            SetFeedResultProperty(FixedProperties.SpindleSpeedDefault,newProps);
        }
    }
}
