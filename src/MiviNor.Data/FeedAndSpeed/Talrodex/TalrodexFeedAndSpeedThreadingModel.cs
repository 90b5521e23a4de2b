using System.Globalization;
using System.Linq;
using MiviNor.Common.Core;
using MiviNor.Common.DrateDex.Property;
using MiviNor.DataContracts.FeedAndSpeed;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.FeedAndSpeed;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Pub;
using MiviNor.Interface;

namespace MiviNor.Data.FeedAndSpeed.Talrodex
{
    /// <summary>
    /// Defines a ThreadingModel that is used to provide data for the FeedAndSpeed model.
    /// </summary>
    public class TalrodexFeedAndSpeedThreadingModel : FeedAndSpeedTurningModelBase, IFeedAndSpeedThreadingModel
    {
        /// <summary>
        /// Speed default chosen from the machining style, before any dry machining override; handed
        /// to the helper when the speed recommendation is updated for dry machining.
        /// </summary>
        private decimal _speedDefault;

        public TalrodexFeedAndSpeedThreadingModel(IToolAssembly assembly, Units unit, IFeedAndSpeedHelper feedAndSpeedHelper)
			: base(assembly, unit, feedAndSpeedHelper) { }


        /// <summary>
        /// Gets the FeedAndSpeed calculation input data for a threading calculation.
        /// </summary>
        /// <returns>The FeedAndSpeed calculation input data.</returns>
        protected override IFeedAndSpeedCalculationInput GetFeedAndSpeedCalculationInput()
        {
            // Base fields are filled first, then the threading-specific diameter, speed and
            // coolant.
            IFeedAndSpeedCalculationInputForThreading calculationInfo = new FeedAndSpeedCalculationInputForThreading();
            InitializeFeedAndSpeedCalculationInput(calculationInfo);
            calculationInfo.FeatureDiameter = WorkpieceDiameter;
            // Speed.Value is read directly, so Speed must be set before input is built.
            calculationInfo.CuttingSpeed = Speed.Value;
            calculationInfo.DryMachiningCoolant = DryMachiningCoolant;
            return calculationInfo;
        }

        public override string GetInsertAndHolderTurningRecommendation()
        {
            // Threading gives no insert and holder recommendation text.
            return string.Empty;
        }

        public override string GetInsertOnlyTurningRecommendation()
        {
            return string.Empty;
        }
        /// <summary>
        /// Updates the mutable values based on results from a recalculation.
        /// </summary>
        /// <param name="information"> The Information used to update <see cref="Info"/>.</param>
        public override void UpdateInformationFromRecalculation(IFeedAndSpeedInfo information)
        {
            // Nothing is updated when either side or the incoming values are missing.
            if (Info == null || information == null || information.ObjectPropertyValues == null)
            {
                return;
            }
            var objectPropertyValues = information.ObjectPropertyValues.Cast<IObjectPropertyValueExtended>().ToList();
            var infoObjectPropertyValues = Info.ObjectPropertyValues.Cast<IObjectPropertyValueExtended>().ToList();

            // Only the default feed rate is taken from a recalculation; a missing column gives
            // null to UpdateInfoProperty.
            UpdateInfoProperty(FixedProperties.FeedRateDefault,
                objectPropertyValues.FirstOrDefault( 
                    p => p.Info.ColumnName.Equals(FixedProperties.FeedRateDefault, System.StringComparison.OrdinalIgnoreCase)),
                    infoObjectPropertyValues);
        }
        
