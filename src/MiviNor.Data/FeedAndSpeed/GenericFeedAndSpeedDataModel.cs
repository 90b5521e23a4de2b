/*
 * Holds the inputs and results of a generic feed and speed calculation: four ranges (axial and
 * radial depth of cut, feed and speed), tool dimensions, and pick lists with their selected ids.
 * InitializeDefaults copies identifiers from the calculation info. SetDefaultParameters fills the
 * pick lists and headers from tool defaults, and RestorePersistedDefaults lays saved input over
 * them. UpdateDataResults maps calculator property values into the ranges, and
 * GetFeedAndSpeedCalculationInput packs the current state into a request. LoadType, set by the
 * Recalculate methods, decides whether UpdateDataResults and SetDefaultParameters reset values to
 * their defaults.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiviNor.Common.Core;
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
	/// Serves every feed speed class that fits the shared range, pick-list and dimension fields;
	/// the class stored in FeedSpeedClass decides which dimension fields and which depth-of-cut
	/// properties are used.
	/// </summary>
	public class GenericFeedAndSpeedDataModel : FeedsAndSpeedsDataModel, IGenericFeedAndSpeedDataModel
    {
        #region Public Interface

        /// <summary>
        /// The four range properties only wrap private auto-properties, which the constructor
        /// creates; code in this class reads the private members directly, so replacing a range
        /// through a setter also replaces what UpdateDataResults updates.
        /// </summary>
        public IFeedAndSpeedRange AxialDepthOfCut { get => _axialDepthOfCut; set => _axialDepthOfCut = value; }
        public IFeedAndSpeedRange RadialDepthOfCut { get => _radialDepthOfCut; set => _radialDepthOfCut = value; }
        /// <summary>
        /// Only filled for the drilling, reaming and milling classes, either from calculator output
        /// when defaults are needed or from saved input.
        /// </summary>
        public decimal CuttingDiameter { get; set; }
        public short? NumberOfFlutes { get; set; }
        /// <summary>
        /// ThreadDiameter and ThreadPitch are only set for ThreadMilling; they stay null otherwise
        /// and are sent as null in the calculation input.
        /// </summary>
        public decimal? ThreadDiameter { get; set; }
        public decimal? ThreadPitch { get; set; }
        public IFeedAndSpeedRange Feed { get => _feed; set => _feed = value; }
        public IFeedAndSpeedRange Speed { get => _speed; set => _speed = value; }
        /// <summary>
        /// CutterObjectId is copied from the calculation info in InitializeDefaults and passed back
        /// unchanged in every calculation input.
        /// </summary>
        public long CutterObjectId { get; set; }
        public string DefaultMaterialGroup { get; set; }
        #endregion

        #region Binding Properties

        /// <summary>
        /// Each pick list maps a short id to its display text; an empty or missing list makes
        /// GetFeedAndSpeedCalculationInput send a null id for that list.
        /// </summary>
        public Dictionary<short, string> MaterialSubGroups { get; set; }
        public Dictionary<short, string> CutTypes { get; set; }
        public Dictionary<short, string> Hardnesses { get; set; }
        public Dictionary<short, string> Applications { get; set; }
        public Dictionary<short, string> ThreadTypes { get; set; }

        /// <summary>
        /// The selected ids pair with the dictionaries above; they come from tool defaults or saved
        /// data and default to 0 when the defaults give none.
        /// </summary>
        public short MaterialSubGroupId { get; set; }
        public short CutTypeId { get; set; }
        public short HardnessId { get; set; }
        public short ApplicationId { get; set; }
        public short ThreadTypeId { get; set; }

        /// <summary>
        /// FeedSpeedClass is set in InitializeDefaults, and SetupAxialDocRange reads it to choose
        /// the depth-of-cut property names.
        /// </summary>
        public FeedSpeedClass FeedSpeedClass { get; set; }

        /// <summary>
        /// Headers for the lists fall back to GetUserInputText when the defaults carry none; the
        /// dimension headers below are copied from the defaults as they are, null included.
        /// </summary>
        public string CutTypeHeader { get; set; }
        public string MaterialSubGroupHeader { get; set; }
        public string HardnessHeader { get; set; }
        public string ApplicationHeader { get; set; }


        public string WorkpieceDiameterHeader { get; set; }

        public string ThreadPitchHeader { get; set; }

        public string CuttingDiameterHeader { get; set; }

        public string NofHeader { get; set; }

        public string ThreadDiameterHeader { get; set; }

        public string ThreadTypeHeader { get; set; }
        #endregion

        #region Constrcutor

        /// <summary>
        /// Requires CalculationInfo to implement IGenericFeedAndSpeedCalculationInfo; otherwise the
        /// as-cast gives null and every member access through this property throws.
        /// </summary>
        private IGenericFeedAndSpeedCalculationInfo GenericCalculationInfo
        {
            get { return CalculationInfo as IGenericFeedAndSpeedCalculationInfo; }
        }

        /// <summary>
        /// Sets up a Data Model with fields for Cut Types, Mat Subgroups, and Hardness. If a feed / speed class contains properties from
        /// the base feed and speed data model (e.g. CH.Reamer), this model does NOT support those properties. Please build a new model
        /// if the feed and speed class is completely unsupported by the generic model.
        /// </summary>
        /// <param name="assembly">Used to initialize initial calculation inputs for a feed-speed class.</param>
        public GenericFeedAndSpeedDataModel(IToolAssembly assembly, Units unit, IFeedAndSpeedHelper feedAndSpeedHelper)
            : base(assembly, unit, feedAndSpeedHelper)
        {
            // Depth-of-cut ranges use 4 decimal places for inch and 3 for metric; feed takes its
            // precision from the helper, and speed uses the overload without precision arguments.
            // These property reads work here because the base constructor has already run.
            _axialDepthOfCut = new FeedAndSpeedRange(Unit, DecimalPlacesInch, DecimalPlacesMetric);
            _radialDepthOfCut = new FeedAndSpeedRange(Unit, DecimalPlacesInch, DecimalPlacesMetric);
            _feed = new FeedAndSpeedRange(Unit, FeedDecimalPlacesInch, FeedDecimalPlacesMetric);
            _speed = new FeedAndSpeedRange(Unit);
        }

        /// <summary>
        /// Initializes the contents of the data model with default values. Does not go to FeedsAndSpeedsCalculator.dll for values.
        /// </summary>
        public override void InitializeDefaults(bool showMajorMatGroupOnly = false)
        {
            // The base call runs first, then the generic identifiers are copied so later
            // calculation inputs carry them.
            base.InitializeDefaults(showMajorMatGroupOnly);

            CutterObjectId = GenericCalculationInfo.CutterObjectId;
            DefaultMaterialGroup = GenericCalculationInfo.DefaultMaterialGroup;
            FeedSpeedClass = GenericCalculationInfo.FeedSpeedClass;
        }

        /// <summary>
        /// Maps results from the Calculator DLL into the data model.
        /// </summary>
        public override void UpdateDataResults(IFeedAndSpeedInfo information)
        {
            // LINQ Cast throws if any property value is not the extended type. With no values the
            // method returns before Info is replaced, so the ranges keep their previous data.
            var opvs = information.ObjectPropertyValues.Cast<IObjectPropertyValueExtended>().ToList();
            if (!opvs.AnyOpt())
                return;

            Info = information;
            // SetupAxialDocRange reads FeedSpeedClass and ApplicationId, so both must already be
            // set before results arrive.
            SetupAxialDocRange(opvs);

            // Missing properties are treated as having no positive default, and then the radial
            // range is left untouched.
            var radialDocDefault = GetDecimalValueByPropertyColumnName(FixedProperties.RadialDocDefault, opvs);
            var radialDocMin = GetDecimalValueByPropertyColumnName(FixedProperties.RadialDocMin, opvs);
            var radialDocMax = GetDecimalValueByPropertyColumnName(FixedProperties.RadialDocMax, opvs);
            if (radialDocDefault > 0)
            {
                _radialDepthOfCut.Title = GetUserInputText(opvs, FixedProperties.RadialDocDefault);

                var radialPropUnitAndCallout = GetPropertyUnitAndCallout(FixedProperties.RadialDocDefault, opvs);
                _radialDepthOfCut.UpdateDefaultInformation(Unit, radialDocMin, radialDocMax, radialDocDefault, radialPropUnitAndCallout);

                // Because && binds tighter than ||, the slider is hidden when min, max and default
                // are all equal, or when both bounds are zero or less. Example: min 0.5, max 2,
                // default 1 shows the slider; min 0, max 0, default 1 hides it and switches to
                // manual input.
                if ((radialDocMax == radialDocDefault && radialDocMax == radialDocMin) ||
                    radialDocMax <= 0 && radialDocMin <= 0)
                {
                    _radialDepthOfCut.UpdateSliderVisibility(false);
                    _radialDepthOfCut.IsManualInputMode = true;
                }
                else
                {
                    _radialDepthOfCut.UpdateSliderVisibility(true);
                }
            }

            // The feed property ids differ between responses, so they are kept for
            // RebuildResultsFromData, which later writes the user's feed back under the same
            // default property.
            _feedMaxProperty = information.FeedMaxProperty;
            _feedMinProperty = information.FeedMinProperty;
            _feedDefaultProperty = information.FeedDefaultProperty;

            // Unlike the radial range, the feed range has its default information updated before
            // its title is set; the slider rule is the same as above.
            var feedDefaultPropUnitAndCallout = GetPropertyUnitAndCallout(_feedDefaultProperty.ToString(), opvs);
            var feedDefault = GetDecimalValueByPropertyColumnName(_feedDefaultProperty.ToString(), opvs);
            var feedMin = GetDecimalValueByPropertyColumnName(_feedMinProperty.ToString(), opvs);
            var feedMax = GetDecimalValueByPropertyColumnName(_feedMaxProperty.ToString(), opvs);
            if (feedDefault > 0)
            {
                _feed.UpdateDefaultInformation(Unit, feedMin, feedMax, feedDefault, feedDefaultPropUnitAndCallout);
                _feed.Title = GetUserInputText(opvs, _feedDefaultProperty.ToString());

                if ((feedMax == feedDefault && feedMax == feedMin) ||
                    feedMax <= 0 && feedMin <= 0)
                {
                    _feed.UpdateSliderVisibility(false);
                    _feed.IsManualInputMode = true;
                }
                else
                {
                    _feed.UpdateSliderVisibility(true);
                }
            }

            var cuttingSpeedGeneralPropUnitAndCallout = GetPropertyUnitAndCallout(FixedProperties.CuttingSpeedGeneral, opvs);
            var cuttingSpeedGeneral = GetDecimalValueByPropertyColumnName(FixedProperties.CuttingSpeedGeneral, opvs);
            // The speed range uses the light cutting speed as its lower bound and the heavy
            // cutting speed as its upper bound around the general speed.
            var cuttingSpeedGeneralMin = GetDecimalValueByPropertyColumnName(FixedProperties.CuttingSpeedLight, opvs);
            var cuttingSpeedGeneralMax = GetDecimalValueByPropertyColumnName(FixedProperties.CuttingSpeedHeavy, opvs);
            if (cuttingSpeedGeneral > 0)
            {
                _speed.UpdateDefaultInformation(Unit, cuttingSpeedGeneralMin, cuttingSpeedGeneralMax, cuttingSpeedGeneral, cuttingSpeedGeneralPropUnitAndCallout);
                _speed.Title = GetUserInputText(opvs, FixedProperties.CuttingSpeedGeneral);

                if ((cuttingSpeedGeneralMax == cuttingSpeedGeneral && cuttingSpeedGeneralMax == cuttingSpeedGeneralMin) ||
                    cuttingSpeedGeneralMax <= 0 && cuttingSpeedGeneralMin <= 0)
                {
                    _speed.UpdateSliderVisibility(false);
                    _speed.IsManualInputMode = true;
                }
                else
                {
                    _speed.UpdateSliderVisibility(true);
                }
            }

            // Values are reset to defaults for Full and Refresh loads, and for Complete loads with
            // no saved data. Any other case, such as Partial or a Complete load with saved data,
            // keeps the values already chosen.
            var needsDefaultValues = false;
			if (this.LoadType == FeedsAndSpeedsLoadType.Complete)
			{
				if (!this.HasSavedData)
				{
					needsDefaultValues = true;
				}
			}
			else if (this.LoadType == FeedsAndSpeedsLoadType.Full || this.LoadType == FeedsAndSpeedsLoadType.Refresh)
			{
				needsDefaultValues = true;
			}

            if (needsDefaultValues)
            {
                // Each range's Value is overwritten with the Default that was just computed. A
                // range whose default was not positive keeps whatever Default it held before.
                Speed.Value = Speed.Default;
                Feed.Value = Feed.Default;
                _axialDepthOfCut.Value = _axialDepthOfCut.Default;
                _radialDepthOfCut.Value = _radialDepthOfCut.Default;

                if (GenericCalculationInfo.FeedSpeedClass == FeedSpeedClass.ThreadMilling)
                {
                    // For ThreadMilling the thread diameter comes from the cutting-diameter
                    // property and the thread pitch from the average-chip-thickness property.
                    ThreadDiameter = GetDecimalValueByPropertyColumnName(FixedProperties.CuttingDiameter, opvs);
                    ThreadPitch = GetDecimalValueByPropertyColumnName(FixedProperties.AvgChipThickness, opvs);
                }
                else if (GenericCalculationInfo.FeedSpeedClass == FeedSpeedClass.Drilling ||
                        GenericCalculationInfo.FeedSpeedClass == FeedSpeedClass.DrillingDia ||
                        GenericCalculationInfo.FeedSpeedClass == FeedSpeedClass.Reaming ||
                        GenericCalculationInfo.FeedSpeedClass == FeedSpeedClass.ReamingDia ||
                        GenericCalculationInfo.FeedSpeedClass == FeedSpeedClass.Milling ||
                        GenericCalculationInfo.FeedSpeedClass == FeedSpeedClass.MillingSq)
                {
                    CuttingDiameter = GetDecimalValueByPropertyColumnName(FixedProperties.CuttingDiameter, opvs);
                    // The flute count arrives as a decimal and is cast to short, which drops any
                    // fractional part, for example 4.0 becomes 4.
                    NumberOfFlutes = (short)GetDecimalValueByPropertyColumnName(FixedProperties.NoOfEffectiveCuttingEdge, opvs);
                }
            }
        }

        public override void UpdateInformationFromRecalculation(IFeedAndSpeedInfo information)
        {

        }

        /// <summary>
        /// Sets the state of the data model using an external set of defaults. Does not call FeedsAndSpeedCalculator.dll.
        /// </summary>
        public override void SetDefaultParameters(IFeedAndSpeedDefaults defaults)
        {
            // Defaults of any other type are ignored completely, leaving lists, headers and ids
            // unchanged.
            var genericDefaults = defaults as IGenericFeedAndSpeedDefaults;
            if (genericDefaults == null)
                return;

            // A list and its header are replaced only when the incoming list has entries;
            // otherwise the previous list and header stay.
            if (genericDefaults.CutTypes.AnyOpt())
            {
                CutTypes = genericDefaults.CutTypes;
                CutTypeHeader = genericDefaults.CutTypeHeader ?? GetUserInputText(null, FixedProperties.CutTypeForFeedSpeed);
            }
            
            if (genericDefaults.MaterialSubGroups.AnyOpt())
            {
                MaterialSubGroups = genericDefaults.MaterialSubGroups;
                MaterialSubGroupHeader = genericDefaults.MaterialSubGroupHeader ?? GetUserInputText(null, FixedProperties.MaterialSubGroupForFeedSpeed);
            }
            
            if (genericDefaults.Hardnesses.AnyOpt())
            {
                Hardnesses = genericDefaults.Hardnesses;
                HardnessHeader = genericDefaults.HardnessHeader ?? GetUserInputText(null, FixedProperties.HardnessForFeedSpeed);
            }
            
            if (genericDefaults.Applications.AnyOpt())
            {
                Applications = genericDefaults.Applications;
                ApplicationHeader = genericDefaults.ApplicationHeader ?? GetUserInputText(null, FixedProperties.ApplicationForFeedSpeed);

            }
            if (genericDefaults.ThreadTypes.AnyOpt())
            {
                ThreadTypes = genericDefaults.ThreadTypes;
                ThreadTypeHeader = genericDefaults.ThreadTypeHeader ?? GetUserInputText(null, FixedProperties.ThreadTypeForFeedSpeed);
            }
            
            // Visibility is updated on every call, while the diameter value itself is only reset
            // in the defaults branch below. Example: 0.05 hides the field, 25 shows it.
            IsWorkpieceDiameterVisible = genericDefaults.WorkpieceDiameter > 0.1m;
            WorkpieceDiameterHeader = genericDefaults.WorkpieceDiameterHeader;
            ThreadPitchHeader = genericDefaults.ThreadPitchHeader;
            ThreadDiameterHeader = genericDefaults.ThreadDiaHeader;
            CuttingDiameterHeader = genericDefaults.CuttingDiameterHeader;
            NofHeader = genericDefaults.NofHeader;

			// The condition matches the reset rule in UpdateDataResults: Complete without saved
			// data, Full, or Refresh. Ids with no default become 0, and a workpiece diameter of
			// 0.1 or less becomes null.
			if (LoadType == FeedsAndSpeedsLoadType.Complete && !HasSavedData ||
				LoadType == FeedsAndSpeedsLoadType.Full || LoadType == FeedsAndSpeedsLoadType.Refresh)
			{
				CutTypeId = genericDefaults.DefaultCutTypeId ?? 0;
				MaterialSubGroupId = genericDefaults.DefaultMaterialSubGroupId ?? 0;
				HardnessId = genericDefaults.DefaultHardnessId ?? 0;
				ApplicationId = genericDefaults.DefaultApplicationId ?? 0;
				ThreadTypeId = genericDefaults.DefaultThreadTypeId ?? 0;
				WorkpieceDiameter = genericDefaults.WorkpieceDiameter > (decimal)0.1 ? (decimal?)genericDefaults.WorkpieceDiameter : null;
			}
        }

        /// <summary>
        /// Restores previously calculated information into the data model. Different from default parameters in that this is
        /// called from past calculated investigation output and not tool library defaults.
        /// </summary>
        public override void RestorePersistedDefaults(IFeedAndSpeedCalculationInput savedData)
        {
	        // Saved data of any other type leaves the model unchanged.
	        if (!(savedData is IGenericFeedAndSpeedCalculationInput genericData))
        		return;
            
            // If there was no value sent from the CREO data call, make sure to preserve the current values instead of overwriting them.
            if (_axialDepthOfCut != null && genericData.AxialDepthOfCut > 0)
                _axialDepthOfCut.Value = genericData.AxialDepthOfCut;

            // Depths of cut are only overwritten by positive saved values, but feed and speed
            // below are overwritten whenever their ranges exist, even when the saved value is
            // zero.
            if (_radialDepthOfCut != null && genericData.RadialDepthOfCut > 0)
                _radialDepthOfCut.Value = genericData.RadialDepthOfCut;
            
            if (_feed != null)
	            _feed.Value = genericData.Feed;
	        
	        if (_speed != null)
	            _speed.Value = genericData.CuttingSpeed;
	        
	        // Only ids present in the saved data replace the current selection; a null id keeps
	        // the value set by the defaults.
	        if (genericData.CutTypeId != null)
		        CutTypeId = (short)genericData.CutTypeId;
	        
	        if (genericData.HardnessId != null)
		        HardnessId = (short)genericData.HardnessId;
	        
	        if (genericData.ApplicationId != null)
		        ApplicationId = (short)genericData.ApplicationId;
	        
	        if (genericData.ThreadTypeId != null)
		        ThreadTypeId = (short)genericData.ThreadTypeId;
	        
	        if (genericData.MaterialSubGroupId != null)
		        MaterialSubGroupId = (short)genericData.MaterialSubGroupId;
	        
	        if (genericData.WorkpieceDiameter != null)
		        WorkpieceDiameter = genericData.WorkpieceDiameter;

	        // Dimension fields follow the same class split as UpdateDataResults. A null or
	        // non-positive saved value fails the > 0 test, so the current value is kept.
	        if (GenericCalculationInfo.FeedSpeedClass == FeedSpeedClass.ThreadMilling)
            {
	            if (genericData.ThreadDiameter > 0)
                    ThreadDiameter = genericData.ThreadDiameter;
                if (genericData.ThreadPitch > 0)
                    ThreadPitch = genericData.ThreadPitch;
            }
            else if (GenericCalculationInfo.FeedSpeedClass == FeedSpeedClass.Drilling ||
                        GenericCalculationInfo.FeedSpeedClass == FeedSpeedClass.DrillingDia ||
                        GenericCalculationInfo.FeedSpeedClass == FeedSpeedClass.Reaming ||
                        GenericCalculationInfo.FeedSpeedClass == FeedSpeedClass.ReamingDia ||
                        GenericCalculationInfo.FeedSpeedClass == FeedSpeedClass.Milling ||
                        GenericCalculationInfo.FeedSpeedClass == FeedSpeedClass.MillingSq)
            {
                if (genericData.CuttingDiameter > 0)
                    CuttingDiameter = genericData.CuttingDiameter;
                if (genericData.NumberOfFlutes > 0)
                    NumberOfFlutes = genericData.NumberOfFlutes;
            }
        }

        /// <summary>
        /// With isDefault, the feed and speed results are taken from the supplied properties.
        /// Otherwise the current feed and speed range values are written into the results. This
        /// depends on _feedDefaultProperty having been captured by an earlier UpdateDataResults
        /// call.
        /// </summary>
        public override void RebuildResultsFromData(IEnumerable<IObjectPropertyValueExtended> properties, bool isDefault)
        {
            if (isDefault)
            {
                this.SetFeedResultProperty(_feedDefaultProperty.ToString(), properties);
                this.SetFeedResultProperty(FixedProperties.CuttingSpeedGeneral, properties);
            }
            else
            {
                this.UpdateFeedResultValue(_feedDefaultProperty.ToString(), _feed.Value);
                this.UpdateFeedResultValue(FixedProperties.CuttingSpeedGeneral, _speed.Value);
            }

            // The remaining result properties are always copied from the supplied properties,
            // whichever branch ran above.
            this.SetFeedResultProperty(FixedProperties.FeedRateDefault, properties);
            this.SetFeedResultProperty(FixedProperties.PenetrationRateDefault, properties);

            this.SetFeedResultProperty(FixedProperties.SpindleSpeedDefault, properties);
            
            this.SetFeedResultProperty(FixedProperties.MRRDefault, properties);
            
            this.SetFeedResultProperty(FixedProperties.AdvanceDefault, properties);
            
            this.SetFeedResultProperty(FixedProperties.FeedPerTooth, properties);
            
            this.SetFeedResultProperty(FixedProperties.NoOfEffectiveCuttingEdge, properties);
            
            this.SetFeedResultProperty(FixedProperties.CuttingDiameter, properties);
            
            this.SetFeedResultProperty(FixedProperties.PeripheralFeedDefault, properties);
            
            this.SetFeedResultProperty(FixedProperties.ToolCenterFeedDefault, properties);
        }

        /// <summary>
        /// The three Recalculate methods do nothing while UpdateDataRequested is set. Otherwise
        /// they set LoadType, which later decides whether results reset the inputs to defaults, and
        /// then start UpdateDataAsync.
        /// </summary>
        public void RecalculatePartialFeedsSpeeds()
        {
            if (!UpdateDataRequested)
            {
                LoadType = FeedsAndSpeedsLoadType.Partial;
                UpdateDataAsync();
            }
        }

        public void RecalculateFullFeedsSpeeds()
        {
            if (!UpdateDataRequested)
            {
                LoadType = FeedsAndSpeedsLoadType.Full;
                UpdateDataAsync();
            }
        }

        public void RecalculateResfreshFeedsSpeeds()
        {
            if (!UpdateDataRequested)
            {
                // In manual calculation mode a refresh is downgraded to Partial, so the values the
                // user entered are not reset to defaults.
                LoadType = IsManualCalculationMode ? FeedsAndSpeedsLoadType.Partial : FeedsAndSpeedsLoadType.Refresh;
                UpdateDataAsync();
            }
        }

        protected override void BroadcastUnitChange()
        {
            // After the base handles the unit change, each range that exists gets the new unit so
            // its values and bounds follow it.
            base.BroadcastUnitChange();

            if (Speed != null)
                Speed.Unit = Unit;

            if (Feed != null)
                Feed.Unit = Unit;
            
            if (AxialDepthOfCut != null)
                AxialDepthOfCut.Unit = Unit;
            
            if (RadialDepthOfCut != null)
                RadialDepthOfCut.Unit = Unit;
        }

        #region Private Functions

        protected override IFeedAndSpeedCalculationInput GetFeedAndSpeedCalculationInput()
        {
            // The request mirrors the current state. Pick-list ids are sent only when their list
            // has entries, feed falls back to 0 when the feed range is null, and calculation
            // results fall back to their default when no response has been stored in Info yet.
            var data = new GenericFeedAndSpeedCalculationInput
            {
                AxialDepthOfCut = AxialDepthOfCut.Value,
                RadialDepthOfCut = RadialDepthOfCut.Value,
                CutterObjectId = CutterObjectId,
                CuttingSpeed = Speed.Value,
                CutTypeId = CutTypes.AnyOpt() ? CutTypeId : (short?)null,
                Feed = Feed?.Value ?? 0,
                CuttingDiameter = CuttingDiameter,
                FeedSpeedClass = FeedSpeedClass,
                MaterialSubGroupId = MaterialSubGroups.AnyOpt() ? MaterialSubGroupId : (short?)null,
                HardnessId = Hardnesses.AnyOpt() ? HardnessId : (short?)null,
                ApplicationId = Applications.AnyOpt() ? ApplicationId : (short?)null,
                ThreadTypeId = ThreadTypes.AnyOpt() ? ThreadTypeId : (short?)null,
                NumberOfFlutes = NumberOfFlutes,
                ToolAssemblyId = Assembly.Info.Id,
                MaterialGroup = Material?.Info?.MaterialGroup,
                Units = Unit,
                WorkpieceDiameter = WorkpieceDiameter,
                CalculationResults = Info?.Results ?? default(CalculationResults),
                ThreadDiameter = ThreadDiameter,
                ThreadPitch = ThreadPitch,
                FeedSpeedBrand = GenericCalculationInfo.FeedSpeedBrand,
                FeedSpeedToolItemId = GenericCalculationInfo.FeedSpeedToolItemId,
                InsertObjectId = GenericCalculationInfo.InsertObjectId
            };

            return data;
        }
        // Given a list of FAndS properties from CREO, update the appropriate setting values on the UI.
        private void SetupAxialDocRange(List<IObjectPropertyValueExtended> opvs)
        {
            // Milling-style depth-of-cut properties are used unless the lathe classes below choose
            // others.
            var axialDocMin = FixedProperties.AxialDocMin;
            var axialDocMax = FixedProperties.AxialDocMax;
            var axialDocDefault = FixedProperties.AxialDocDefault;

            // Grooving and threading on the lathe always read the turning depth-of-cut properties.
            if (FeedSpeedClass == FeedSpeedClass.LatheGroove || FeedSpeedClass == FeedSpeedClass.LatheThreading)
            {
	            axialDocMin = FixedProperties.TurningDocMin;
            	axialDocMax = FixedProperties.TurningDocMax;
            	axialDocDefault = FixedProperties.TurningDocDefault;
            }
            else if (FeedSpeedClass == FeedSpeedClass.LatheLongitudinal || FeedSpeedClass == FeedSpeedClass.LatheThinling)
            {
	            // For longitudinal and thinling lathe classes, ApplicationId 1 selects the
	            // cutting-width properties and any other id selects turning depth of cut. A
	            // changed application therefore only takes effect once new results are mapped.
	            if (ApplicationId == 1)
	            {
		            axialDocMin = FixedProperties.CuttingWidthMin;
		            axialDocMax = FixedProperties.CuttingWidthMax;
		            axialDocDefault = FixedProperties.CuttingWidthDefault;
	            }
	            else
	            {
		            axialDocMin = FixedProperties.TurningDocMin;
		            axialDocMax = FixedProperties.TurningDocMax;
		            axialDocDefault = FixedProperties.TurningDocDefault;
	            }
            }

            var axialPropUnitAndCallout = GetPropertyUnitAndCallout(axialDocDefault, opvs);
            var axialDocDefDecimal = GetDecimalValueByPropertyColumnName(axialDocDefault, opvs);
            var axialDocMinDecimal = GetDecimalValueByPropertyColumnName(axialDocMin, opvs);
            var axialDocMaxDecimal = GetDecimalValueByPropertyColumnName(axialDocMax, opvs);
            // The same positive-default test and slider rule as for the radial, feed and speed
            // ranges apply here to whichever properties were chosen above.
            if (axialDocDefDecimal > 0)
            {
                _axialDepthOfCut.UpdateDefaultInformation(Unit, axialDocMinDecimal, axialDocMaxDecimal, axialDocDefDecimal, axialPropUnitAndCallout);
                _axialDepthOfCut.Title = GetUserInputText(opvs, axialDocDefault);
                if ((axialDocMaxDecimal == axialDocDefDecimal && axialDocMaxDecimal == axialDocMinDecimal) ||
                    axialDocMaxDecimal <= 0 && axialDocMinDecimal <= 0)
                {
	                _axialDepthOfCut.UpdateSliderVisibility(false);
	                _axialDepthOfCut.IsManualInputMode = true;
                }
                else
                {
	                _axialDepthOfCut.UpdateSliderVisibility(true);
                }
            }
        }
        #endregion Private Functions
        #endregion

        #region Props

        private IFeedAndSpeedRange _axialDepthOfCut { get; set; }
        private IFeedAndSpeedRange _radialDepthOfCut { get; set; }
        private IFeedAndSpeedRange _feed { get; set; }
        private IFeedAndSpeedRange _speed { get; set; }

        /// <summary>
        /// Feed precision comes from the helper, while depth-of-cut precision is fixed at 3 metric
        /// and 4 inch decimal places. All four are read only when the ranges are constructed.
        /// </summary>
        public int FeedDecimalPlacesMetric => FeedAndSpeedHelper.FeedDecimalPlacesMetric;
        public int FeedDecimalPlacesInch => FeedAndSpeedHelper.FeedDecimalPlacesInch;
        public int DecimalPlacesMetric => 3;
        public int DecimalPlacesInch => 4;

        /// <summary>
        /// The feed property ids hold whatever the last UpdateDataResults received. Before that
        /// call they keep their default PropId value.
        /// </summary>
        private PropId _feedMinProperty;
        private PropId _feedMaxProperty;
        private PropId _feedDefaultProperty;

        /// <summary>
        /// WorkpieceDiameter stays null unless the defaults give more than 0.1 or saved data holds
        /// a value; IsWorkpieceDiameterVisible is set only by SetDefaultParameters.
        /// </summary>
        public decimal? WorkpieceDiameter { get; set; }
        public bool IsWorkpieceDiameterVisible { get; set; }
        #endregion
    }
}
