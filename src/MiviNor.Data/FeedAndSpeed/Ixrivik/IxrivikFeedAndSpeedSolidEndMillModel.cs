/*
 * Fills the solid end mill's radial width and axial depth ranges from catalogue properties, shows
 * the two-point and ApTan indicator values when they are positive, and then hands off to the base
 * end mill logic. UpdateInputParametersDefaults runs the base defaults first, then decides from
 * LoadType and operation type whether the radial and axial values are reset to their defaults.
 * SetDefaultParameters refreshes the ball-nose and unsupported-operation flags. It resets
 * operation type and tilt angle only when a holder assembly is removed without saved data.
 */
namespace MiviNor.Data.FeedAndSpeed.Ixrivik
{
    using System.Linq;
    using MiviNor.Enumerations;
    using MiviNor.Enumerations.Constants;

    #region Aliases

    using CommonInfrastructureProperty = MiviNor.Common.DrateDex.Property;
    using DataContractsImplementation = MiviNor.DataContracts;
    using DataContractsInterfaceFeedAndSpeed = MiviNor.DataContractsInterface.FeedAndSpeed;

    #endregion

    /// <summary>
    /// This class is used for Solid End Mill Feed And Speed calculations.
    /// </summary>
    public class IxrivikFeedAndSpeedSolidEndMillModel :
        FeedAndSpeedEndMillModel
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="IxrivikFeedAndSpeedSolidEndMillModel" /> class.
        /// </summary>
        /// <param name="assembly">The assembly.</param>
        /// <param name="unit">The unit.</param>
        /// <param name="feedAndSpeedHelper">The feed and speed helper.</param>
        public IxrivikFeedAndSpeedSolidEndMillModel(MiviNor.Interface.IToolAssembly assembly, MiviNor.Enumerations.Constants.Units unit, MiviNor.Interface.IFeedAndSpeedHelper feedAndSpeedHelper)
            : base(assembly, unit, feedAndSpeedHelper)
        {
        }

        #endregion

        /// <summary>
        /// Updates the data results.
        /// </summary>
        /// <param name="information">The information.</param>
        public override void UpdateDataResults(DataContractsInterfaceFeedAndSpeed.IFeedAndSpeedInfo information)
        {
            // Requires information and its property collection to be non-null; nothing here checks
            // them.
            var infoProps = information.ObjectPropertyValues.Cast<MiviNor.Interface.IObjectPropertyValueExtended>().ToList();

            // Get the Radial Default properties.
            MiviNor.Interface.IPropertyUnitAndCallout radialUnitAndCalloutCutDepthBaseMaterial =
                this.GetPropertyUnitAndCallout(CommonInfrastructureProperty.FixedProperties.RadialDocDefault, infoProps);
            // Min, max and side default go into the range with the callout from RadialDocDefault,
            // while the RadialDocTwoPoint value stays outside the range and only drives the
            // indicator below.
            decimal radialDefaultCutDepthSideMaterial = this.GetDecimalValueByPropertyColumnName(CommonInfrastructureProperty.FixedProperties.RadialDocSideDefault, infoProps);
            decimal radialMinCutDepthTwoPointMaterial = this.GetDecimalValueByPropertyColumnName(CommonInfrastructureProperty.FixedProperties.RadialDocMin, infoProps);
            decimal radialMaxCutDepthTwoPointMaterial = this.GetDecimalValueByPropertyColumnName(CommonInfrastructureProperty.FixedProperties.RadialDocMax, infoProps);
            decimal radialDefaultCutDepthTwoPointMaterial = this.GetDecimalValueByPropertyColumnName(CommonInfrastructureProperty.FixedProperties.RadialDocTwoPoint, infoProps);
            this.RadialWidthOfCut.UpdateDefaultInformation(
                this.Unit,
                radialMinCutDepthTwoPointMaterial,
                radialMaxCutDepthTwoPointMaterial,
                radialDefaultCutDepthSideMaterial,
                radialUnitAndCalloutCutDepthBaseMaterial,
                false);

            // Get the Axial Default properties.
            MiviNor.Interface.IPropertyUnitAndCallout axialUnitAndCalloutCutDepthBaseMaterial =
                this.GetPropertyUnitAndCallout(CommonInfrastructureProperty.FixedProperties.AxialDocDefault, infoProps);
            // Axial mirrors radial, with ApTan taking the place of the two-point value.
            decimal axialDefaultCutDepthSideMaterial = this.GetDecimalValueByPropertyColumnName(CommonInfrastructureProperty.FixedProperties.AxialDocSideDefault, infoProps);
            decimal axialMinCutDepthTwoPointMaterial = this.GetDecimalValueByPropertyColumnName(CommonInfrastructureProperty.FixedProperties.AxialDocMin, infoProps);
            decimal axialMaxCutDepthTwoPointMaterial = this.GetDecimalValueByPropertyColumnName(CommonInfrastructureProperty.FixedProperties.AxialDocMax, infoProps);
            decimal axialDefaultCutDepthTwoPointMaterial = this.GetDecimalValueByPropertyColumnName(CommonInfrastructureProperty.FixedProperties.ApTan, infoProps);
            this.AxialDepthOfCut.UpdateDefaultInformation(
                this.Unit,
                axialMinCutDepthTwoPointMaterial,
                axialMaxCutDepthTwoPointMaterial,
                axialDefaultCutDepthSideMaterial,
                axialUnitAndCalloutCutDepthBaseMaterial,
                false);

            // Update the indicator properties.
            if (radialDefaultCutDepthTwoPointMaterial > decimal.Zero)
            {
                // The indicator is shown only for a positive two-point value, with its caption and
                // a fixed colour.
                this.RadialWidthOfCut.IndicatorValue = radialDefaultCutDepthTwoPointMaterial;
                // The caption lookup matches the column name exactly and case-sensitively, and
                // yields null when no property has that column.
                this.AeTwoPointText = infoProps.FirstOrDefault(p => p.Info.ColumnName == CommonInfrastructureProperty.FixedProperties.RadialDocTwoPoint)?.Caption;
                this.RadialWidthOfCut.IndicatorValueColorHex = "#0286fa";
            }
            else
            {
                // Zero or a negative value clears the radial indicator and its caption.
                this.RadialWidthOfCut.IndicatorValue = null;
                this.AeTwoPointText = null;
            }

            if (axialDefaultCutDepthTwoPointMaterial > decimal.Zero)
            {
                this.AxialDepthOfCut.IndicatorValue = axialDefaultCutDepthTwoPointMaterial;
                // Only the axial range has its visibility flag set; radial visibility is left as
                // it was.
                this.AxialDepthOfCut.IsIndicatorValueVisible = true;
                this.ApTanText = infoProps.FirstOrDefault(p => p.Info.ColumnName == CommonInfrastructureProperty.FixedProperties.ApTan)?.Caption;
                this.AxialDepthOfCut.IndicatorValueColorHex = "#5f4b8b";
            }
            else
            {
                this.AxialDepthOfCut.IndicatorValue = null;
                this.AxialDepthOfCut.IsIndicatorValueVisible = false;
            }

            // Base processing runs only after both ranges and indicators have been set.
            base.UpdateDataResults(information);
        }

