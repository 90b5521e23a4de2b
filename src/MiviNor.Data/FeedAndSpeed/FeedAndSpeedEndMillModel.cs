/*
 * Holds the inputs for an end-mill feed-and-speed calculation: axial depth, radial width, feed,
 * speed, operation type and tilt. Axial depth, radial width, feed and speed are kept as range
 * objects. Changing one of these inputs picks a LoadType and starts the base class's
 * UpdateDataAsync, unless an update is already requested or the model is initializing. Loaded data
 * comes back in stages. SetDefaultParameters fills the depth limits and defaults, and
 * UpdateDataResults fills the feed and speed tiers and calls UpdateInputParametersDefaults for the
 * tool geometry. GetFeedAndSpeedCalculationInput packs the current state into the next request,
 * and RebuildResultsFromData and UpdateInformationFromRecalculation write the returned values
 * back.
 */
using MiviNor.Common.Core.Helpers;
using MiviNor.Common.DrateDex.Property;
using MiviNor.DataContracts.FeedAndSpeed;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.FeedAndSpeed;
using MiviNor.Enumerations.Constants;
using MiviNor.Interface;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MiviNor.Data.FeedAndSpeed
{
    public class FeedAndSpeedEndMillModel : FeedsAndSpeedsDataModel, IFeedAndSpeedEndMillModel
    {
        #region Fields
        /// <summary>
        /// Set by UpdateInputParametersDefaults from the default feed machining style, then read by
        /// GetFeedEntryByRecommendation to choose the light, general or heavy feed-per-tooth column
        /// as the default result.
        /// </summary>
        public FeedsAndSpeedsRecommendation FeedRecommendation = FeedsAndSpeedsRecommendation.General;
        /// <summary>
        /// Speed counterpart of FeedRecommendation; it only changes when
        /// UpdateInputParametersDefaults sees a Light, General or Heavy speed style.
        /// </summary>
        protected FeedsAndSpeedsRecommendation _speedRecommendation = FeedsAndSpeedsRecommendation.Light;
        protected MillOperationType _operationType;
        protected IFeedAndSpeedRange _speed;
        protected IFeedAndSpeedRange _axialDepthOfCut;
        protected IFeedAndSpeedRange _radialWidthOfCut;
        protected decimal _cuttingLength;
        protected decimal _cuttingDiameter;
        /// <summary>
        /// Assigned in UpdateInputParametersDefaults; until then it is null and the calculation
        /// input sends 0.
        /// </summary>
        protected decimal? _workingDiameter;
        protected decimal? _maxCuttingDiameter;
        /// <summary>
        /// Filled by Convert.ToInt16 on a decimal property, which rounds to the nearest even
        /// integer and throws OverflowException outside the Int16 range.
        /// </summary>
        protected Int16 _numberOfFlutes;
        protected IFeedAndSpeedRange _feed;
        decimal _cuttingEdgeAngle;
        bool _isBallNose;
        protected decimal _tiltAngle;
        bool _isOperationTypeNotSupported;

        /// <summary>
        /// Cached by UpdateInputParametersDefaults only when the matching property has a positive
        /// value, and replayed as the sole entry by RebuildResultsFromData; otherwise it stays
        /// null.
        /// </summary>
        IObjectPropertyValueExtended _scallopHeightPropertyValue = null;
        IObjectPropertyValueExtended _workingDiameterPropertyValue = null;

        #endregion Fields

        #region IFeedAndSpeedEndMillModel Implementation

        public decimal LengthOfCut { get; set; }

        /// <summary>
        /// Equality is by reference, so assigning the same range object does nothing; a new object
        /// with equal values still triggers a recalculation.
        /// </summary>
        public IFeedAndSpeedRange AxialDepthOfCut
        {
            get { return _axialDepthOfCut; }
            set
            {
                // Assignments before DefaultsLoaded are dropped entirely, not stored.
                if (_axialDepthOfCut == value || !DefaultsLoaded)
                    return;

                _axialDepthOfCut = value;

                // While an update is pending or the model is initializing, the value is stored
                // silently, with no recalculation and no change notification.
                if (!UpdateDataRequested && !IsInitializing)
                {
                    // A depth change uses the CuttingDepthAndManual load. That load makes
                    // UpdateInputParametersDefaults reset Speed and Feed values to their defaults.
                    LoadType = FeedsAndSpeedsLoadType.CuttingDepthAndManual;
                    UpdateDataAsync();
                    RaisePropertyChanged("AxialDepthOfCut");
                }
            }
        }

        /// <summary>
        /// Filled from the PowerKc property in UpdateDataResults; GetFeedAndSpeedCalculationInput
        /// sends 0 while it is null.
        /// </summary>
        public decimal? PowerKc { get; set; }
        public IFeedAndSpeedRange RadialWidthOfCut
        {
            get { return _radialWidthOfCut; }
            set
            {
                if (_radialWidthOfCut == value || !DefaultsLoaded)
                    return;

                _radialWidthOfCut = value;

                if (!UpdateDataRequested && !IsInitializing)
                {
                    LoadType = FeedsAndSpeedsLoadType.CuttingDepthAndManual;
                    UpdateDataAsync();
                    RaisePropertyChanged("RadialWidthOfCut");
                }
            }
        }

        /// <summary>
        /// Read-only; the value comes only from UpdateInputParametersDefaults.
        /// </summary>
        public decimal CuttingDiameter
        {
            get { return _cuttingDiameter; }
        }

        public decimal CuttingLength
        {
            get { return _cuttingLength; }
        }

        /// <summary>
        /// Feed and Speed changes use the CuttingSpeedAndManual load, which leaves the user's Speed
        /// and Feed values in place when defaults are reapplied.
        /// </summary>
        public IFeedAndSpeedRange Feed
        {
            get { return _feed; }
            set
            {
                if (_feed == value || !DefaultsLoaded)
                    return;

                _feed = value;

                if (!UpdateDataRequested && !IsInitializing)
                {
                    LoadType = FeedsAndSpeedsLoadType.CuttingSpeedAndManual;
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
                if (_speed == value || !DefaultsLoaded)
                    return;

                _speed = value;

                if (!UpdateDataRequested && !IsInitializing)
                {
                    LoadType = FeedsAndSpeedsLoadType.CuttingSpeedAndManual;
                    UpdateDataAsync();
                    RaisePropertyChanged("Speed");
                }
            }
        }

        /// <summary>
        /// Unlike the range setters, this does not wait for DefaultsLoaded. The ToolLength load it
        /// requests makes SetDefaultParameters replace both cut depths with the slot or side
        /// defaults.
        /// </summary>
        public MillOperationType OperationType
        {
            get { return _operationType; }
            set
            {
                if (_operationType != value)
                {
                    _operationType = value;

                    if (!UpdateDataRequested && !IsInitializing)
                    {
                        LoadType = FeedsAndSpeedsLoadType.ToolLength;
                        UpdateDataAsync();
                        RaisePropertyChanged("OperationType");
                    }
                }
            }
        }

        /// <summary>
        /// Raises a change notification on every assignment, even when the value is unchanged.
        /// </summary>
        public bool IsOperationTypeNotSupported
        {
            get { return _isOperationTypeNotSupported; }
            set
            {
                _isOperationTypeNotSupported = value;
                RaisePropertyChanged("IsOperationTypeNotSupported");
            }
        }

        public bool IsBallNose
        {
            get { return _isBallNose; }
            set
            {
                _isBallNose = value;
                RaisePropertyChanged("IsBallNose");
            }
        }

        /// <summary>
        /// Uses the same ToolLength load as OperationType, so a tilt change also resets the cut
        /// depths to their defaults.
        /// </summary>
        public decimal TiltAngle
        {
            get { return _tiltAngle; }
            set
            {
                if (_tiltAngle != value)
                {
                    _tiltAngle = value;

                    if (!UpdateDataRequested && !IsInitializing)
                    {
                        LoadType = FeedsAndSpeedsLoadType.ToolLength;
                        UpdateDataAsync();
                        RaisePropertyChanged("TiltAngle");
                    }
                }
            }
        }

        #endregion IFeedAndSpeedEndMillModel Implementation

        #region IFeedsAndSpeedsDataModel Implementation

        /// <summary>
        /// Always false for this model; derived models can override it.
        /// </summary>
        public virtual bool IsCutTypeVisible
        {
            get { return false; }
        }

        #endregion

        #region Constructor
        /// <summary>
        /// Starts as a side operation with zero tilt. The feed range gets the helper's feed decimal
        /// places for inch and metric, and the other ranges use the range's own precision.
        /// </summary>
        public FeedAndSpeedEndMillModel(IToolAssembly assembly, Units unit, IFeedAndSpeedHelper feedAndSpeedHelper)
            : base(assembly, unit, feedAndSpeedHelper)
        {

            _operationType = MillOperationType.SIDE;
            _axialDepthOfCut = new FeedAndSpeedRange(unit);
            _radialWidthOfCut = new FeedAndSpeedRange(unit);
            _speed = new FeedAndSpeedRange(unit);
            _feed = new FeedAndSpeedRange(unit, FeedAndSpeedHelper.FeedDecimalPlacesInch, FeedAndSpeedHelper.FeedDecimalPlacesMetric);
            _tiltAngle = 0.0M;
        }

        #endregion Constructor Fields

        #region Methods

        /// <summary>
        /// Base initialization runs first, then the end-mill fields are set on the same input
        /// object, so these assignments take precedence over any matching base values.
        /// </summary>
        protected override IFeedAndSpeedCalculationInput GetFeedAndSpeedCalculationInput()
        {
            IFeedAndSpeedCalculationInputForSolidEndMilling input = new FeedAndSpeedCalculationInputForSolidEndMilling();
            InitializeFeedAndSpeedCalculationInput(input);

            // Local copies let the override below send zeros without changing the values the user
            // sees in the ranges.
            var axialDepthOfCut = AxialDepthOfCut.Value;
            var radialWidthOfCut = RadialWidthOfCut.Value;

            // In long-call mode a Ixrivik solid end mill sends zero cut depths on a tool-length
            // load, and zero radial width for slots, so the calculation derives them itself
            // instead of reusing values picked for the previous operation or tilt.
            if (this is Ixrivik.IxrivikFeedAndSpeedSolidEndMillModel && IsLongCallMode)
            {
                // For example, if a tool-length load arrives with axial 3 and radial 1.5, both are
                // sent as 0; a side operation on a depth load sends 3 and 1.5 unchanged.
                if (LoadType == FeedsAndSpeedsLoadType.ToolLength)
                {
                    axialDepthOfCut = 0;
                    radialWidthOfCut = 0;
                }
                else
                {
                    if (this.OperationType == MillOperationType.SLOT)
                    {
                        radialWidthOfCut = 0;
                    }
                }
            }

            input.OperationType = this.OperationType;
            input.NumberOfCuttingEdges = this._numberOfFlutes;
            input.CuttingDiameter = CuttingDiameter;
            input.MaxCuttingDiameter = _maxCuttingDiameter;
            input.CuttingSpeed = Speed.Value;
            input.Feed = Feed.Value;
            input.AxialDepthOfCut = axialDepthOfCut;
            input.RadialDepthOfCut = radialWidthOfCut;
            // Depths are sent as absolute values, not percentages, and the radial cut starts at 0.
            input.PowerKc = PowerKc ?? 0;
            input.AxialCutDepthIsPercent = false;
            input.RadialCutDepthIsPercent = false;
            input.StartRadialCutDepth = 0.0M;
            input.CuttingEdgeAngle = _cuttingEdgeAngle;
            input.WorkingDiameter = _workingDiameter ?? 0;
            input.TiltAngle = TiltAngle;

            return input;
        }

        /// <summary>
        /// Clearing Info makes UpdateInformationFromRecalculation return early until
        /// UpdateDataResults supplies new information.
        /// </summary>
        public override void ResetModel()
        {
            base.ResetModel();
            Info = null;
            ClearAllResults();
        }

        /// <summary>
        /// Null defaults or null property values leave every limit, default and value as it was.
        /// </summary>
        public override void SetDefaultParameters(IFeedAndSpeedDefaults defaults)
        {
            if (defaults == null || defaults.ObjectPropertyValues == null)
                return;

            // Cast throws InvalidCastException if any property value does not implement
            // IObjectPropertyValueExtended.
            var feedAndSpeedInfo = defaults.ObjectPropertyValues.Cast<IObjectPropertyValueExtended>().ToList();
            IsBallNose = false;
            IsOperationTypeNotSupported = defaults.IsMillOperationTypeNotSupported;

            //set default docs and feedsAndSpeedsLimits physical limits (min and max values)
            var automatedDoc = _operationType == MillOperationType.SLOT ? ((string)FixedProperties.AxialDocSlotDefault) : (FixedProperties.AxialDocSideDefault);
            // Each column name depends on the current operation type: SLOT reads the slot columns,
            // and any other type reads the side columns.
            var automatedRadialDoc = _operationType == MillOperationType.SLOT ? ((string)FixedProperties.RadialDocSlotDefault) : (FixedProperties.RadialDocSideDefault);
            var automatedDocLimit = _operationType == MillOperationType.SLOT ? ((string)FixedProperties.AxialDocSlotMax) : (FixedProperties.AxialDocSideMax);
            var automatedRadialDocLimit = _operationType == MillOperationType.SLOT ? ((string)FixedProperties.RadialDocSlotMax) : (FixedProperties.RadialDocSideMax);

            RadialWidthOfCut.Maximum = GetDecimalValueByPropertyColumnName(automatedRadialDocLimit, feedAndSpeedInfo);

            var radialDoc = GetDecimalValueByPropertyColumnName(automatedDoc, feedAndSpeedInfo);
            // radialDoc holds the axial default read from the automatedDoc column. When it is 0,
            // the axial maximum is forced to 0, so the minimum below is 0 too, and
            // UpdateInformationFromRecalculation later reports NotEnoughMaterial in automatic
            // mode.
            AxialDepthOfCut.Maximum = (radialDoc == 0) ? 0 : GetDecimalValueByPropertyColumnName(automatedDocLimit, feedAndSpeedInfo);
            RadialWidthOfCut.Default = GetDecimalValueByPropertyColumnName(automatedRadialDoc, feedAndSpeedInfo);
            AxialDepthOfCut.Default = radialDoc;
            // The minimum is 1% of the maximum, then passed through ToFixedNumberPlaces for the
            // unit; for example, a maximum of 12 gives 0.12.
            AxialDepthOfCut.Minimum = ((0.01M) * AxialDepthOfCut.Maximum).ToFixedNumberPlaces(Unit);
            RadialWidthOfCut.Minimum = ((0.01M) * RadialWidthOfCut.Maximum).ToFixedNumberPlaces(Unit);

            // Values are replaced only on a first Basic load with no saved data, or on a
            // ToolLength load; other loads keep the user's depths and only refresh limits and
            // defaults.
            if ((LoadType == FeedsAndSpeedsLoadType.Basic && !HasSavedData) || (LoadType == FeedsAndSpeedsLoadType.ToolLength))
            {
                // Writing through the backing fields' ranges skips the property setters, so no
                // recalculation or change notification is started here.
                _axialDepthOfCut.Value = GetDecimalValueByPropertyColumnName(automatedDoc, feedAndSpeedInfo);
                _radialWidthOfCut.Value = GetDecimalValueByPropertyColumnName(automatedRadialDoc, feedAndSpeedInfo);
                _axialDepthOfCut.Default = _axialDepthOfCut.Value;
                _radialWidthOfCut.Default = _radialWidthOfCut.Value;
            }
        }

        /// <summary>
        /// Only solid end-milling input is restored; any other input type is ignored without error.
        /// </summary>
        public override void RestorePersistedDefaults(IFeedAndSpeedCalculationInput savedData)
        {
            if (savedData == null)
                return;

            var saveDataSolidEndMill = savedData as IFeedAndSpeedCalculationInputForSolidEndMilling;
            if (saveDataSolidEndMill == null)
                return;

            // Fields are written directly, bypassing the setters, so restoring starts no
            // recalculation and raises no change notification.
            _axialDepthOfCut.Value = saveDataSolidEndMill.AxialDepthOfCut;
            _radialWidthOfCut.Value = saveDataSolidEndMill.RadialDepthOfCut;
            _operationType = saveDataSolidEndMill.OperationType;
            _feed.Value = saveDataSolidEndMill.Feed;
            _speed.Value = saveDataSolidEndMill.CuttingSpeed;
            // A missing saved tilt becomes 0.
            _tiltAngle = saveDataSolidEndMill.TiltAngle ?? 0;
        }

        public override void UpdateDataResults(IFeedAndSpeedInfo information)
        {
            // A null property list is reported with the same parameter name as a null information
            // object.
            if (information == null || information.ObjectPropertyValues == null)
                throw new ArgumentNullException("information");

            // Info is stored before anything else, so UpdateInformationFromRecalculation can use
            // it.
            Info = information;

            //set input parameters manual mode
            AxialDepthOfCut.IsManualInputMode = IsManualCalculationMode;
            // Each range is told whether the model is in manual calculation mode before its
            // defaults are refreshed.
            RadialWidthOfCut.IsManualInputMode = IsManualCalculationMode;
            Feed.IsManualInputMode = IsManualCalculationMode;
            Speed.IsManualInputMode = IsManualCalculationMode;

            var feedAndSpeedInfo = information.ObjectPropertyValues.Cast<IObjectPropertyValueExtended>().ToList();

            //update automated Feeds
            var autoLimit = GetPropertyUnitAndCallout(FixedProperties.FeedPerToothGeneral, feedAndSpeedInfo);
            // The general value becomes the automatic feed, and the light and heavy values are
            // passed as the two limits; unit and callout come from the general column.
            var autoFeed = GetDecimalValueByPropertyColumnName(FixedProperties.FeedPerToothGeneral, feedAndSpeedInfo);
            var autoFeedLightLimit = GetDecimalValueByPropertyColumnName(FixedProperties.FeedPerToothLight, feedAndSpeedInfo);
            var autoFeedHeavyLimit = GetDecimalValueByPropertyColumnName(FixedProperties.FeedPerToothHeavy, feedAndSpeedInfo);
            Feed.UpdateDefaultInformation(Unit, autoFeedLightLimit, autoFeedHeavyLimit, autoFeed, autoLimit);

            //updated Speed
            var autoSpeedLimit = GetPropertyUnitAndCallout(FixedProperties.CuttingSpeedGeneral, feedAndSpeedInfo);
            var autoSpeed = GetDecimalValueByPropertyColumnName(FixedProperties.CuttingSpeedGeneral, feedAndSpeedInfo);
            var autoSpeedLightLimit = GetDecimalValueByPropertyColumnName(FixedProperties.CuttingSpeedLight, feedAndSpeedInfo);
            var autoSpeedHeavyLimit = GetDecimalValueByPropertyColumnName(FixedProperties.CuttingSpeedHeavy, feedAndSpeedInfo);
            Speed.UpdateDefaultInformation(Unit, autoSpeedLightLimit, autoSpeedHeavyLimit, autoSpeed, autoSpeedLimit);

            //update powerKC
            PowerKc = GetDecimalValueByPropertyColumnName(FixedProperties.PowerKc, feedAndSpeedInfo);

            // Runs last because it reads the tool geometry and, depending on LoadType, overwrites
            // Speed and Feed values with the defaults just chosen.
            UpdateInputParametersDefaults(information);
        }

        /// <summary>
        /// Does nothing until UpdateDataResults has stored Info.
        /// </summary>
        public override void UpdateInformationFromRecalculation(IFeedAndSpeedInfo information)
        {
            if (Info == null || information == null || information.ObjectPropertyValues == null)
                return;

            // AxialDepthOfCut.Default is 0 when SetDefaultParameters read a zero axial default.
            var automatedDoc = AxialDepthOfCut.Default;
            //not enough material
            if (automatedDoc == 0 && !IsManualCalculationMode)
            {
                // In automatic mode that zero depth marks the result NotEnoughMaterial and skips
                // merging; manual mode continues.
                information.Results = CalculationResults.NotEnoughMaterial;
                return;
            }

            var recalcPropertyResult = information.ObjectPropertyValues.Cast<IObjectPropertyValueExtended>().ToList();
            var feedAndSpeedInfo = Info.ObjectPropertyValues.Cast<IObjectPropertyValueExtended>().ToList();
            // Each of the five columns is looked up case-insensitively in the recalculated values;
            // FirstOrDefault yields null when a column is missing, and that null is handed on to
            // UpdateInfoProperty.
            UpdateInfoProperty(FixedProperties.FeedRateDefault, recalcPropertyResult.FirstOrDefault(p => p.Info.ColumnName.Equals(FixedProperties.FeedRateDefault, StringComparison.OrdinalIgnoreCase)), feedAndSpeedInfo);
            UpdateInfoProperty(FixedProperties.SpindleSpeedDefault, recalcPropertyResult.FirstOrDefault(p => p.Info.ColumnName.Equals(FixedProperties.SpindleSpeedDefault, StringComparison.OrdinalIgnoreCase)), feedAndSpeedInfo);
            UpdateInfoProperty(FixedProperties.MRRDefault, recalcPropertyResult.FirstOrDefault(p => p.Info.ColumnName.Equals(FixedProperties.MRRDefault, StringComparison.OrdinalIgnoreCase)), feedAndSpeedInfo);
            UpdateInfoProperty(FixedProperties.AdvanceDefault, recalcPropertyResult.FirstOrDefault(p => p.Info.ColumnName.Equals(FixedProperties.AdvanceDefault, StringComparison.OrdinalIgnoreCase)), feedAndSpeedInfo);
            UpdateInfoProperty(FixedProperties.PowerKc, recalcPropertyResult.FirstOrDefault(p => p.Info.ColumnName.Equals(FixedProperties.PowerKc, StringComparison.OrdinalIgnoreCase)), feedAndSpeedInfo);
        }

        /// <summary>
        /// Unlike the property setters, this does not check IsInitializing; it only refuses while
        /// an update is already requested.
        /// </summary>
        public void RecalculatePartialFeedsSpeeds()
        {
            if (!UpdateDataRequested)
            {
                LoadType = FeedsAndSpeedsLoadType.CuttingSpeedAndManual;
                UpdateDataAsync();
            }
        }

        public void RecalculateResfreshFeedsSpeeds()
        {
            if (!UpdateDataRequested)
            {
                // Manual mode keeps the user's feed and speed (CuttingSpeedAndManual); automatic
                // mode uses CuttingDepthAndManual, which resets them to the defaults.
                LoadType = IsManualCalculationMode ? FeedsAndSpeedsLoadType.CuttingSpeedAndManual : FeedsAndSpeedsLoadType.CuttingDepthAndManual;
                UpdateDataAsync();
            }
        }

        /// <summary>
        /// The base class updates its own state first; then each existing range takes the new unit.
        /// </summary>
        protected override void BroadcastUnitChange()
        {
            base.BroadcastUnitChange();
            if (Speed != null)
                Speed.Unit = Unit;
            if (Feed != null)
                Feed.Unit = Unit;
            if (AxialDepthOfCut != null)
                AxialDepthOfCut.Unit = Unit;
            if (RadialWidthOfCut != null)
                RadialWidthOfCut.Unit = Unit;
        }

        /// <summary>
        /// Virtual so derived models can read more properties; UpdateDataResults calls it as its
        /// final step.
        /// </summary>
        protected virtual void UpdateInputParametersDefaults(IFeedAndSpeedInfo info)
        {
            if (info == null)
                return;

            var feedAndSpeedInfo = info.ObjectPropertyValues.Cast<IObjectPropertyValueExtended>().ToList();
            _numberOfFlutes = Convert.ToInt16(GetDecimalValueByPropertyColumnName(FixedProperties.NoOfEffectiveCuttingEdge, feedAndSpeedInfo));
            _cuttingEdgeAngle = GetDecimalValueByPropertyColumnName(FixedProperties.CuttingEdgeAngle, feedAndSpeedInfo);
            _cuttingDiameter = GetDecimalValueByPropertyColumnName(FixedProperties.CuttingDiameter, feedAndSpeedInfo);
            // Once this runs, the working and maximum diameters hold a value, and the input
            // builder's fallback to 0 no longer applies.
            _workingDiameter = GetDecimalValueByPropertyColumnName(FixedProperties.WorkingDiameter, feedAndSpeedInfo);
            _maxCuttingDiameter = GetDecimalValueByPropertyColumnName(FixedProperties.MaxCuttingDiameter, feedAndSpeedInfo);
            _cuttingLength = GetDecimalValueByPropertyColumnName(FixedProperties.CuttingLength, feedAndSpeedInfo);

            // Matches by numeric property id and keeps only a positive value; otherwise the cache
            // is null and RebuildResultsFromData passes null for this result.
            _scallopHeightPropertyValue = feedAndSpeedInfo
                .FirstOrDefault(p => (int)p.PropertyId == (int)FixedProperties.ScallopHeight && p.NumericValue > 0);

            _workingDiameterPropertyValue = feedAndSpeedInfo
                .FirstOrDefault(p => (int)p.PropertyId == (int)FixedProperties.WorkingDiameter && p.NumericValue > 0);

            // The machining styles from GetDefaults choose which tier becomes the default and
            // which result columns GetFeedEntryByRecommendation and GetSpeedEntryByRecommendation
            // return. A style outside Light, General and Heavy leaves both unchanged.
            var defs = GetDefaults();
            //set Speed Recommendation based the return result
            switch (defs.DefaultCuttingSpeedMachiningStyle)
            {
                case MachiningStyle.Light:
                    _speedRecommendation = FeedsAndSpeedsRecommendation.Light;
                    Speed.Default = GetFeedSpeedInfoValue(feedAndSpeedInfo, FixedProperties.CuttingSpeedLight);
                    break;
                case MachiningStyle.General:
                    _speedRecommendation = FeedsAndSpeedsRecommendation.General;
                    Speed.Default = GetFeedSpeedInfoValue(feedAndSpeedInfo, FixedProperties.CuttingSpeedGeneral);
                    break;
                case MachiningStyle.Heavy:
                    _speedRecommendation = FeedsAndSpeedsRecommendation.Heavy;
                    Speed.Default = GetFeedSpeedInfoValue(feedAndSpeedInfo, FixedProperties.CuttingSpeedHeavy);
                    break;
            }

            switch (defs.DefaultFeedPerToothMachiningStyle)
            {
                case MachiningStyle.Light:
                    FeedRecommendation = FeedsAndSpeedsRecommendation.Light;
                    Feed.Default = GetFeedSpeedInfoValue(feedAndSpeedInfo, FixedProperties.FeedPerToothLight);
                    break;
                case MachiningStyle.General:
                    FeedRecommendation = FeedsAndSpeedsRecommendation.General;
                    Feed.Default = GetFeedSpeedInfoValue(feedAndSpeedInfo, FixedProperties.FeedPerToothGeneral);
                    break;
                case MachiningStyle.Heavy:
                    FeedRecommendation = FeedsAndSpeedsRecommendation.Heavy;
                    Feed.Default = GetFeedSpeedInfoValue(feedAndSpeedInfo, FixedProperties.FeedPerToothHeavy);
                    break;
            }


            // A Basic load with saved data keeps the restored values. ToolLength,
            // CuttingDepthAndManual and FullUpdateDefaultsOnly overwrite them with the defaults.
            // Any other load type, such as CuttingSpeedAndManual, keeps the user's values.
            switch (LoadType)
            {
                case FeedsAndSpeedsLoadType.Basic:
                    if (!HasSavedData)
                    {
                        // Assigning Value on the range object does not go through the Speed or
                        // Feed setter, so no new recalculation is queued.
                        Speed.Value = Speed.Default;
                        Feed.Value = Feed.Default;
                    }
                    break;
                case FeedsAndSpeedsLoadType.ToolLength:
                case FeedsAndSpeedsLoadType.CuttingDepthAndManual:
                case FeedsAndSpeedsLoadType.FullUpdateDefaultsOnly:
                    Speed.Value = Speed.Default;
                    Feed.Value = Feed.Default;
                    break;
            }

        }

        /// <summary>
        /// When isDefault is true, feed and speed results come from the recommended tier's columns;
        /// for example, a Heavy feed recommendation reads FeedPerToothHeavy. When it is false, the
        /// model's current feed and speed values are written as results instead.
        /// </summary>
        public override void RebuildResultsFromData(IEnumerable<IObjectPropertyValueExtended> properties, bool isDefault)
        {
            if (isDefault)
            {
                //set scalable result
                string defaultFeedResultProperty = GetFeedEntryByRecommendation();
                string defaultSpeedResultProperty = GetSpeedEntryByRecommendation();
                SetFeedResultProperty(defaultFeedResultProperty, properties);
                // The same setter handles the speed column; the recommended speed entry is passed
                // like a feed entry.
                SetFeedResultProperty(defaultSpeedResultProperty, properties);

                // Titles come from the user-input text stored under the same recommendation
                // columns.
                _feed.Title = GetUserInputText(properties, defaultFeedResultProperty);
                _speed.Title = GetUserInputText(properties, defaultSpeedResultProperty);
            }
            else
            {
                //set principal results
                UpdateFeedResultValue(FixedProperties.FeedPerTooth, _feed.Value);
                // The speed value goes into the recommended cutting-speed entry, while the feed
                // value always goes into FeedPerTooth.
                UpdateFeedResultValue(GetSpeedEntryByRecommendation(), _speed.Value);

            }

            //Get the remaining Results,
            SetFeedResultProperty(FixedProperties.FeedRateDefault, properties);
            SetFeedResultProperty(FixedProperties.SpindleSpeedDefault, properties);
            SetFeedResultProperty(FixedProperties.MRRDefault, properties);
            SetFeedResultProperty(FixedProperties.AdvanceDefault, properties);
            SetFeedResultProperty(FixedProperties.NoOfEffectiveCuttingEdge, properties);
            SetFeedResultProperty("PowerAtTool", properties);
            SetFeedResultProperty("TorqueAtTool", properties);
            SetFeedResultProperty(FixedProperties.MaxChipThickness, properties);
            // Scallop height and working diameter come from the values cached by the last
            // UpdateInputParametersDefaults, not from properties.
            SetFeedResultProperty(FixedProperties.ScallopHeight, _scallopHeightPropertyValue != null ? new List<IObjectPropertyValueExtended> { _scallopHeightPropertyValue } : null);
            SetFeedResultProperty(FixedProperties.WorkingDiameter, _workingDiameterPropertyValue != null ? new List<IObjectPropertyValueExtended> { _workingDiameterPropertyValue } : null);
        }
        #endregion Methods

        #region Private helper functions

        /// <summary>
        /// Returns an empty string when FeedRecommendation is not Light, General or Heavy.
        /// </summary>
        string GetFeedEntryByRecommendation()
        {
            string defaultFeedResultProperty = string.Empty;
            switch (FeedRecommendation)
            {
                case FeedsAndSpeedsRecommendation.Light:
                    defaultFeedResultProperty = FixedProperties.FeedPerToothLight;
                    break;
                case FeedsAndSpeedsRecommendation.General:
                    defaultFeedResultProperty = FixedProperties.FeedPerToothGeneral;
                    break;
                case FeedsAndSpeedsRecommendation.Heavy:
                    defaultFeedResultProperty = FixedProperties.FeedPerToothHeavy;
                    break;
            }
            return defaultFeedResultProperty;
        }
        /// <summary>
        /// Returns the cutting-speed column for the current speed recommendation, or an empty
        /// string when it is not Light, General or Heavy.
        /// </summary>
        string GetSpeedEntryByRecommendation()
        {
            string defaultFeedResultProperty = string.Empty;
            switch (_speedRecommendation)
            {
                case FeedsAndSpeedsRecommendation.Light:
                    defaultFeedResultProperty = FixedProperties.CuttingSpeedLight;
                    break;
                case FeedsAndSpeedsRecommendation.General:
                    defaultFeedResultProperty = FixedProperties.CuttingSpeedGeneral;
                    break;
                case FeedsAndSpeedsRecommendation.Heavy:
                    defaultFeedResultProperty = FixedProperties.CuttingSpeedHeavy;
                    break;
            }
            return defaultFeedResultProperty;
        }

        #endregion Private helper functions
    }
}