        public override void SetDefaultParameters(IFeedAndSpeedDefaults defaults)
        {
            if (defaults == null || defaults.ObjectPropertyValues == null)
            {
                return;
            }
            var infoData = defaults.ObjectPropertyValues.Cast<IObjectPropertyValueExtended>().ToList();

            // The coolant default is applied only on a fresh load; a job with saved data keeps the
            // coolant restored from that data.
            if ((LoadType == FeedsAndSpeedsLoadType.LoadingFromJob && !HasSavedData) ||
                LoadType == FeedsAndSpeedsLoadType.LoadingFromAssembly)
            {
                var coolant = GetDecimalValueByPropertyColumnName(FixedProperties.Coolant, infoData);
                // The coolant is stored as a number, turned into an invariant string and parsed as
                // a Coolant, with Coolant.Coolant as the fallback.
                DryMachiningCoolant = CommonParseUtil.EnumFromString<Coolant>(coolant.ToString(CultureInfo.InvariantCulture), ArgumentNames.Coolant, Coolant.Coolant, false, false);
            }
            IsDryMachiningAvailable = defaults.IsDryMachiningAvailable;
            // IsDryMachiningAvailable and DryMachiningCoolant are set before the base call, which
            // may read them.
            base.SetDefaultParameters(defaults);
        }

        
        /// <summary>
        /// Restores defaults based on saved data.
        /// </summary>
        /// <param name="savedData">The saved data.</param>
        public override void RestorePersistedDefaults(IFeedAndSpeedCalculationInput savedData)
        {
            // Saved input that is not threading input is ignored, base restore included.
            var inputData = savedData as IFeedAndSpeedCalculationInputForThreading;

            if (inputData == null)
            {
                return;
            }
            DryMachiningCoolant = inputData.DryMachiningCoolant;

            base.RestorePersistedDefaults(savedData);
        }

        /// <summary>
        /// Updates the input parameter defaults based on the calc input data
        /// </summary>
       protected override void UpdateInputParametersDefaults(IFeedAndSpeedInfo info)
        {
            if (info == null)
            {
                return;
            }
            // Assumes ObjectPropertyValues is not null whenever info is given.
            var values = info.ObjectPropertyValues.Cast<IObjectPropertyValueExtended>().ToList();
            
            // This information is used to get the correct defaults for the speed and the feed
            switch (GetDefaults().DefaultCuttingSpeedMachiningStyle)
            {
                case MachiningStyle.Light:
                    SpeedRecommendation = FeedsAndSpeedsRecommendation.Light;
                    // Any other machining style leaves Speed.Default and SpeedRecommendation
                    // unchanged.
                    Speed.Default = GetFeedSpeedInfoValue(values, FixedProperties.CuttingSpeedLight);
                    break;
                case MachiningStyle.General:
                    SpeedRecommendation = FeedsAndSpeedsRecommendation.General;
                    Speed.Default = GetFeedSpeedInfoValue(values, FixedProperties.CuttingSpeedGeneral);
                    break;
                case MachiningStyle.Heavy:
                    SpeedRecommendation = FeedsAndSpeedsRecommendation.Heavy;
                    Speed.Default = GetFeedSpeedInfoValue(values, FixedProperties.CuttingSpeedHeavy);
                    break;
            }
            // Kept before the dry machining override so the style-based default can be restored
            // later.
            _speedDefault = Speed.Default;
            
            if (IsDryMachiningAvailable) 
            {
                // With dry machining available the style choice is overridden: dry uses the light
                // cutting speed, any other coolant the general one.
                Speed.Default = DryMachiningCoolant == Coolant.Dry ? GetFeedSpeedInfoValue(values, FixedProperties.CuttingSpeedLight) : GetFeedSpeedInfoValue(values, FixedProperties.CuttingSpeedGeneral);
            }

            // Loading from a job with saved data keeps the saved speed; loading from an assembly
            // always resets it.
            if (LoadType == FeedsAndSpeedsLoadType.LoadingFromJob)
            {
                // When in a job these should be set to the default value when its not loading from saved data.
                if (!HasSavedData)
                {
                    Speed.Value = Speed.Default;
                }
            }
            else if (LoadType == FeedsAndSpeedsLoadType.LoadingFromAssembly)
            {
                // When in an assembly these should be set to the default value always.
                Speed.Value = Speed.Default;
            }
            RaisePropertyChanged("Speed");
            
        }

       protected override void UpdateSpeedRecommendationBasedOnDryMachining()
       {
           // The cast assumes this model is always built with a TalrodexFeedAndSpeedHelper; any
           // other helper throws here.
           if (IsDryMachiningAvailable)
           {
               ((TalrodexFeedAndSpeedHelper)FeedAndSpeedHelper).UpdateSpeedRecommendationBasedOnDryMachining(Speed, DryMachiningCoolant, _speedDefault);
           }
       }
    }
}
