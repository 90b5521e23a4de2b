/*
 * Models milling feeds and speeds for an indexable tool. It holds user-editable ranges for feed,
 * cutting speed, axial and radial depth of cut, plus tool geometry read from server property
 * lists, and packs them into a milling calculation input. Changing an input sets LoadType and
 * starts an asynchronous update. The LoadType then decides, in SetDefaultParameters,
 * UpdateInputParametersDefaults and GetFeedAndSpeedCalculationInput, whether user entries are
 * kept, replaced by defaults or sent as zero. UpdateDataResults stores Info last, so
 * UpdateInformationFromRecalculation does nothing until it has run once, and does nothing again
 * after ResetModel.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using MiviNor.Common.DrateDex.Property;
using MiviNor.DataContracts.FeedAndSpeed;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.FeedAndSpeed;
using MiviNor.Enumerations.Constants;
using MiviNor.Interface;
using MiviNor.Data.FeedAndSpeed.Ixrivik;

namespace MiviNor.Data.FeedAndSpeed
{
	public class FeedAndSpeedIndexableModel : FeedsAndSpeedsDataModel, IFeedAndSpeedIndexableMillModel
	{
		/// <summary>
		/// Starts as General but is replaced by UpdateInputParametersDefaults from the default
		/// machining style. GetFeedEntryByRecommendation reads it to choose which feed-per-tooth
		/// column RebuildResultsFromData shows.
		/// </summary>
		public MiviNor.Enumerations.Constants.FeedsAndSpeedsRecommendation FeedRecommendation =
			Enumerations.Constants.FeedsAndSpeedsRecommendation.General;

		/// <summary>
		/// Starts as Light until UpdateInputParametersDefaults sets it.
		/// GetSpeedEntryByRecommendation reads it for both default and user speed results.
		/// </summary>
		public MiviNor.Enumerations.Constants.FeedsAndSpeedsRecommendation SpeedRecommendation =
			Enumerations.Constants.FeedsAndSpeedsRecommendation.Light;

		protected Interface.IFeedAndSpeedRange _speed;
		private decimal _cuttingDiameter;
		private decimal _maxCuttingDiameter;
		private decimal _workingDiameter;
		private decimal _cornerRadius;

		private string _insertShape;

		protected Interface.IFeedAndSpeedRange _feed;

		protected Interface.IFeedAndSpeedRange _radialWidthOfCut;
		protected Interface.IFeedAndSpeedRange _axialDepthOfCut;
		protected short _numberOfFlutes;
		protected decimal _cuttingEdgeAngle;
		/// <summary>
		/// Starts true, so the operation type counts as unsupported until something sets it false.
		/// </summary>
		private bool _isOperationTypeNotSupported = true;

		private bool _isBallNose;

		protected decimal _tiltAngle;

		protected MillOperationType _operationType;

		public decimal LengthOfCut { get; set; }

		/// <summary>
		/// Cached by UpdateInputParametersDefaults. It holds the first matching entry with a
		/// positive numeric value, or null, and RebuildResultsFromData passes it on as a one-item
		/// list or null.
		/// </summary>
		private IObjectPropertyValueExtended _scallopHeightPropertyValue;
		private IObjectPropertyValueExtended _workingDiameterPropertyValue;

		public IFeedAndSpeedRange AxialDepthOfCut
		{
			get { return _axialDepthOfCut; }
			set
			{
				//-- prevent triggering model update while model is updated from selected active
				if (_axialDepthOfCut == value || !DefaultsLoaded) {
					return;
				}

				_axialDepthOfCut = value;

				// During a pending update or initialization the value is stored silently, with no
				// recalculation and no change notification.
				if (UpdateDataRequested || IsInitializing) {
					return;
				}

				// A refresh load keeps the user's depth entries. If UpdateInputParametersDefaults
				// runs under it, Feed and Speed values are reset to their defaults.
				LoadType = FeedsAndSpeedsLoadType.RecalculateRefreshResults;
				UpdateDataAsync();
				RaisePropertyChanged("AxialDepthOfCut");
			}
		}

		public IFeedAndSpeedRange RadialWidthOfCut
		{
			get { return _radialWidthOfCut; }
			set
			{
				//-- prevent triggering model update while model is updated from selected active
				if (_radialWidthOfCut == value || !DefaultsLoaded) {
					return;
				}

				_radialWidthOfCut = value;

				if (UpdateDataRequested || IsInitializing) {
					return;
				}

				LoadType = FeedsAndSpeedsLoadType.RecalculateRefreshResults;
				UpdateDataAsync();
				RaisePropertyChanged("RadialWidthOfCut");
			}
		}

		/// <summary>
		/// A plain setter: no recalculation or notification. UpdateInputParametersDefaults
		/// overwrites it from each info list.
		/// </summary>
		public decimal CuttingDiameter
		{
			get { return _cuttingDiameter; }
			set { _cuttingDiameter = value; }
		}

		public IFeedAndSpeedRange Feed
		{
			get { return _feed; }
			set
			{
				//-- prevent triggering model update while model is updated from selected active
				if (_feed == value || !DefaultsLoaded) {
					return;
				}

				_feed = value;

				if (UpdateDataRequested || IsInitializing) {
					return;
				}

				LoadType = FeedsAndSpeedsLoadType.RecalculateRefreshResults;
				UpdateDataAsync();
				RaisePropertyChanged("Feed");
			}
		}

		public IFeedAndSpeedRange Speed
		{
			get { return _speed; }
			set
			{
				//-- prevent triggering model update while model is updated from selected active
				if (_speed == value || !DefaultsLoaded) {
					return;
				}

				_speed = value;

				if (UpdateDataRequested || IsInitializing) {
					return;
				}

				LoadType = FeedsAndSpeedsLoadType.RecalculateRefreshResults;
				UpdateDataAsync();
				RaisePropertyChanged("Speed");
			}
		}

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

		public decimal TiltAngle
		{
			get { return _tiltAngle; }
			set
			{
				// Unlike the range setters, this stores the value even before defaults load. It
				// starts a partial-data load, which zeroes depth entries in Ixrivik long call mode
				// and resets DOC, feed and speed to defaults.
				if (_tiltAngle != value)
				{
					_tiltAngle = value;
					if (!UpdateDataRequested && !IsInitializing)
					{
						LoadType = FeedsAndSpeedsLoadType.RecalculatePartialDataResults;
						UpdateDataAsync();
						RaisePropertyChanged("TiltAngle");
					}
				}
			}
		}

		public MiviNor.Enumerations.Constants.MillOperationType OperationType
		{
			get { return _operationType; }
			set
			{
				// The same flow as TiltAngle. An operation change under
				// RecalculatePartialDataResults makes SetDefaultParameters replace both depth
				// values with the server defaults.
				if (_operationType != value)
				{
					_operationType = value;
					if (!UpdateDataRequested && !IsInitializing)
					{
						LoadType = FeedsAndSpeedsLoadType.RecalculatePartialDataResults;
						UpdateDataAsync();
						RaisePropertyChanged("OperationType");
					}
				}
			}
		}

		/// <summary>
		/// Null until UpdateDataResults sets it. It is sent as 0 when still null.
		/// </summary>
		public decimal? PowerKc { get; set; }

		public FeedAndSpeedIndexableModel(IToolAssembly assembly, Units unit, IFeedAndSpeedHelper feedAndSpeedHelper) : base(assembly, unit, feedAndSpeedHelper)
		{
			_operationType = MillOperationType.General;

			// The feed range gets separate decimal-place counts for inch and metric. The other
			// three ranges use the range's own defaults.
			_feed = new FeedAndSpeedRange(unit, FeedAndSpeedHelper.FeedDecimalPlacesInch, FeedAndSpeedHelper.FeedDecimalPlacesMetric);
			_speed = new FeedAndSpeedRange(unit) { IsDirectionReversed = true };
			_axialDepthOfCut = new FeedAndSpeedRange(unit);
			_radialWidthOfCut = new FeedAndSpeedRange(unit);
		}

		protected override IFeedAndSpeedCalculationInput GetFeedAndSpeedCalculationInput()
		{
			IFeedAndSpeedCalculationInputForMilling friendlyData = new FeedAndSpeedCalculationInputForMilling();
			InitializeFeedAndSpeedCalculationInput(friendlyData);

			// 7125: Ixrivik variable data DOC calculation - call mode
			var axialDepth = AxialDepthOfCut.Value;
			var radialWith = RadialWidthOfCut.Value;
			// Is non-null only when this instance is the derived Ixrivik model. All other
			// instances always send the user's depth entries unchanged.
			var model = this as IxrivikFeedAndSpeedIndexableModel;
			// Zeroes are sent only for the non-special Ixrivik model in long call mode. Sending 0
			// lets the server calculate the depth of cut itself rather than use the user's entry.
			if (model != null && !model.IisSpecialIndexableMilling && IsLongCallMode)
			{
				// 2169 MAC Level 11 10/2017	
				// 1. Default Data (INITIALIZATION) - no DOC call
				// 2. ANY update to D,RC,TA LF,Operation Type (including machine, material, grade) – data DOC calc - call
				if (LoadType == FeedsAndSpeedsLoadType.RecalculatePartialDataResults)
				{
					// clear user entries
					radialWith = 0;
					axialDepth = 0;
				} else if (CalculationInfo.IsBallNoseType && OperationType == MillOperationType.Shoulder)
				{
					// clear user entry in call mode
					radialWith = 0;
				}
			}

			friendlyData.NumberOfCuttingEdges = _numberOfFlutes;
			friendlyData.CuttingDiameter = CuttingDiameter;
			friendlyData.MaxCuttingDiameter = _maxCuttingDiameter;
			friendlyData.CuttingSpeed = Speed.Value;
			friendlyData.Feed = Feed.Value;
			friendlyData.AxialDepthOfCut = axialDepth;
			friendlyData.RadialDepthOfCut = radialWith;
			friendlyData.PowerKc = PowerKc.GetValueOrDefault();
			// False means the two depths are absolute values, not percentages of a tool dimension.
			friendlyData.AxialCutDepthIsPercent = false;
			friendlyData.RadialCutDepthIsPercent = false;
			friendlyData.StartRadialCutDepth = 0.1m; // only for Ixrivik drilling, but needed for general milling
			friendlyData.CuttingEdgeAngle = _cuttingEdgeAngle;
			friendlyData.InsertShape = _insertShape;
			friendlyData.CornerRadius = _cornerRadius;
			friendlyData.WorkingDiameter = _workingDiameter;
			friendlyData.TiltAngle = TiltAngle;
			friendlyData.OperationType = OperationType;
			friendlyData.IsBallNoseType = IsBallNose;

			return friendlyData;
		}

		public override void ResetModel()
		{
			base.ResetModel();
			// Clearing Info makes UpdateInformationFromRecalculation return early until
			// UpdateDataResults stores a new info.
			Info = null;
			ClearAllResults();
		}

		public override void SetDefaultParameters(IFeedAndSpeedDefaults defaults)
		{
			if (defaults == null || defaults.ObjectPropertyValues == null)
			{
				return;
			}

			// Cast throws if any property value does not implement IObjectPropertyValueExtended.
			var list = defaults.ObjectPropertyValues.Cast<IObjectPropertyValueExtended>().ToList();

			// get DOC limits
			const string maxA = "AxialDocMax";
			const string minA = "AxialDocMin";
			const string minR = "RadialDocMin";
			const string maxR = "RadialDocMax";
			const string defA = "AxialDocDefault";
			const string defR = "RadialDocDefault";

			// The limits and defaults are refreshed on every call, whatever the LoadType. Only the
			// user values below are conditional.
			RadialWidthOfCut.Maximum = GetDecimalValueByPropertyColumnName(maxR, list);
			AxialDepthOfCut.Maximum = GetDecimalValueByPropertyColumnName(maxA, list);
			RadialWidthOfCut.Default = GetDecimalValueByPropertyColumnName(defR, list);
			AxialDepthOfCut.Default = GetDecimalValueByPropertyColumnName(defA, list);
			RadialWidthOfCut.Minimum = GetDecimalValueByPropertyColumnName(minR, list);
			AxialDepthOfCut.Minimum = GetDecimalValueByPropertyColumnName(minA, list);

			// 3137, 2169 MAC Level 9
			// set User Entry DOC to Default DOC when:
			// * Default Data request is issued
			//           (1) on initial selection machine-operation type-tool-product, when saved data is not available, or
			//           (2) on Default Data request-call on operation change;
			// * Any update to D,RC,TA LF,Operation Type 
			//           (1) when initial selection is made, if the saved data exist, or
			//           (2) subsequently on any update

			if (LoadType == FeedsAndSpeedsLoadType.SetDefaultParameters && !HasSavedData || LoadType == FeedsAndSpeedsLoadType.RecalculatePartialDataResults)
			{
				_axialDepthOfCut.Value = GetDecimalValueByPropertyColumnName(defA, list);     // load default Axial DOC
				_radialWidthOfCut.Value = GetDecimalValueByPropertyColumnName(defR, list);    // load default Radial DOC
			}
		}

		public override void UpdateDataResults(IFeedAndSpeedInfo information)
		{
			if (information == null || information.ObjectPropertyValues == null)
			{
				// A missing property list is reported as a null argument too, so callers see one
				// exception type for both cases.
				throw new ArgumentNullException("information");
			}

			var propertyList = information.ObjectPropertyValues.Cast<IObjectPropertyValueExtended>().ToList();
			decimal friendlyFeedValue = GetDecimalValueByPropertyColumnName(FixedProperties.FeedPerToothGeneral, propertyList);
			decimal friendlyFeedLightValue = GetDecimalValueByPropertyColumnName(FixedProperties.FeedPerToothLight, propertyList);
			decimal friendlyFeedHeavyValue = GetDecimalValueByPropertyColumnName(FixedProperties.FeedPerToothHeavy, propertyList);
			// Feed is given light, heavy and general values in that order, with the unit and
			// callout taken from the general column only.
			Feed.UpdateDefaultInformation(Unit, friendlyFeedLightValue, friendlyFeedHeavyValue, friendlyFeedValue,
										   GetPropertyUnitAndCallout(FixedProperties.FeedPerToothGeneral, propertyList), true);

			decimal friendlySpeedValue = GetDecimalValueByPropertyColumnName(FixedProperties.CuttingSpeedGeneral, propertyList);
			decimal friendlySpeedLightValue = GetDecimalValueByPropertyColumnName(FixedProperties.CuttingSpeedLight, propertyList);
			decimal friendlySpeedHeavyValue = GetDecimalValueByPropertyColumnName(FixedProperties.CuttingSpeedHeavy, propertyList);
			Speed.UpdateDefaultInformation(Unit, friendlySpeedLightValue, friendlySpeedHeavyValue, friendlySpeedValue,
											GetPropertyUnitAndCallout(FixedProperties.CuttingSpeedGeneral, propertyList), true);

			PowerKc = GetDecimalValueByPropertyColumnName(FixedProperties.PowerKc, propertyList);

			UpdateInputParametersDefaults(information);

			// Assigned after UpdateInputParametersDefaults, so that method cannot rely on Info
			// being the new information.
			Info = information;
		}

		public override void UpdateInformationFromRecalculation(IFeedAndSpeedInfo information)
		{
			if (Info == null || information == null)
			{
				return;
			}

			if (information.ObjectPropertyValues == null)
			{
				return;
			}
			var propertyList = information.ObjectPropertyValues.Cast<IObjectPropertyValueExtended>().ToList();
			// Only these five result properties are copied from a recalculation into the stored
			// Info. Matching is by column name, ignoring case, and a missing column passes null to
			// UpdateInfoProperty.
			var infoList = Info.ObjectPropertyValues.Cast<IObjectPropertyValueExtended>().ToList();

			UpdateInfoProperty(FixedProperties.FeedRateDefault, propertyList.FirstOrDefault(p => p.Info.ColumnName.Equals(FixedProperties.FeedRateDefault, StringComparison.OrdinalIgnoreCase)), infoList);
			UpdateInfoProperty(FixedProperties.SpindleSpeedDefault, propertyList.FirstOrDefault(p => p.Info.ColumnName.Equals(FixedProperties.SpindleSpeedDefault, StringComparison.OrdinalIgnoreCase)), infoList);
			UpdateInfoProperty(FixedProperties.MRRDefault, propertyList.FirstOrDefault(p => p.Info.ColumnName.Equals(FixedProperties.MRRDefault, StringComparison.OrdinalIgnoreCase)), infoList);
			UpdateInfoProperty(FixedProperties.AdvanceDefault, propertyList.FirstOrDefault(p => p.Info.ColumnName.Equals(FixedProperties.AdvanceDefault, StringComparison.OrdinalIgnoreCase)), infoList);
			UpdateInfoProperty(FixedProperties.PowerKc, propertyList.FirstOrDefault(p => p.Info.ColumnName.Equals(FixedProperties.PowerKc, StringComparison.OrdinalIgnoreCase)), infoList);
		}

		public void RecalculatePartialFeedsSpeeds()
		{
			// Only a pending update blocks this; initialization and DefaultsLoaded are not
			// checked. RecalculatePartialFreeDataResults is not one of the load types that reset
			// feed, speed or depth values, so user entries survive. Only the ball-nose shoulder
			// rule still zeroes radial depth in Ixrivik long call mode.
			if (!UpdateDataRequested)
			{
				LoadType = FeedsAndSpeedsLoadType.RecalculatePartialFreeDataResults;
				UpdateDataAsync();
			}
		}

		public void RecalculateRefreshFeedsSpeeds()
		{
			// Gated like RecalculatePartialFeedsSpeeds, but uses the refresh load type that the
			// range setters use.
			if (!UpdateDataRequested)
			{
				LoadType = FeedsAndSpeedsLoadType.RecalculateRefreshResults;
				UpdateDataAsync();
			}
		}

		// 2169 MAC Level 8
		// Update DOC 
		public virtual void UpdateInputParametersDefaults(IFeedAndSpeedInfo info)
		{
			// extract input parameters From defaults

			if (info == null)
			{
				return;
			}

			// A null ObjectPropertyValues here throws, since only info itself is checked.
			var infoList = info.ObjectPropertyValues.Cast<IObjectPropertyValueExtended>().ToList();

			// Convert.ToInt16 rounds a decimal to the nearest even value, so 4.5 gives 4 and 5.5
			// gives 6. Values outside the short range throw OverflowException.
			_numberOfFlutes = Convert.ToInt16(GetDecimalValueByPropertyColumnName(FixedProperties.NoOfEffectiveCuttingEdge, infoList));
			_cuttingEdgeAngle = GetDecimalValueByPropertyColumnName(FixedProperties.CuttingEdgeAngle, infoList);
			CuttingDiameter = GetDecimalValueByPropertyColumnName(FixedProperties.CuttingDiameter, infoList);
			_maxCuttingDiameter = GetDecimalValueByPropertyColumnName(FixedProperties.MaxCuttingDiameter, infoList);
			_workingDiameter = GetDecimalValueByPropertyColumnName(FixedProperties.WorkingDiameter, infoList);
			_cornerRadius = GetDecimalValueByPropertyColumnName(FixedProperties.CornerRadius_M, infoList);
			_insertShape = GetStringValueByPropertyColumnName(FixedProperties.InsertShape, infoList);

			_scallopHeightPropertyValue = infoList.FirstOrDefault(p => p.PropertyId == FixedProperties.ScallopHeight && p.NumericValue > 0);
			_workingDiameterPropertyValue = infoList.FirstOrDefault(p => p.PropertyId == FixedProperties.WorkingDiameter && p.NumericValue > 0);

			var defaults = GetDefaults();

			// If the style matches none of the three cases, FeedRecommendation and Feed.Default
			// keep their previous values. The same holds for the speed switch below.
			switch (defaults.DefaultFeedPerToothMachiningStyle)
			{
				case MachiningStyle.Finishing:
					FeedRecommendation = FeedsAndSpeedsRecommendation.Light;
					Feed.Default = GetFeedSpeedInfoValue(infoList, FixedProperties.FeedPerToothLight);
					break;

				case MachiningStyle.Roughing:
					FeedRecommendation = FeedsAndSpeedsRecommendation.Heavy;
					Feed.Default = GetFeedSpeedInfoValue(infoList, FixedProperties.FeedPerToothHeavy);
					break;

				case MachiningStyle.RoughingAndFinishing:
					FeedRecommendation = FeedsAndSpeedsRecommendation.General;
					Feed.Default = GetFeedSpeedInfoValue(infoList, FixedProperties.FeedPerToothGeneral);
					break;
			}
			switch (defaults.DefaultCuttingSpeedMachiningStyle)
			{
				case MachiningStyle.Finishing:
					SpeedRecommendation = FeedsAndSpeedsRecommendation.Light;
					Speed.Default = GetFeedSpeedInfoValue(infoList, FixedProperties.CuttingSpeedLight);
					break;

				case MachiningStyle.Roughing:
					SpeedRecommendation = FeedsAndSpeedsRecommendation.Heavy;
					Speed.Default = GetFeedSpeedInfoValue(infoList, FixedProperties.CuttingSpeedHeavy);
					break;

				case MachiningStyle.RoughingAndFinishing:
					SpeedRecommendation = FeedsAndSpeedsRecommendation.General;
					Speed.Default = GetFeedSpeedInfoValue(infoList, FixedProperties.CuttingSpeedGeneral);
					break;
			}

			// 2169 MAC Level 9
			// set User Entry DOC to Default DOC when:
			// * Default Data request is issued
			//           (1) on initial selection machine-operation type-tool-product, when saved data is not available, or
			//           (2) on Default Data request-call on operation change;
			if (LoadType == FeedsAndSpeedsLoadType.SetDefaultParameters)
			{
				if (!HasSavedData)
				{
					Feed.Value = Feed.Default;
					Speed.Value = Speed.Default;
				}
			} else if (LoadType == FeedsAndSpeedsLoadType.RecalculatePartialDataResults || LoadType == FeedsAndSpeedsLoadType.RecalculateRefreshResults || LoadType == FeedsAndSpeedsLoadType.FullUpdateDefaultsOnly)
			{
				Feed.Value = Feed.Default;
				Speed.Value = Speed.Default;
			}
		}

		// override model defaults with the the ones from the saved state
		public override void RestorePersistedDefaults(IFeedAndSpeedCalculationInput savedData)
		{
			if (savedData == null)
			{
				return;
			}
			var calculationData = savedData as IFeedAndSpeedCalculationInputForMilling;
			if (calculationData == null)
			{
				return;
			}

			// Fields are written directly so restoring saved state starts no recalculation and
			// raises no notification. A null tilt angle becomes 0.
			_axialDepthOfCut.Value = calculationData.AxialDepthOfCut;
			_radialWidthOfCut.Value = calculationData.RadialDepthOfCut;
			_feed.Value = calculationData.Feed;
			_speed.Value = calculationData.CuttingSpeed;
			_operationType = calculationData.OperationType;
			_tiltAngle = calculationData.TiltAngle.GetValueOrDefault();
		}

		public override void RebuildResultsFromData(IEnumerable<IObjectPropertyValueExtended> properties, bool isDefault)
		{
			// Default results show the light, general or heavy column chosen by the current
			// recommendations, and each column also becomes its range's Title. User results push
			// the entered feed and speed values instead.
			if (isDefault)
			{
				var feedEntry = GetFeedEntryByRecommendation();
				var speedEntry = GetSpeedEntryByRecommendation();

				SetFeedResultProperty(feedEntry, properties);
				SetFeedResultProperty(speedEntry, properties);

				_feed.Title = GetUserInputText(properties, feedEntry);
				_speed.Title = GetUserInputText(properties, speedEntry);
			}
			else
			{
				// user result
				UpdateFeedResultValue(FixedProperties.FeedPerTooth, _feed.Value);
				// The speed result key still follows SpeedRecommendation. The feed uses the fixed
				// FeedPerTooth key.
				UpdateFeedResultValue(GetSpeedEntryByRecommendation(), _speed.Value);
			}	
			SetFeedResultProperty(FixedProperties.FeedRateDefault, properties);
			SetFeedResultProperty(FixedProperties.SpindleSpeedDefault, properties);
			SetFeedResultProperty(FixedProperties.MRRDefault, properties);
			SetFeedResultProperty(FixedProperties.AdvanceDefault, properties);
			SetFeedResultProperty(FixedProperties.NoOfEffectiveCuttingEdge, properties);

			SetFeedResultProperty("PowerAtTool", properties);
			SetFeedResultProperty("TorqueAtTool", properties);

			SetFeedResultProperty(FixedProperties.MaxChipThickness, properties);
			// Scallop height and working diameter come from the entries cached in
			// UpdateInputParametersDefaults, not from the properties argument, so they reflect the
			// last info loaded.
			SetFeedResultProperty(FixedProperties.ScallopHeight, _scallopHeightPropertyValue != null ? new List<IObjectPropertyValueExtended>() { _scallopHeightPropertyValue } : null);
			SetFeedResultProperty(FixedProperties.WorkingDiameter, _workingDiameterPropertyValue != null ? new List<IObjectPropertyValueExtended>() { _workingDiameterPropertyValue } : null);
		}

		protected override void BroadcastUnitChange()
		{
			// The base runs first. Each of the four ranges then takes the model's Unit, and a null
			// range is skipped.
			base.BroadcastUnitChange();
			if (Feed != null)
			{
				Feed.Unit = Unit;
			}

			if (Speed != null)
			{
				Speed.Unit = Unit;
			}

			if (AxialDepthOfCut != null)
			{
				AxialDepthOfCut.Unit = Unit;
			}

			if (RadialWidthOfCut != null)
			{
				RadialWidthOfCut.Unit = Unit;
			}
		}

		protected string GetFeedEntryByRecommendation()
		{
			var feedEntry = string.Empty;
			// Example: with FeedRecommendation Heavy, this returns the FeedPerToothHeavy column
			// name. Any other enum value returns an empty string.
			switch (FeedRecommendation)
			{
				case FeedsAndSpeedsRecommendation.Light:
					feedEntry = FixedProperties.FeedPerToothLight;
					break;

				case FeedsAndSpeedsRecommendation.General:
					feedEntry = FixedProperties.FeedPerToothGeneral;
					break;

				case FeedsAndSpeedsRecommendation.Heavy:
					feedEntry = FixedProperties.FeedPerToothHeavy;
					break;
			}

			return feedEntry;
		}

		protected string GetSpeedEntryByRecommendation()
		{
			var speedEntry = string.Empty;
			// Mirrors GetFeedEntryByRecommendation for the cutting-speed columns, with the same
			// empty-string result for an unmatched recommendation.
			switch (SpeedRecommendation)
			{
				case FeedsAndSpeedsRecommendation.Light:
					speedEntry = FixedProperties.CuttingSpeedLight;
					break;

				case FeedsAndSpeedsRecommendation.General:
					speedEntry = FixedProperties.CuttingSpeedGeneral;
					break;

				case FeedsAndSpeedsRecommendation.Heavy:
					speedEntry = FixedProperties.CuttingSpeedHeavy;
					break;
			}

			return speedEntry;
		}
	}
}
