/*
 * Extends the indexable milling model to fill the radial width (ae) and axial depth (ap) of cut
 * from a list of property values. IisSpecialIndexableMilling chooses the branch, and the branches
 * split the work. SetDefaultParameters sets limits and defaults only when the flag is true.
 * UpdateDataResults and UpdateInputParametersDefaults change ae and ap only when it is false, and
 * both also call the base implementation. In every method, LoadType and HasSavedData decide
 * whether defaults overwrite the current values: a Calculate load with saved data keeps the stored
 * entries, while Reset puts the defaults back.
 */
using System.Linq;
using MiviNor.Common.DrateDex.Property;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Pub;
using MiviNor.Interface;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.FeedAndSpeed;

namespace MiviNor.Data.FeedAndSpeed.Ixrivik
{
    public class IxrivikFeedAndSpeedIndexableModel : FeedAndSpeedIndexableModel
    {
        #region Properties

        /// <summary>
        /// True when the subgroup is neither Spezial nor IndexableThreadMillHelix. A null
        /// CalculationInfo also gives true, because a null compares unequal to both values.
        /// </summary>
        public bool IisSpecialIndexableMilling => CalculationInfo?.FeedAndSpeedSubType !=
                                                  ProductSubGroup.Spezial && CalculationInfo?.FeedAndSpeedSubType != ProductSubGroup.IndexableThreadMillHelix;
        #endregion

        #region Constructor

        public IxrivikFeedAndSpeedIndexableModel(IToolAssembly assembly, Units unit, IFeedAndSpeedHelper feedAndSpeedHelper) :
            base(assembly, unit, feedAndSpeedHelper)
        {
        }
        #endregion

        #region IFeedAndSpeed

        public override void SetDefaultParameters(IFeedAndSpeedDefaults defaults)
        {
            // A missing defaults object or property list leaves every parameter untouched.
            if (defaults == null || defaults.ObjectPropertyValues == null)
            {
                return;
            }

            // These two are set before the branch, so they apply to every subgroup.
            IsBallNose = CalculationInfo.IsBallNoseType;
            IsOperationTypeNotSupported = defaults.IsMillOperationTypeNotSupported;

            if (IisSpecialIndexableMilling)
            {
                // The Cast throws InvalidCastException if any value does not implement
                // IObjectPropertyValueExtended.
                var propertyValueList = defaults.ObjectPropertyValues.Cast<IObjectPropertyValueExtended>().ToList();

                // These column names are literal strings, whereas UpdateDataResults reads its
                // columns through FixedProperties constants.
                var axialDocMax = "AxialDocMax";
                var axialDocMin = "AxialDocMin";
                var radialDocMin = "RadialDocMin";
                var radialDocMax = "RadialDocMax";
                var axialDocDefault = "AxialDocDefault";
                var radialDocDefault = "RadialDocDefault";

               // Minimum, default and maximum are all refreshed on every call, whatever the load
               // type. Only the current values below depend on it.
               RadialWidthOfCut.Maximum = GetDecimalValueByPropertyColumnName(radialDocMax, propertyValueList);
               AxialDepthOfCut.Maximum = GetDecimalValueByPropertyColumnName(axialDocMax, propertyValueList);
               RadialWidthOfCut.Default = GetDecimalValueByPropertyColumnName(radialDocDefault, propertyValueList);
               AxialDepthOfCut.Default = GetDecimalValueByPropertyColumnName(axialDocDefault, propertyValueList);
               RadialWidthOfCut.Minimum = GetDecimalValueByPropertyColumnName(radialDocMin, propertyValueList);
               AxialDepthOfCut.Minimum = GetDecimalValueByPropertyColumnName(axialDocMin, propertyValueList);

                // The defaults become the current values on a first calculation without saved
                // data, or on a reset. A Calculate load that has saved data keeps the stored
                // values.
                if ((LoadType == FeedsAndSpeedsLoadType.Calculate && !HasSavedData) || LoadType == FeedsAndSpeedsLoadType.Reset)
                {
                    _axialDepthOfCut.Value = GetDecimalValueByPropertyColumnName(axialDocDefault, propertyValueList);
                    _radialWidthOfCut.Value = GetDecimalValueByPropertyColumnName(radialDocDefault, propertyValueList);
                }

            }
            else if (LoadType == FeedsAndSpeedsLoadType.Calculate && !HasSavedData)
            {
                // For the Spezial and helix subgroups, a first calculation takes the operation
                // type from the defaults and zeroes the tilt angle and both depths.
                _operationType = defaults.MillOperationType;
                _tiltAngle = decimal.Zero;
                AxialDepthOfCut.Value = decimal.Zero;
                RadialWidthOfCut.Value = decimal.Zero;
            }
        }

