/*
 * Abstract base model for turning feeds and speeds that holds the workpiece diameter, the
 * cutting-speed range and Rx, and turns a returned property set into default and current values.
 * Setting the diameter or the speed starts a partial recalculation through UpdateDataAsync, unless
 * an update is already requested or the model is initializing. UpdateDataResults loads the light,
 * general and heavy cutting speeds into Speed and stores Rx. It then calls
 * UpdateInputParametersDefaults, which picks the default speed by machining style and uses
 * LoadType to decide whether the current value is replaced. RebuildResultsFromData writes either
 * the recommended speed entry or the user's speed into the results, and in both cases adds the
 * default spindle speed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiviNor.Common.DrateDex.Property;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.FeedAndSpeed;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Pub;
using MiviNor.Interface;

namespace MiviNor.Data.FeedAndSpeed
{
    public abstract class FeedAndSpeedTurningModelBase : FeedsAndSpeedsDataModel, IFeedAndSpeedTurningModelBase
    {
        /// <summary>
        /// Filled from the Rx_M property on each UpdateDataResults call and left for derived
        /// classes to use.
        /// </summary>
        protected decimal Rx;
        private FeedAndSpeedRange _speed;
        private decimal _workpieceDiameter;

        public virtual decimal WorkpieceDiameter
        {
            get => _workpieceDiameter;
            set
            {
                // Setting the value it already holds returns here, so no recalculation or change
                // notification is raised.
                if (_workpieceDiameter == value) return;
                _workpieceDiameter = value;

                // While an update is pending or IsInitializing is true, only the field changes:
                // there is no recalculation and no PropertyChanged.
                if (!UpdateDataRequested && !IsInitializing)
                {
                    LoadType = FeedsAndSpeedsLoadType.PartialRecalculation;
                    UpdateDataAsync();

                    RaisePropertyChanged("WorkpieceDiameter");
                }
            }
        }

        public virtual IFeedAndSpeedRange Speed
        {
            get => _speed;
            set
            {
                if (_speed == value) return;
                // The field keeps the concrete type, so an IFeedAndSpeedRange that is not a
                // FeedAndSpeedRange is stored as null.
                _speed = value as FeedAndSpeedRange;

                if (!UpdateDataRequested && !IsInitializing)
                {
                    LoadType = FeedsAndSpeedsLoadType.PartialRecalculation;
                    UpdateDataAsync();

                    RaisePropertyChanged("Speed");
                }
            }
        }

        /// <summary>
        /// &amp;&amp; binds tighter than ||, so this is true for any Inserts product, or for a
        /// Tooling product in one of the three indexable drill subgroups; a Tooling product in any
        /// other subgroup gives false.
        /// </summary>
        public bool IsInsertOnly => ProductGroup == ProductGroup.Inserts ||
                                    ProductGroup == ProductGroup.Tooling &&
                                    (ProductSubGroup == ProductSubGroup.IndexableDrills ||
                                     ProductSubGroup == ProductSubGroup.IndexableDrillTwoInsert ||
                                     ProductSubGroup == ProductSubGroup.IndexableDrillThreeInsert);

        /// <summary>
        /// Overwritten by UpdateInputParametersDefaults for the Light, General and Heavy styles,
        /// and later read by RebuildResultsFromData to choose the speed entry.
        /// </summary>
        public FeedsAndSpeedsRecommendation SpeedRecommendation = FeedsAndSpeedsRecommendation.Light;

        public FeedsAndSpeedsRecommendation FeedRecommendation = FeedsAndSpeedsRecommendation.General;

        protected FeedAndSpeedTurningModelBase(IToolAssembly assembly, Units unit, IFeedAndSpeedHelper feedAndSpeedHelper) : base(assembly, unit, feedAndSpeedHelper)
        {
            // Speed is created before the diameter is set, because the setter may start a
            // recalculation that reads it.
            _speed = new FeedAndSpeedRange(unit);
            // The default diameter is 100 for metric units and 4 for any other unit.
            WorkpieceDiameter = unit == Units.Metric ? 100 : 4;
        }

        public override void ResetModel()
        {
            base.ResetModel();

            Info = null;
            ClearAllResults();
        }

        #region IDataModelBase Data Methods

        public override void UpdateDataResults(IFeedAndSpeedInfo information)
        {
            // A null information object and a null property list are both rejected with the same
            // exception.
            if (information == null || information.ObjectPropertyValues == null) throw new ArgumentNullException("information");

            var feedAndSpeedInfo =
                information.ObjectPropertyValues.Cast<IObjectPropertyValueExtended>().ToList();

            var cuttingSpeedGeneralUnit = GetPropertyUnitAndCallout(FixedProperties.CuttingSpeedGeneral, feedAndSpeedInfo);
            var cuttingSpeedGeneral = GetDecimalValueByPropertyColumnName(FixedProperties.CuttingSpeedGeneral, feedAndSpeedInfo);
            var cuttingSpeedLight = GetDecimalValueByPropertyColumnName(FixedProperties.CuttingSpeedLight, feedAndSpeedInfo);
            var cuttingSpeedHeavy = GetDecimalValueByPropertyColumnName(FixedProperties.CuttingSpeedHeavy, feedAndSpeedInfo);

            Speed.UpdateDefaultInformation(Unit,
                cuttingSpeedLight,
                cuttingSpeedHeavy,
                cuttingSpeedGeneral,
                cuttingSpeedGeneralUnit,
                true);

            Rx = GetDecimalValueByPropertyColumnName(FixedProperties.Rx_M, feedAndSpeedInfo);

            // Defaults are applied before Info is replaced, so Info still holds the previous
            // information while they are computed.
            UpdateInputParametersDefaults(information);

            Info = information;
        }

        public virtual string GetInsertAndHolderTurningRecommendation()
        {
            return string.Format("{0}\n{1}",
                LocalizedResources.Get(LocalizedResources.Tags.FnValueOptimized),
                LocalizedResources.Get(LocalizedResources.Tags.TurningAvoidCombinations));
        }

        public virtual string GetInsertOnlyTurningRecommendation()
        {
            return string.Format("{0}\n{1}",
                LocalizedResources.Get(LocalizedResources.Tags.FeedRecommendationTurningInsertOnly),
                LocalizedResources.Get(LocalizedResources.Tags.TurningAvoidCombinations));
        }

        protected override void BroadcastUnitChange()
        {
            // Writes the field directly, so the unit switch resets the diameter to 100 or 4
            // without starting a recalculation.
            _workpieceDiameter = Unit == Units.Metric ? 100 : 4;

            base.BroadcastUnitChange();

            if (Speed != null)
            {
                Speed.Unit = Unit;
            }
        }

        protected virtual void UpdateInputParametersDefaults(IFeedAndSpeedInfo info)
        {
            if (info == null) return;

            var feedAndSpeedInfo = info.ObjectPropertyValues.Cast<IObjectPropertyValueExtended>().ToList();
            var defaults = GetDefaults();

            // Any other machining style leaves SpeedRecommendation and Speed.Default unchanged.
            switch (defaults.DefaultCuttingSpeedMachiningStyle)
            {
                case MachiningStyle.Light:
                    SpeedRecommendation = FeedsAndSpeedsRecommendation.Light;
                    Speed.Default = GetFeedSpeedInfoValue(feedAndSpeedInfo, FixedProperties.CuttingSpeedLight);
                    break;

                case MachiningStyle.General:
                    SpeedRecommendation = FeedsAndSpeedsRecommendation.General;
                    Speed.Default = GetFeedSpeedInfoValue(feedAndSpeedInfo, FixedProperties.CuttingSpeedGeneral);
                    break;

                case MachiningStyle.Heavy:
                    SpeedRecommendation = FeedsAndSpeedsRecommendation.Heavy;
                    Speed.Default = GetFeedSpeedInfoValue(feedAndSpeedInfo, FixedProperties.CuttingSpeedHeavy);
                    break;
            }

            // For example, with saved data an initial load keeps the restored speed, a full
            // recalculation always resets it to the default, and a partial recalculation keeps
            // whatever value the user entered.
            if (LoadType == FeedsAndSpeedsLoadType.InitialLoad)
            {
                if (!HasSavedData)
                {
                    Speed.Value = Speed.Default;
                }
            }
            else if (LoadType == FeedsAndSpeedsLoadType.FullRecalculation)
            {
                Speed.Value = Speed.Default;
            }

            RaisePropertyChanged("Speed");
        }

        #endregion IDataModelBase Data Methods

        public override void SetDefaultParameters(IFeedAndSpeedDefaults defaults)
        {
        }

        public override void RestorePersistedDefaults(IFeedAndSpeedCalculationInput savedData)
        {
            // Fields are assigned directly, bypassing the setters, so restoring saved data starts
            // no recalculation; data of any other input type is ignored.
            if (savedData == null) return;

            var typedData = savedData as IFeedAndSpeedCalculationInputForTurningBase;

            if (typedData == null) return;

            _workpieceDiameter = typedData.FeatureDiameter;
            _speed.Value = typedData.CuttingSpeed;
        }

        public void RecalculateFullFeedsSpeeds()
        {
            // While an update is pending the request is dropped, not queued.
            if (UpdateDataRequested) return;

            LoadType = FeedsAndSpeedsLoadType.FullRecalculation;
            UpdateDataAsync();
        }

        public void RecalculatePartialFeedsSpeeds()
        {
            if (UpdateDataRequested) return;

            LoadType = FeedsAndSpeedsLoadType.PartialRecalculation;
            UpdateDataAsync();
        }

        public override void RebuildResultsFromData(IEnumerable<IObjectPropertyValueExtended> props, bool isDefault)
        {
            // The input is copied once into a list so it can be searched several times.
            var propsList = new List<IObjectPropertyValueExtended>(props);

            // In default mode the speed entry for the current SpeedRecommendation is written to
            // the results and its input text becomes the speed title; otherwise the user's
            // Speed.Value is written under "Speed".
            if (isDefault)
            {
                var propertyName = FeedAndSpeedHelper.GetSpeedEntryByRecommendation(SpeedRecommendation);
                SetFeedResultProperty(propertyName, propsList);

                _speed.Title = GetUserInputText(propsList, propertyName);
            }
            else
            {
                UpdateFeedResultValue("Speed", Speed.Value);
            }

            SetFeedResultProperty(FixedProperties.SpindleSpeedDefault, propsList);
        }
    }
}