        /// <summary>
        /// Updates the input parameter defaults.
        /// </summary>
        /// <param name="info">The information.</param>
        protected override void UpdateInputParametersDefaults(DataContractsInterfaceFeedAndSpeed.IFeedAndSpeedInfo info)
        {
            // Base defaults are applied first, then values are copied from defaults according to
            // LoadType.
            base.UpdateInputParametersDefaults(info);
            
            if (this.LoadType == FeedsAndSpeedsLoadType.RemoveHolderAssembly)
            {
                if (!this.HasSavedData)
                {
                    this.RadialWidthOfCut.Value = this.RadialWidthOfCut.Default;
                    this.AxialDepthOfCut.Value = this.AxialDepthOfCut.Default;
                }
            }
            else if (this.LoadType == FeedsAndSpeedsLoadType.SelectOtherNode)
            {
                this.RadialWidthOfCut.Value = this.RadialWidthOfCut.Default;
                this.AxialDepthOfCut.Value = this.AxialDepthOfCut.Default;
            }
            else if (this.OperationType == MillOperationType.Slotting)
            {
                // Reached only for load types other than the two above; slotting resets just the
                // radial width, so a SpindleFeed update while slotting resets radial and keeps
                // axial depth.
                this.RadialWidthOfCut.Value = this.RadialWidthOfCut.Default;
            }
        }

        /// <summary>
        /// Sets the default parameters.
        /// </summary>
        /// <param name="defaults">The defaults.</param>
        public override void SetDefaultParameters(MiviNor.DataContractsInterface.FeedAndSpeed.IFeedAndSpeedDefaults defaults)
        {
            // Null defaults or a null property collection change nothing, including the ball-nose
            // flag.
            if (defaults == null ||
                defaults.ObjectPropertyValues == null)
            {
                return;
            }

            // Get our means of calculations from the calculation info property.
            IsBallNose = this.CalculationInfo.IsBallNoseType;
            
            var props = defaults.ObjectPropertyValues.Cast<MiviNor.Interface.IObjectPropertyValueExtended>().ToList();
            
            // The unsupported flag is refreshed on every call. Operation type and tilt angle are
            // reset only for a removed holder assembly with no saved data, by writing the fields
            // directly rather than through properties.
            IsOperationTypeNotSupported = defaults.IsMillOperationTypeNotSupported;
            if (this.LoadType == FeedsAndSpeedsLoadType.RemoveHolderAssembly && !this.HasSavedData)
            {
                this._operationType = defaults.MillOperationType;

                this._tiltAngle = 0;
            }
        }
    }
}
