/*
 * Supplies the threading variant of the turning feed and speed model. It builds a threading
 * calculation input from the workpiece diameter and the current cutting speed. After a
 * recalculation it copies only the default feed rate into the stored information.
 */
namespace MiviNor.Data.FeedAndSpeed.Ixrivik
{
    using System;
    using System.Linq;
    using MiviNor.DataContracts.FeedAndSpeed;
    using MiviNor.Enumerations;
    using MiviNor.Enumerations.Constants;

    #region Aliases

    using CommonInfrastructureProperty = MiviNor.Common.DrateDex.Property;
    using DataContractsImplementation = MiviNor.DataContracts;
    using DataContractsInterfaceFeedAndSpeed = MiviNor.DataContractsInterface.FeedAndSpeed;

    #endregion

    /// <summary>
    /// This class is used for Threading Feed and Speed calculations.
    /// </summary>
    public class IxrivikFeedAndSpeedThreadingModel :
        FeedAndSpeedTurningModelBase,
        MiviNor.Interface.IFeedAndSpeedThreadingModel
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="IxrivikFeedAndSpeedThreadingModel" /> class.
        /// </summary>
        /// <param name="assembly">The assembly.</param>
        /// <param name="unit">The unit.</param>
        /// <param name="feedAndSpeedHelper">The feed and speed helper.</param>
        public IxrivikFeedAndSpeedThreadingModel(MiviNor.Interface.IToolAssembly assembly, MiviNor.Enumerations.Constants.Units unit, MiviNor.Interface.IFeedAndSpeedHelper feedAndSpeedHelper)
            : base(assembly, unit, feedAndSpeedHelper)
        {
        }

        #endregion

        /// <summary>
        /// Gets the feed and speed calculation input.
        /// </summary>
        /// <returns></returns>
        protected override DataContractsInterfaceFeedAndSpeed.IFeedAndSpeedCalculationInput GetFeedAndSpeedCalculationInput()
        {
            // Base fields are filled first by InitializeFeedAndSpeedCalculationInput. Then the
            // workpiece diameter is sent as the feature diameter and the current, not default,
            // speed value as the cutting speed; no feed value is set here.
            DataContractsInterfaceFeedAndSpeed.IFeedAndSpeedCalculationInputForThreading returningValue = new DataContractsImplementation.FeedAndSpeed.FeedAndSpeedCalculationInputForThreading();
            InitializeFeedAndSpeedCalculationInput(returningValue);

            returningValue.FeatureDiameter = this.WorkpieceDiameter;
            returningValue.CuttingSpeed = this.Speed.Value;

            return returningValue;
        }


        /// <summary>
        /// Updates the information from recalculation.
        /// </summary>
        /// <param name="information">The information.</param>
        public override void UpdateInformationFromRecalculation(DataContractsInterfaceFeedAndSpeed.IFeedAndSpeedInfo information)
        {
            // Does nothing until Info has been stored, or when the recalculated information has no
            // properties.
            if (this.Info == null ||
                information == null ||
                information.ObjectPropertyValues == null)
            {
                return;
            }

            var infoProps = information.ObjectPropertyValues.Cast<MiviNor.Interface.IObjectPropertyValueExtended>().ToList();
            var currentProps = this.Info.ObjectPropertyValues.Cast<MiviNor.Interface.IObjectPropertyValueExtended>().ToList();


            // Only FeedRateDefault is copied, matched ignoring case, and FirstOrDefault yields
            // null when the recalculation has no such column.
            UpdateInfoProperty(CommonInfrastructureProperty.FixedProperties.FeedRateDefault, infoProps.FirstOrDefault(p => p.Info.ColumnName.Equals(CommonInfrastructureProperty.FixedProperties.FeedRateDefault, StringComparison.OrdinalIgnoreCase)), currentProps);
        }
    }
}
