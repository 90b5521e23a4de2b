/*
 * Adapts the indexable-milling model. It reads the dry-machining coolant from the defaults or from
 * saved data, picks the default cutting speed and feed per tooth from the Light, General or Heavy
 * entries chosen by the defaults' machining styles, and packs the current values into a milling
 * calculation input. SetDefaultParameters sets the coolant and dry-machining availability before
 * the base class runs, and UpdateInputParametersDefaults reads both when it chooses the speed
 * default.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using MiviNor.Common.Core;
using MiviNor.Common.DrateDex.Property;
using MiviNor.DataContracts;
using MiviNor.DataContracts.FeedAndSpeed;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.FeedAndSpeed;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Pub;
using MiviNor.Interface;

namespace MiviNor.Data.FeedAndSpeed.ZALVERO
{
  public class ZALVEROFeedAndSpeedIndexableModel : FeedAndSpeedIndexableModel
  {
    /// <summary>
    /// Holds the speed default chosen from the machining style, captured before the dry-machining
    /// override replaces Speed.Default.
    /// </summary>
    private decimal _speedDefault;

    public ZALVEROFeedAndSpeedIndexableModel(IToolAssembly assembly, Units unit, IFeedAndSpeedHelper feedAndSpeedHelper)
      : base(assembly, unit, feedAndSpeedHelper)
    {
    }

    /// <summary>
    /// The base initializer runs first, then the milling fields are overwritten. Cut depths are
    /// given as absolute values, not percentages, the radial cut starts at zero, and a missing
    /// PowerKc becomes 0.
    /// </summary>
    protected override IFeedAndSpeedCalculationInput GetFeedAndSpeedCalculationInput()
    {
      IFeedAndSpeedCalculationInputForMilling calculationInput = new FeedAndSpeedCalculationInputForMilling();
      InitializeFeedAndSpeedCalculationInput(calculationInput);
      calculationInput.NumberOfCuttingEdges = _numberOfFlutes;
      calculationInput.CuttingDiameter = CuttingDiameter;
      calculationInput.CuttingSpeed = Speed.Value;
      calculationInput.Feed = Feed.Value;
      calculationInput.AxialDepthOfCut = AxialDepthOfCut.Value;
      calculationInput.RadialDepthOfCut = RadialWidthOfCut.Value;
      calculationInput.PowerKc = PowerKc.GetValueOrDefault();
      calculationInput.AxialCutDepthIsPercent = false;
      calculationInput.RadialCutDepthIsPercent = false;
      calculationInput.StartRadialCutDepth = 0.0M;
      calculationInput.DryMachiningCoolant = DryMachiningCoolant;
      return calculationInput;
    }

    public override void SetDefaultParameters(IFeedAndSpeedDefaults defaults)
    {
      if (defaults == null || defaults.ObjectPropertyValues == null)
        return;
      IEnumerable<IObjectPropertyValueExtended> objectPropertyValues = defaults.ObjectPropertyValues.Cast<IObjectPropertyValueExtended>().ToList<IObjectPropertyValueExtended>();
      // Because && binds tighter than ||, the coolant is read for a Tool load with no saved data
      // or for any AddTool load; other loads keep the current coolant.
      if (LoadType == FeedsAndSpeedsLoadType.Tool && !HasSavedData || LoadType == FeedsAndSpeedsLoadType.AddTool)
      {
        decimal propertyColumnName = GetDecimalValueByPropertyColumnName(FixedProperties.Coolant, objectPropertyValues);
        // The coolant is stored as a decimal column, so it is formatted with the invariant culture
        // and parsed to the enum, with Coolant.None passed as the fallback.
        DryMachiningCoolant = CommonParseUtil.EnumFromString(propertyColumnName.ToString(CultureInfo.InvariantCulture), ArgumentNames.Coolant, Coolant.None);
      }
      IsDryMachiningAvailable = defaults.IsDryMachiningAvailable;
      base.SetDefaultParameters(defaults);
    }

    public override void RestorePersistedDefaults(
      IFeedAndSpeedCalculationInput savedData)
    {
      // Only milling inputs carry a coolant; any other input returns here without calling the base
      // restore.
      if (!(savedData is IFeedAndSpeedCalculationInputForMilling calculationInputForMilling))
        return;
      DryMachiningCoolant = calculationInputForMilling.DryMachiningCoolant;
      base.RestorePersistedDefaults(savedData);
    }

    public override void UpdateInputParametersDefaults(IFeedAndSpeedInfo info)
    {
      if (info == null)
        return;
      List<IObjectPropertyValueExtended> list = info.ObjectPropertyValues.Cast<IObjectPropertyValueExtended>().ToList<IObjectPropertyValueExtended>();
      CuttingDiameter = GetDecimalValueByPropertyColumnName(FixedProperties.CuttingDiameter, list);
      // The effective cutting edge count becomes the flute count used in the calculation input.
      _numberOfFlutes = Convert.ToInt16(GetDecimalValueByPropertyColumnName(FixedProperties.NoOfEffectiveCuttingEdge, list));
      IFeedAndSpeedDefaults defaults = GetDefaults();
      switch (defaults.DefaultCuttingSpeedMachiningStyle)
      {
        case MachiningStyle.Light:
          SpeedRecommendation = FeedsAndSpeedsRecommendation.Light;
          Speed.Default = GetFeedSpeedInfoValue(list, FixedProperties.CuttingSpeedLight);
          break;
        case MachiningStyle.General:
          SpeedRecommendation = FeedsAndSpeedsRecommendation.General;
          Speed.Default = GetFeedSpeedInfoValue(list, FixedProperties.CuttingSpeedGeneral);
          break;
        case MachiningStyle.Heavy:
          SpeedRecommendation = FeedsAndSpeedsRecommendation.Heavy;
          Speed.Default = GetFeedSpeedInfoValue(list, FixedProperties.CuttingSpeedHeavy);
          break;
      }
      _speedDefault = Speed.Default;
      // When dry machining is offered, the style choice is replaced: Dry coolant gives the Light
      // speed entry and any other coolant gives the General one. For example, a Heavy style with
      // Dry coolant ends with the Light speed as its default.
      if (IsDryMachiningAvailable)
        Speed.Default = DryMachiningCoolant == Coolant.Dry ? GetFeedSpeedInfoValue(list, FixedProperties.CuttingSpeedLight) : GetFeedSpeedInfoValue(list, FixedProperties.CuttingSpeedGeneral);
      switch (defaults.DefaultFeedPerToothMachiningStyle)
      {
        case MachiningStyle.Light:
          FeedRecommendation = FeedsAndSpeedsRecommendation.Light;
          Feed.Default = GetFeedSpeedInfoValue(list, FixedProperties.FeedPerToothLight);
          break;
        case MachiningStyle.General:
          FeedRecommendation = FeedsAndSpeedsRecommendation.General;
          Feed.Default = GetFeedSpeedInfoValue(list, FixedProperties.FeedPerToothGeneral);
          break;
        case MachiningStyle.Heavy:
          FeedRecommendation = FeedsAndSpeedsRecommendation.Heavy;
          Feed.Default = GetFeedSpeedInfoValue(list, FixedProperties.FeedPerToothHeavy);
          break;
      }
      // Values are reset to the new defaults only for a Tool load without saved data or for an
      // AddTool load, the same condition SetDefaultParameters uses for the coolant. In other cases
      // the existing values stay.
      if (LoadType == FeedsAndSpeedsLoadType.Tool)
      {
        if (HasSavedData)
          return;
        Feed.Value = Feed.Default;
        Speed.Value = Speed.Default;
      }
      else
      {
        if (LoadType != FeedsAndSpeedsLoadType.AddTool)
          return;
        Feed.Value = Feed.Default;
        Speed.Value = Speed.Default;
      }
    }
  }
}
