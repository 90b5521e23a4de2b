/*
 * Models feed and speed for a grooving tool on top of the turning base, holding its own feed
 * range, speed range and workpiece diameter. Setters on these three start an asynchronous data
 * update under a SavedDefaults load type, except while an update is pending or the model is
 * initializing. UpdateDataResults fills both ranges from the advance and cutting-speed columns,
 * then picks defaults by machining style and coolant, and stores the info last.
 * GetFeedAndSpeedCalculationInput packs current values into a grooving input that
 * RestorePersistedDefaults reads back. Several interface members are fixed or throw
 * NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using MiviNor.DataContracts.FeedAndSpeed;
using MiviNor.DataContractsInterface.FeedAndSpeed;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Pub;
using MiviNor.Interface;
using MiviNor.Common.DrateDex.Property;
using MiviNor.DataContractsInterface;
using MiviNor.Common.Core;

namespace MiviNor.Data.FeedAndSpeed.ZALVERO
{
    public class ZALVEROFeedAndSpeedGroovingModel : FeedAndSpeedTurningModelBase, IFeedAndSpeedGroovingModel
    {
        #region -- Private members --

        decimal _workpieceDiameter;
        private FeedAndSpeedRange _feed;
        private FeedAndSpeedRange _speed;
        private decimal _speedDefault;

        #endregion

        #region -- Public properties, overriden ones --

        public decimal DepthOfCut { get; set; }

        /// <summary>
        /// Fixed at Grooving, and assigning any value throws NotSupportedException. Applications
        /// and both accessors of CuttingConditions throw the same way.
        /// </summary>
        public FeedSpeedApplicationType ApplicationType
        {
            get { return FeedSpeedApplicationType.Grooving; }
            set { throw new NotSupportedException(); }
        }

        public Dictionary<FeedSpeedApplicationType, string> Applications
        {
            get { throw new NotSupportedException(); }
        }

        public Dictionary<CuttingCondition, string> CuttingConditions
        {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }

        public CuttingCondition CuttingCondition
        {
            get { return CuttingCondition.Medium; }
            set { throw new NotSupportedException(); }
        }

        public override decimal WorkpieceDiameter
        {
            get { return _workpieceDiameter; }
            set
            {
                // An equal value returns at once, so assigning the same diameter again starts no
                // update and raises no change event.
                if (_workpieceDiameter == value)
                {
                    return;
                }
                _workpieceDiameter = value;
                // While an update is pending or the model is initializing, the value is stored,
                // but neither an update nor PropertyChanged follows.
                if (UpdateDataRequested || IsInitializing)
                {
                    return;
                }
                // LoadType is set before the update starts. UpdateInputParametersDefaults
                // overwrites values only for the three Default load types, so under SavedDefaults
                // it keeps the current feed and speed.
                LoadType = FeedsAndSpeedsLoadType.SavedDefaults;
                UpdateDataAsync();
                RaisePropertyChanged(nameof(WorkpieceDiameter));
            }
        }

        public IFeedAndSpeedRange Feed
        {
            get { return _feed; }
            set
            {
                // == on an interface type compares references, so only a different range object
                // gets past this check. Changing a value inside the same range never reaches this
                // setter.
                if (_feed == value)
                {
                    return;
                }
                _feed = value as FeedAndSpeedRange;
                if (UpdateDataRequested || IsInitializing)
                {
                    return;
                }
                LoadType = FeedsAndSpeedsLoadType.SavedDefaults;
                UpdateDataAsync();
                RaisePropertyChanged(nameof(Feed));
            }
        }

        public override IFeedAndSpeedRange Speed
        {
            get { return _speed; }
            set
            {
                if (_speed == value)
                {
                    return;
                }
                _speed = value as FeedAndSpeedRange;
                if (UpdateDataRequested || IsInitializing)
                {
                    return;
                }
                LoadType = FeedsAndSpeedsLoadType.SavedDefaults;
                UpdateDataAsync();
                RaisePropertyChanged(nameof(Speed));
            }
        }

        #endregion

        #region -- Public properties, ZALVERO only --
        public GroovingCutoffApplicationCategory ApplicationCategory
        {
            get { return GroovingCutoffApplicationCategory.ToolDependent; }
        }
        public decimal CuttingDiameter { get; set; }
        /// <summary>
        /// Set by UpdateInputParametersDefaults from the speed machining style and read by
        /// RebuildResultsFromData to choose the speed result column. It stays Light until the first
        /// defaults pass.
        /// </summary>
        private FeedsAndSpeedsRecommendation _speedRecommendation = FeedsAndSpeedsRecommendation.Light;
        #endregion

        #region Constructor

        public ZALVEROFeedAndSpeedGroovingModel(IToolAssembly assembly, Units unit, IFeedAndSpeedHelper feedAndSpeedHelper)
            : base(assembly, unit, feedAndSpeedHelper)
        {
            _feed = new FeedAndSpeedRange(unit, FeedAndSpeedHelper.FeedDecimalPlacesInch,
                FeedAndSpeedHelper.FeedDecimalPlacesMetric);
            _speed = new FeedAndSpeedRange(unit);
            DepthOfCut = 0.0M;
            // The starting diameter is 4 for English units and 100 for any other unit;
            // BroadcastUnitChange applies the same rule when the unit changes.
            _workpieceDiameter = unit == Units.English ? 4M : 100M;
        }

        #endregion

        #region Methods

        protected override IFeedAndSpeedCalculationInput GetFeedAndSpeedCalculationInput()
        {
            // The base initializer runs first, then the grooving fields are set from current
            // values. RestorePersistedDefaults reads back the diameter, feed, speed and coolant,
            // while DepthOfCut comes from tool data.
            IFeedAndSpeedCalculationInputForGroovingCutoff feedAndSpeedInput = new FeedAndSpeedCalculationInputForGroovingCutoff();
            InitializeFeedAndSpeedCalculationInput(feedAndSpeedInput);
            feedAndSpeedInput.CuttingSpeed = Speed.Value;
            feedAndSpeedInput.Feed = Feed.Value;
            feedAndSpeedInput.AxialDepthOfCut = DepthOfCut;
            feedAndSpeedInput.FeatureDiameter = WorkpieceDiameter;
            feedAndSpeedInput.DryMachiningCoolant = DryMachiningCoolant;

            return feedAndSpeedInput;
        }

        public override void UpdateDataResults(IFeedAndSpeedInfo information)
        {
            // Unlike the silent return in UpdateInputParametersDefaults, missing information or
            // missing property values throw here.
            if (information == null || information.ObjectPropertyValues == null)
            {
                throw new ArgumentNullException("information");
            }
            var properties = information.ObjectPropertyValues.Cast<IObjectPropertyValueExtended>().ToList();
            // Order matters: the ranges get their light, heavy and general values first, then
            // UpdateInputParametersDefaults picks defaults and may copy them into current values.
            // Info is assigned last, so recalculation merges apply only after a full pass.
            SetupFeed(properties);

            // The speed unit and callout come from the general column, while SetupFeed takes the
            // feed unit from the light column.
            var speedUnit = GetPropertyUnitAndCallout(FixedProperties.CuttingSpeedGeneral, properties);
            var lightSpeed = GetDecimalValueByPropertyColumnName(FixedProperties.CuttingSpeedLight, properties);
            var heavySpeed = GetDecimalValueByPropertyColumnName(FixedProperties.CuttingSpeedHeavy, properties);
            var generalSpeed = GetDecimalValueByPropertyColumnName(FixedProperties.CuttingSpeedGeneral, properties);

            Speed.UpdateDefaultInformation(Unit, lightSpeed, heavySpeed, generalSpeed, speedUnit);

            UpdateInputParametersDefaults(information);
            Info = information;
        }

        private void SetupFeed(IList<IObjectPropertyValueExtended> properties)
        {
            string lightPropName = FixedProperties.AdvanceLight;
            string heavyPropName = FixedProperties.AdvanceHeavy;
            string generalPropName = FixedProperties.AdvanceDefault;

            var unit = GetPropertyUnitAndCallout(lightPropName, properties);
            var lightFeed = GetDecimalValueByPropertyColumnName(lightPropName, properties);
            var heavyFeed = GetDecimalValueByPropertyColumnName(heavyPropName, properties);
            var generalFeed = GetDecimalValueByPropertyColumnName(generalPropName, properties);

            Feed.UpdateDefaultInformation(Unit, lightFeed, heavyFeed, generalFeed, unit);
        }
        protected override void UpdateInputParametersDefaults(IFeedAndSpeedInfo info)
        {
            if (info == null)
            {
                return;
            }
            var fsProperties = info.ObjectPropertyValues.Cast<IObjectPropertyValueExtended>().ToList();

            CuttingDiameter = GetDecimalValueByPropertyColumnName(FixedProperties.CuttingDiameter, fsProperties);
            // Depth of cut is read from the tool's axial default column on every pass, whatever
            // the load type.
            DepthOfCut = GetDecimalValueByPropertyColumnName(FixedProperties.AxialDocDefault, fsProperties);
            var defaults = GetDefaults();
            switch (defaults.DefaultCuttingSpeedMachiningStyle)
            {
                case MachiningStyle.Light:
                    _speedRecommendation = FeedsAndSpeedsRecommendation.Light;
                    Speed.Default = GetFeedSpeedInfoValue(fsProperties, FixedProperties.CuttingSpeedLight);
                    break;
                case MachiningStyle.General:
                    _speedRecommendation = FeedsAndSpeedsRecommendation.General;
                    Speed.Default = GetFeedSpeedInfoValue(fsProperties, FixedProperties.CuttingSpeedGeneral);
                    break;
                case MachiningStyle.Heavy:
                    _speedRecommendation = FeedsAndSpeedsRecommendation.Heavy;
                    Speed.Default = GetFeedSpeedInfoValue(fsProperties, FixedProperties.CuttingSpeedHeavy);
                    break;
            }

            _speedDefault = Speed.Default;
            // When dry machining is available, the coolant overrides the style choice: dry coolant
            // uses the light speed and anything else uses the general speed. For example, Heavy
            // style with wet coolant ends with the general speed as the default.
            if (IsDryMachiningAvailable)
            {
                Speed.Default = DryMachiningCoolant == Coolant.DryCoolant
                        ? GetFeedSpeedInfoValue(fsProperties, FixedProperties.CuttingSpeedLight)
                        : GetFeedSpeedInfoValue(fsProperties, FixedProperties.CuttingSpeedGeneral);
            }
            // The feed default always comes from the advance default column; the feed machining
            // style in the defaults is not consulted.
            Feed.Default = GetFeedSpeedInfoValue(fsProperties, FixedProperties.AdvanceDefault);
            // No-shank-warnings loads copy the defaults only when there is no saved data, and the
            // two defaults-changing loads always copy them. Any other load type, such as
            // SavedDefaults, keeps the current values.
            if (LoadType == FeedsAndSpeedsLoadType.DefaultWithNoShankWarnings)
            {
                if (!HasSavedData)
                {
                    _feed.Value = Feed.Default;
                    _speed.Value = Speed.Default;
                }
            }
            else if (LoadType == FeedsAndSpeedsLoadType.DefaultWithShankWarningsAndDefaultsChange ||
                     LoadType == FeedsAndSpeedsLoadType.DefaultWithNoDefaultsChange)
            {
                _feed.Value = Feed.Default;
                _speed.Value = Speed.Default;
            }
        }

        public override void UpdateInformationFromRecalculation(IFeedAndSpeedInfo information)
        {
            // Info is set at the end of UpdateDataResults and cleared by ResetModel; without it,
            // recalculated data has nothing to merge into and is ignored.
            if(Info == null || information == null)
            {
                return;
            }
            if (information.ObjectPropertyValues == null) { return; }
            var recalcObjectPropertyValues = information.ObjectPropertyValues.Cast<IObjectPropertyValueExtended>().ToList();
            var origObjectPropertyValues = Info.ObjectPropertyValues.Cast<IObjectPropertyValueExtended>().ToList();

            // Only the advance and spindle speed defaults are merged from the recalculation, each
            // found by a case-insensitive match on the column name.
            UpdateInfoProperty(FixedProperties.AdvanceDefault, recalcObjectPropertyValues.FirstOrDefault(p => p.Info.ColumnName.Equals(FixedProperties.AdvanceDefault, StringComparison.OrdinalIgnoreCase)), origObjectPropertyValues);
            UpdateInfoProperty(FixedProperties.SpindleSpeedDefault, recalcObjectPropertyValues.FirstOrDefault(p => p.Info.ColumnName.Equals(FixedProperties.SpindleSpeedDefault, StringComparison.OrdinalIgnoreCase)), origObjectPropertyValues);
        }

        public override void ResetModel()
        {
            base.ResetModel();
            Info = null;
            ClearAllResults();
        }

        public override void SetDefaultParameters(IFeedAndSpeedDefaults defaults)
        {
            if (defaults == null || defaults.ObjectPropertyValues == null)
            {
                return;
            }
            var dpvs = defaults.ObjectPropertyValues.Cast<IObjectPropertyValueExtended>().ToList();
            // && binds tighter than ||, so coolant is reloaded for a no-shank-warnings load with
            // no saved data or for a shank-warnings-and-defaults-change load. Otherwise a restored
            // coolant survives.
            if (LoadType == FeedsAndSpeedsLoadType.DefaultWithNoShankWarnings && !HasSavedData || LoadType == FeedsAndSpeedsLoadType.DefaultWithShankWarningsAndDefaultsChange)
            {
                // The coolant column is read as a number and turned into an invariant-culture
                // string, so the text does not depend on the thread culture. It is then parsed to
                // a Coolant, with WetCoolant passed as the fallback.
                var material = GetDecimalValueByPropertyColumnName(FixedProperties.Coolant, dpvs);
                DryMachiningCoolant = CommonParseUtil.EnumFromString<Coolant>(material.ToString(CultureInfo.InvariantCulture), ArgumentNames.Coolant, Coolant.WetCoolant);
            }
            // Both coolant fields are set before the base call runs; UpdateInputParametersDefaults
            // reads both of them to pick the speed default.
            IsDryMachiningAvailable = defaults.IsDryMachiningAvailable;
            base.SetDefaultParameters(defaults);
        }

        public override void RestorePersistedDefaults(IFeedAndSpeedCalculationInput savedData)
        {
            if (savedData == null)
            {
                return;
            }

            var typedSavedData = savedData as IFeedAndSpeedCalculationInputForGroovingCutoff;
            if (typedSavedData == null)
            {
                return;
            }

            // The diameter goes through its property setter, which can start an update unless one
            // is pending, the model is initializing or the value is unchanged. Feed and speed
            // values are written into the existing ranges directly.
            WorkpieceDiameter = typedSavedData.FeatureDiameter;
            _feed.Value = typedSavedData.Feed;
            _speed.Value = typedSavedData.CuttingSpeed;
            DryMachiningCoolant = typedSavedData.DryMachiningCoolant;
        }

        public override void RebuildResultsFromData(IEnumerable<IObjectPropertyValueExtended> props, bool isDefault)
        {
            var dpvs = new List<IObjectPropertyValueExtended>(props);
            // For default results, the speed entry is chosen by the stored recommendation and its
            // title comes from the user input text. Otherwise the Speed result simply takes the
            // current speed value.
            if (isDefault)
            {
                var speedColumnName = FeedAndSpeedHelper.GetSpeedEntryByRecommendation(_speedRecommendation);
                SetFeedResultProperty(speedColumnName, dpvs);
                _speed.Title = GetUserInputText(dpvs, speedColumnName);
            }
            else
            {
                UpdateFeedResultValue("Speed", Speed.Value);
            }

            SetFeedResultProperty(FixedProperties.SpindleSpeedDefault, dpvs);
            // The advance result is first set from data, then overwritten with the current feed
            // value, so the result shows the feed in use.
            SetFeedResultProperty(FixedProperties.AdvanceDefault, dpvs);
            UpdateFeedResultValue(FixedProperties.AdvanceDefault, Feed.Value);
            SetFeedResultProperty(FixedProperties.MRRDefault, dpvs);
        }

        protected override void BroadcastUnitChange()
        {
            // Writing the field bypasses the setter, so the unit reset starts no update and raises
            // no change event. After the base call, both ranges take the new unit.
            _workpieceDiameter = (Unit == Units.English) ? 4M : 100M;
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

        #endregion
    }
}
