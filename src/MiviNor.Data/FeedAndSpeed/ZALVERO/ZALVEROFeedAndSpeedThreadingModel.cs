namespace MiviNor.Data.FeedAndSpeed.ZALVERO
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;

    using MiviNor.Common.Core;
    using MiviNor.Common.DrateDex.Property;
    using MiviNor.DataContracts.FeedAndSpeed;
    using MiviNor.Enumerations.Constants;
    using MiviNor.Enumerations.Pub;
    using MiviNor.Interface;

    using IDataContracts = MiviNor.DataContractsInterface;

    /// <summary>
    ///     An Talrodex Feed and Speed threading model.
    /// </summary>
    public class ZALVEROFeedAndSpeedThreadingModel : FeedAndSpeedTurningModelBase, IFeedAndSpeedThreadingModel
    {
        private decimal _speedDefault;

        /// <summary>
        ///     Initializes a new instance of the <see cref="ZALVEROFeedAndSpeedThreadingModel"/> class.
        /// </summary>
        /// <param name="assembly">
        ///     The assembly.
        /// </param>
        /// <param name="unit">
        ///     The tool unit.
        /// </param>
        /// <param name="feedAndSpeedHelper">
        ///     The feedAndSpeedHelper.
        /// </param>
        public ZALVEROFeedAndSpeedThreadingModel(
            IToolAssembly assembly,
            Units unit,
            IFeedAndSpeedHelper feedAndSpeedHelper)
            : base(assembly, unit, feedAndSpeedHelper)
        {
        }

        /// <summary>
        ///     Gets the Feed and speed calculation Input
        /// </summary>
        /// <returns>
        ///     The <see cref="IFeedAndSpeedCalculationInput" />.
        /// </returns>
         protected override IDataContracts.FeedAndSpeed.IFeedAndSpeedCalculationInput GetFeedAndSpeedCalculationInput()
        {
            var feedAndSpeedCalculationInput = new FeedAndSpeedCalculationInputForThreading();
            this.InitializeFeedAndSpeedCalculationInput(feedAndSpeedCalculationInput);
            // Turning threading uses the workpiece diameter as the feature diameter.
            feedAndSpeedCalculationInput.FeatureDiameter = this.WorkpieceDiameter;
            feedAndSpeedCalculationInput.CuttingSpeed = this.Speed.Value;
            feedAndSpeedCalculationInput.DryMachiningCoolant = this.DryMachiningCoolant;
            return feedAndSpeedCalculationInput;
        }

        /// <summary>
        ///     Gets the insert and holder turning recommendation
        /// </summary>
        /// <returns>
        ///     The <see cref="string" />.
        /// </returns>
        public override string GetInsertAndHolderTurningRecommendation()
        {
            return string.Empty;
        }

        /// <summary>
        ///     Gets the insert only turning recommendation
        /// </summary>
        /// <returns>
        ///     The <see cref="string" />.
        /// </returns>
        public override string GetInsertOnlyTurningRecommendation()
        {
            return string.Empty;
        }

        /// <summary>
        ///     The update results based on the information returned from the recalculation
        /// </summary>
        /// <param name="information">
        ///     The information from the recalculation
        /// </param>
        public override void UpdateInformationFromRecalculation(IDataContracts.FeedAndSpeed.IFeedAndSpeedInfo information)
        {
            // Nothing is merged until Info has been loaded once, because the old values come from
            // it.
            if (this.Info == null || information == null || information.ObjectPropertyValues == null)
            {
                return;
            }

            var updatedInfoValue = information.ObjectPropertyValues.Cast<IObjectPropertyValueExtended>().ToList();
            var oldInfoValue = this.Info.ObjectPropertyValues.Cast<IObjectPropertyValueExtended>().ToList();
            // Only the default feed rate is copied from the recalculation; if it is missing the
            // matching item passed is null.
            this.UpdateInfoProperty(FixedProperties.FeedRateDefault, updatedInfoValue.FirstOrDefault(p => p.Info.ColumnName.Equals(FixedProperties.FeedRateDefault, StringComparison.OrdinalIgnoreCase)), oldInfoValue);
        }

        /// <summary>
        ///     The set default parameters.
        /// </summary>
        /// <param name="defaults">
        ///     The defaults.
        /// </param>
        public override void SetDefaultParameters(IDataContracts.FeedAndSpeed.IFeedAndSpeedDefaults defaults)
        {
            if (defaults == null || defaults.ObjectPropertyValues == null)
            {
                return;
            }

            IEnumerable<IObjectPropertyValueExtended> objectPropertyValues = defaults.ObjectPropertyValues.Cast<IObjectPropertyValueExtended>().ToList();
            if (this.LoadType == FeedsAndSpeedsLoadType.FeedsSpeedsDefault && !this.HasSavedData
                || this.LoadType == FeedsAndSpeedsLoadType.FullRecalculation)
            {
                decimal coolant = this.GetDecimalValueByPropertyColumnName(FixedProperties.Coolant, objectPropertyValues);
                // Same rule as the thread mill model: the invariant-culture code is parsed and
                // falls back to Wet.
                this.DryMachiningCoolant = coolant.ToString(CultureInfo.InvariantCulture).EnumFromString(ArgumentNames.Coolant, Coolant.Wet);
            }

            this.IsDryMachiningAvailable = defaults.IsDryMachiningAvailable;
            // Coolant and dry-machining availability are set before the base defaults are applied.
            base.SetDefaultParameters(defaults);
        }

        /// <summary>
        ///     The restore persisted defaults.
        /// </summary>
        /// <param name="savedData">
        ///     The saved Data.
        /// </param>
        public override void RestorePersistedDefaults(IDataContracts.FeedAndSpeed.IFeedAndSpeedCalculationInput savedData)
        {
            // Saved input is restored only when it is the threading input type; otherwise nothing,
            // including the base restore, runs.
            var feedAndSpeedCalculationInput = savedData as IDataContracts.FeedAndSpeed.IFeedAndSpeedCalculationInputForThreading;

            if (feedAndSpeedCalculationInput == null)
            {
                return;
            }

            this.DryMachiningCoolant = feedAndSpeedCalculationInput.DryMachiningCoolant;
            base.RestorePersistedDefaults(savedData);
        }

        /// <summary>
        ///     The update input parameters defaults.
        /// </summary>
        /// <param name="info">
        ///     The info.
        /// </param>
        protected override void UpdateInputParametersDefaults(IDataContracts.FeedAndSpeed.IFeedAndSpeedInfo info)
        {
            if (info == null)
            {
                return;
            }

            List<IObjectPropertyValueExtended> objectPropertyValue = info.ObjectPropertyValues.Cast<IObjectPropertyValueExtended>().ToList();

            switch (this.GetDefaults().DefaultCuttingSpeedMachiningStyle)
            {
                case MachiningStyle.Light:
                    this.SpeedRecommendation = FeedsAndSpeedsRecommendation.Light;
                    this.Speed.Default = this.GetFeedSpeedInfoValue(objectPropertyValue, FixedProperties.CuttingSpeedLight);
                    break;
                case MachiningStyle.General:
                    this.SpeedRecommendation = FeedsAndSpeedsRecommendation.General;
                    this.Speed.Default = this.GetFeedSpeedInfoValue(objectPropertyValue, FixedProperties.CuttingSpeedGeneral);
                    break;
                case MachiningStyle.Heavy:
                    this.SpeedRecommendation = FeedsAndSpeedsRecommendation.Heavy;
                    this.Speed.Default = this.GetFeedSpeedInfoValue(objectPropertyValue, FixedProperties.CuttingSpeedHeavy);
                    break;
                default:
                    break;
            }

            // The style-based speed is stored before the dry-machining override below.
            this._speedDefault = this.Speed.Default;

            if (this.IsDryMachiningAvailable)
            {
                this.Speed.Default = this.DryMachiningCoolant == Coolant.Dry
                    ? this.GetFeedSpeedInfoValue(objectPropertyValue, FixedProperties.CuttingSpeedLight)
                    : this.GetFeedSpeedInfoValue(objectPropertyValue, FixedProperties.CuttingSpeedGeneral);
            }

            // Saved values are kept on a default load, reset on a full recalculation and left
            // alone on a speed-only load.
            if (this.LoadType == FeedsAndSpeedsLoadType.FeedsSpeedsDefault)
            {
                if (!this.HasSavedData)
                {
                    this.Speed.Value = this.Speed.Default;
                }
            }
            else if (this.LoadType == FeedsAndSpeedsLoadType.FullRecalculation)
            {
                this.Speed.Value = this.Speed.Default;
            }

            this.RaisePropertyChanged("Speed");
        }

        /// <summary>
        ///     The update speed recommendation based on dry machining.
        /// </summary>
        protected override void UpdateSpeedRecommendationBasedOnDryMachining()
        {
            if (this.IsDryMachiningAvailable)
            {
            }
        }
    }
}
