/*
 * Contracts for feeds-and-speeds data models, one per tool family: drill, end mill, grooving,
 * indexable drill, indexable mill, the thread mills, reamer, rotating boring, tap and turning.
 * Every model interface derives, directly or through the turning base, from
 * IFeedsAndSpeedsDataModel. That base holds the material, units, results, machine data and the
 * defaults lifecycle. Adjustable inputs are IFeedAndSpeedRange values, each holding a value with a
 * minimum, maximum and default plus an assignable recalculation Action. IFeedAndSpeedHelper builds
 * the data model for an assembly and supplies the material and image strategies.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using MiviNor.DataContractsInterface.FeedAndSpeed;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Pub;
using MiviNor.Enumerations.User;

namespace MiviNor.Interface
{
    /// <summary>
    /// Drill model: feed and speed ranges, a selected coolant with a coolant list, a read-only
    /// cutting diameter, and separate partial and full recalculation calls.
    /// </summary>
    public interface IFeedAndSpeedDrillModel : IFeedsAndSpeedsDataModel, INotifyPropertyChanged, IHistoryPage
    {
        IFeedAndSpeedRange Feed { get; set; }

        IFeedAndSpeedRange Speed { get; set; }

        Coolant Coolant { get; set; }

        IList<Coolant> Coolants{get; set; }

        decimal CuttingDiameter { get; }

        void RecalculatePartialFeedsSpeeds();

        void RecalculateFullFeedsSpeeds();

    }

    /// <summary>
    /// End mill model: inputs are the length of cut, axial and radial ranges, tilt angle, operation
    /// type and an optional PowerKc, while the cutting length and diameter are read-only. Three
    /// read-only flags follow at the end.
    /// </summary>
    public interface IFeedAndSpeedEndMillModel : IFeedsAndSpeedsDataModel, INotifyPropertyChanged, IHistoryPage
    {
        decimal LengthOfCut { get; set; }

        IFeedAndSpeedRange AxialDepthOfCut { get; set; }

        IFeedAndSpeedRange RadialWidthOfCut { get; set; }

        decimal CuttingLength { get; }

        decimal CuttingDiameter { get; }

        IFeedAndSpeedRange Feed { get; set; }

        IFeedAndSpeedRange Speed { get; set; }

        decimal? PowerKc { get; set; }

        decimal TiltAngle { get; set; }

        MillOperationType OperationType { get; set; }

        void RecalculatePartialFeedsSpeeds();

        void RecalculateResfreshFeedsSpeeds();

        bool IsCutTypeVisible { get; }

        bool IsOperationTypeNotSupported { get; }

        bool IsBallNose { get; }
    }

    /// <summary>
    /// Grooving model on the turning base. It adds an application type and a cutting condition,
    /// each with a dictionary from enum value to string, plus a depth of cut, a feed range and a
    /// settable cutting diameter.
    /// </summary>
    public interface IFeedAndSpeedGroovingModel : IFeedAndSpeedTurningModelBase
    {
        FeedSpeedApplicationType ApplicationType { get; set; }

        CuttingCondition CuttingCondition { get; set; }

        decimal DepthOfCut { get; set; }

        IFeedAndSpeedRange Feed { get; set; }

        decimal CuttingDiameter { get; set; }

        Dictionary<FeedSpeedApplicationType, string> Applications { get; }

        Dictionary<CuttingCondition, string> CuttingConditions { get; set; }

        GroovingCutoffApplicationCategory ApplicationCategory { get; }
    }

    /// <summary>
    /// Helper that holds the inch and metric feed decimal places and the material and image
    /// strategies. It checks a product type against a brand list, creates the data model from an
    /// assembly and its calculation info, and maps a FeedsAndSpeedsRecommendation to strings for
    /// speed, feed, feed per revolution, feed per tooth and indexable drill feed.
    /// </summary>
    public interface IFeedAndSpeedHelper
    {
        int FeedDecimalPlacesInch { get; }
        int FeedDecimalPlacesMetric { get; }
        IFeedAndSpeedMaterialStrategy MaterialStrategy { get; }
        IFeedAndSpeedImageStrategy ImageStrategy { get; }
        bool IsValidProductType(IFeedAndSpeedCalculationInfo info, List<Brand> brands);
        IFeedsAndSpeedsDataModel GetFeedAndSpeedDataModel(IToolAssembly assembly, IFeedAndSpeedCalculationInfo calculationInfo);
        string GetSpeedEntryByRecommendation(FeedsAndSpeedsRecommendation recommendation);
        string GetFeedEntryByRecommendation(FeedsAndSpeedsRecommendation recommendation);
        string GetFeedPerRevolutionEntryByRecommendation(FeedsAndSpeedsRecommendation recommendation);
        string GetFeedPerToothEntryByRecommendation(FeedsAndSpeedsRecommendation recommendation);
        string GetIndexableDrillFeedEntryByRecommendation(FeedsAndSpeedsRecommendation recommendation);
    }

    /// <summary>
    /// Supplies the ApAe image as a Uri.
    /// </summary>
    public interface IFeedAndSpeedImageStrategy
    {
        Uri ApAeImage { get; }
    }

    /// <summary>
    /// Indexable drill model: a cutting condition with its name dictionary, hole depth, feed and
    /// speed ranges, and a settable cutting diameter.
    /// </summary>
    public interface IFeedAndSpeedIndexableDrillModel : IFeedsAndSpeedsDataModel, INotifyPropertyChanged, IHistoryPage
    {
        CuttingCondition CuttingCondition { get; set; }

        decimal DepthOfHole { get; set; }

        IFeedAndSpeedRange Feed { get; set; }

        IFeedAndSpeedRange Speed { get; set; }

        decimal CuttingDiameter { get; set; }

        Dictionary<CuttingCondition, string> CuttingConditions { get; set; }

        void RecalculatePartialFeedsSpeeds();

        void RecalculateFullFeedsSpeeds();
    }

    /// <summary>
    /// Indexable mill model with the end mill's inputs, but without CuttingLength or
    /// IsCutTypeVisible.
    /// </summary>
    public interface IFeedAndSpeedIndexableMillModel : IFeedsAndSpeedsDataModel, INotifyPropertyChanged, IHistoryPage
    {
        decimal LengthOfCut { get; set; }

        IFeedAndSpeedRange AxialDepthOfCut { get; set; }

        IFeedAndSpeedRange RadialWidthOfCut { get; set; }

        decimal CuttingDiameter { get; }

        IFeedAndSpeedRange Feed { get; set; }

        IFeedAndSpeedRange Speed { get; set; }

        decimal? PowerKc { get; set; }

        void RecalculateRefreshFeedsSpeeds();

        void RecalculatePartialFeedsSpeeds();

        MillOperationType OperationType { get; set; }

        decimal TiltAngle { get; set; }

        bool IsOperationTypeNotSupported { get; }

        bool IsBallNose { get; }
    }

    /// <summary>
    /// Indexable thread mill model: feed and speed ranges, a settable cutting diameter, and partial
    /// and full recalculation.
    /// </summary>
    public interface IFeedAndSpeedIndexableThreadMillModel : IFeedsAndSpeedsDataModel, INotifyPropertyChanged, IHistoryPage
    {
        IFeedAndSpeedRange Feed { get; set; }

        IFeedAndSpeedRange Speed { get; set; }

        decimal CuttingDiameter { get; set; }

        void RecalculatePartialFeedsSpeeds();

        void RecalculateFullFeedsSpeeds();
    }

    /// <summary>
    /// GetDefaultMaterial picks from a list it is given, so a caller can pass it what LoadMaterials
    /// returned for the same calculation info.
    /// </summary>
    public interface IFeedAndSpeedMaterialStrategy
    {
        IMaterialDescriptionExt GetDefaultMaterial(IList<IMaterialDescriptionExt> materials, IFeedAndSpeedCalculationInfo calculationInfo);
        
        IList<IMaterialDescriptionExt> LoadMaterials(IFeedAndSpeedCalculationInfo calculationInfo, bool showMajorMatGroupOnly);
    }

    /// <summary>
    /// One adjustable quantity: Value with Minimum, Maximum and Default, an optional indicator
    /// value with a visibility flag and a hex color, units as both text and enum, enabled and
    /// visibility state, a callout and title, and a manual input mode.
    /// </summary>
    public interface IFeedAndSpeedRange : INotifyPropertyChanged
    {
        decimal Value { get; set; }
        decimal Minimum { get; set; }
        decimal Maximum { get; set; }
        bool IsDirectionReversed { get; set; }
        decimal Default { get; set; }
        decimal? IndicatorValue { get; set; }
        bool IsIndicatorValueVisible { get; set; }
        string IndicatorValueColorHex { get; set; }
        string Units { get; set; }
        decimal MinimumText { get; }
        decimal MaximumText { get; }
        Units Unit { get; set; }
        bool IsEnabled { get; }
        bool? IsVisibleOverride { get; set; }
        bool IsVisible { get; }
        bool IsDefaultMarkerVisible { get; set; }
        string Callout { get; }
        bool DisplayCallout { get; }
        string Title { get; set; }

        void Refresh();
        Action RecalculateFunction { get; set; }
        /// <summary>
        /// Sets the unit, limits and default in one call, taking callout data from an
        /// IPropertyUnitAndCallout. Because updateValueIfNeeded defaults to true, Value may be
        /// updated unless the caller passes false.
        /// </summary>
        void UpdateDefaultInformation(Enumerations.Constants.Units unit, decimal minimum, decimal maximum, decimal defaultValue,
                                      IPropertyUnitAndCallout propertyUnitAndCallout, bool updateValueIfNeeded = true);
        bool IsManualInputMode { get; set; }
        bool IsSliderVisible { get; }
        void UpdateSliderVisibility(bool isVisible);
    }

    /// <summary>
    /// Reamer model: feed and speed ranges, a settable cutting diameter, and partial and full
    /// recalculation.
    /// </summary>
    public interface IFeedAndSpeedReamerModel : IFeedsAndSpeedsDataModel, INotifyPropertyChanged, IHistoryPage
    {
        IFeedAndSpeedRange Feed { get; set; }

        IFeedAndSpeedRange Speed { get; set; }

        void RecalculatePartialFeedsSpeeds();

        void RecalculateFullFeedsSpeeds();

        decimal CuttingDiameter { get; set; }
    }

    /// <summary>
    /// Rotating boring model on the turning base. It declares the same DepthOfCut and Feed ranges
    /// as IFeedAndSpeedTurningModel without deriving from it.
    /// </summary>
    public interface IFeedAndSpeedRotatingBoringModel : IFeedAndSpeedTurningModelBase, IFeedsAndSpeedsDataModel, INotifyPropertyChanged, IHistoryPage
    {
        IFeedAndSpeedRange DepthOfCut { get; set; }
        IFeedAndSpeedRange Feed { get; set; }
    }

    /// <summary>
    /// Solid thread mill model: a speed range, a feed per tooth that is a plain decimal rather than
    /// a range, and a settable cutting diameter.
    /// </summary>
    public interface IFeedAndSpeedSolidThreadMillModel : IFeedsAndSpeedsDataModel, INotifyPropertyChanged, IHistoryPage
    {
        IFeedAndSpeedRange Speed { get; set; }

        decimal CuttingDiameter { get; set; }

        decimal FeedPerTooth { get; set; }

        void RecalculatePartialFeedsSpeeds();

        void RecalculateFullFeedsSpeeds();
    }

    /// <summary>
    /// Tap model: an application type with its name dictionary, a speed range and a cutting
    /// diameter, and no feed member.
    /// </summary>
    public interface IFeedAndSpeedTapModel : IFeedsAndSpeedsDataModel, INotifyPropertyChanged, IHistoryPage
    {
        FeedSpeedApplicationType ApplicationType { get; set; }

        IFeedAndSpeedRange Speed { get; set; }

        decimal CuttingDiameter { get; set; }

        void RecalculatePartialFeedsSpeeds();

        void RecalculateFullFeedsSpeeds();

        Dictionary<FeedSpeedApplicationType, string> Applications { get; }
    }

    public interface IFeedAndSpeedTurningModel : IFeedAndSpeedTurningModelBase
    {
        IFeedAndSpeedRange DepthOfCut { get; set; }

        IFeedAndSpeedRange Feed { get; set; }
    }

    /// <summary>
    /// Turning members shared by the grooving, turning and rotating boring models: workpiece
    /// diameter, speed range, an insert-only flag, recalculation, and two recommendation strings,
    /// one for insert and holder and one for insert only.
    /// </summary>
    public interface IFeedAndSpeedTurningModelBase : IFeedsAndSpeedsDataModel, INotifyPropertyChanged, IHistoryPage
    {
        decimal WorkpieceDiameter { get; set; }

        IFeedAndSpeedRange Speed { get; set; }

        bool IsInsertOnly { get; }

        void RecalculatePartialFeedsSpeeds();

        void RecalculateFullFeedsSpeeds();

        string GetInsertAndHolderTurningRecommendation();

        string GetInsertOnlyTurningRecommendation();
    }

    /// <summary>
    /// Base of every feeds-and-speeds model: calculation input, load type, the material and its
    /// list, units, two result lists, machine ids and parameters, defaults handling, saving, and
    /// busy and validity state.
    /// </summary>
    public interface IFeedsAndSpeedsDataModel : INotifyPropertyChanged, IHistoryPage
    {
        IFeedAndSpeedCalculationInput FeedAndSpeedCalculationInput { get; }

        FeedsAndSpeedsLoadType LoadType { get; set; }

        decimal MaxRpmCutter { get; }

        string Name { get; set; }

        IMaterialDescriptionExt Material { get; set; }

        string AeTwoPointText { get; set; }

        string ApTanText { get; set; }

        Units Unit { get; set; }

        bool DataReady { get; set; }

        IFeedAndSpeedInfo Info { get; set; }

        IList<IFeedsAndSpeedsProperty> FeedResults { get; }

        IList<IFeedsAndSpeedsProperty> BlankResults { get; }

        bool IsValid { get; }

        bool HasSavedData { get; }

        ProductGroup ProductGroup { get; }

        ProductSubGroup ProductSubGroup { get; }

        IList<IMaterialDescriptionExt> Materials { get; }

        bool IsDryMachiningAvailable { get; }

        Coolant DryMachiningCoolant { get; set; }
        
        bool DefaultsLoaded { get; }

        /// <summary>
        /// UpdateDataResults and UpdateInformationFromRecalculation both take an IFeedAndSpeedInfo,
        /// while UpdateCalculationInfo takes the calculation info itself.
        /// </summary>
        void UpdateDataResults(IFeedAndSpeedInfo information);

        void UpdateCalculationInfo(IFeedAndSpeedCalculationInfo calculationInfo);

        void UpdateInformationFromRecalculation(IFeedAndSpeedInfo information);

        void ResetModel();

        void SetDefaultParameters(IFeedAndSpeedDefaults defaults);

        void RestorePersistedDefaults(IFeedAndSpeedCalculationInput savedData);

        /// <summary>
        /// The showMajorMatGroupOnly flag defaults to false and matches the flag that LoadMaterials
        /// takes.
        /// </summary>
        void InitializeDefaults(bool showMajorMatGroupOnly = false);

        bool NeedsCalculationInfoReload { get; set; }

        System.Threading.Tasks.TaskScheduler TaskScheduler { get; set; }

        long MachineId { get; set; }

        long MachineComponentId { get; set; }

        Dictionary<string, string> MachineParameters { get; set; }

        bool SupportsMachineInformation { get; }

        void ResetToDefaults();

        void SaveData();

        Uri GetApAeImageUri();

        decimal MachineEfficiency { get; set; }

        bool IsManualCalculationMode { get; }

        bool IsBusy { get; }

        IToolAssembly Assembly { get; }
    }

    /// <summary>
    /// A named value extended with a property store, a unit string, a property code, and selection
    /// and flag state.
    /// </summary>
    public interface IFeedsAndSpeedsProperty : DataContractsInterface.INamedValue
    {
        IObjectPropertyValueExtended PropertyStore { get; set; }
        string UnitString { get; }
        string PropertyCode { get; set; }
        bool IsSelected { get; set; }
        bool IsFlagged { get; set; }
    }
}