        public override void UpdateDataResults(IFeedAndSpeedInfo information)
        {
            var propertyValueList = information.ObjectPropertyValues.Cast<IObjectPropertyValueExtended>().ToList();

            if (!IisSpecialIndexableMilling)
            {
                // The unit and callout come from the RadialDocDefault column, but the default
                // value comes from the separate RadialDocSideDefault column. The axial block below
                // follows the same pattern.
                var aeUnit = GetPropertyUnitAndCallout(FixedProperties.RadialDocDefault, propertyValueList);
                var aeDefaultValue = GetDecimalValueByPropertyColumnName(FixedProperties.RadialDocSideDefault, propertyValueList);
                var aeMin = GetDecimalValueByPropertyColumnName(FixedProperties.RadialDocMin, propertyValueList);
                var aeMax = GetDecimalValueByPropertyColumnName(FixedProperties.RadialDocMax, propertyValueList);
                var aeTwoPoint = GetDecimalValueByPropertyColumnName(FixedProperties.RadialDocTwoPoint, propertyValueList);

                RadialWidthOfCut.UpdateDefaultInformation(Unit, aeMin, aeMax, aeDefaultValue, aeUnit, false);

                var apUnit = GetPropertyUnitAndCallout(FixedProperties.AxialDocDefault, propertyValueList);
                var apDefaultValue = GetDecimalValueByPropertyColumnName(FixedProperties.AxialDocSideDefault, propertyValueList);
                var apMin = GetDecimalValueByPropertyColumnName(FixedProperties.AxialDocMin, propertyValueList);
                var apMax = GetDecimalValueByPropertyColumnName(FixedProperties.AxialDocMax, propertyValueList);
                var apTan = GetDecimalValueByPropertyColumnName(FixedProperties.ApTan, propertyValueList);

                AxialDepthOfCut.UpdateDefaultInformation(Unit, apMin, apMax, apDefaultValue, apUnit, false);

                // The two-point marker on ae is shown only for a positive value. Its caption comes
                // from the first matching property and is null if none is found. Zero or negative
                // clears both the marker and its text.
                if (aeTwoPoint > decimal.Zero)
                {
                    RadialWidthOfCut.IndicatorValue = aeTwoPoint;
                    AeTwoPointText = propertyValueList.FirstOrDefault(p => p.Info.ColumnName  ==  FixedProperties.RadialDocTwoPoint)
                        ?.Caption;
                    RadialWidthOfCut.IndicatorValueColorHex = "#0286fa";
                }
                else
                {
                    RadialWidthOfCut.IndicatorValue = null;
                    AeTwoPointText = null;
                }


                // A positive ApTan value shows a visible indicator on ap with its caption.
                // Otherwise the indicator is hidden and its value cleared.
                if (apTan > decimal.Zero)
                {
                    AxialDepthOfCut.IndicatorValue = apTan;
                    AxialDepthOfCut.IsIndicatorValueVisible = true;
                    ApTanText = propertyValueList.FirstOrDefault(p => p.Info.ColumnName  ==  FixedProperties.ApTan)
                        ?.Caption;
                    AxialDepthOfCut.IndicatorValueColorHex = "#5f4b8b"; 
                }
                else
                {
                    AxialDepthOfCut.IndicatorValue = null;
                    AxialDepthOfCut.IsIndicatorValueVisible = false;
                }
            }

            // The base runs after the ae and ap limits are set here, so it sees the updated
            // values.
            base.UpdateDataResults(information);
        }

        public override void UpdateInputParametersDefaults(IFeedAndSpeedInfo info)
        {
            // The base runs first, so the value assignments below take precedence over any it
            // makes.
            base.UpdateInputParametersDefaults(info);

            if (!IisSpecialIndexableMilling)
            {
                if (LoadType == FeedsAndSpeedsLoadType.Calculate)
                {
                    if (!HasSavedData)
                    {
                        RadialWidthOfCut.Value = RadialWidthOfCut.Default;
                        AxialDepthOfCut.Value = AxialDepthOfCut.Default;
                    }
                }
                else if (LoadType == FeedsAndSpeedsLoadType.Reset)
                {
                    RadialWidthOfCut.Value = RadialWidthOfCut.Default;
                    AxialDepthOfCut.Value = AxialDepthOfCut.Default;
                }
                else if (CalculationInfo.IsBallNoseType && OperationType == MillOperationType.Full)
                {
                    RadialWidthOfCut.Value = RadialWidthOfCut.Default;
                }
            }
        }
        #endregion
    }
}
