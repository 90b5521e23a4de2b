/*
 * Chooses and builds the feed-and-speed data model for a tool assembly, and supplies the property
 * names those models read their results from. GetFeedAndSpeedDataModel maps the calculation info's
 * product group, and for grooving its sub group, to a model. It passes this helper into each model
 * so the model can call back into the Get...EntryByRecommendation methods, which turn a Light,
 * General or Heavy recommendation into a property column name. The material strategy is built
 * lazily from the constructor's assembly, and the dry-coolant method rewrites a speed range's
 * value and default in place.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using MiviNor.Common.Core;
using MiviNor.Common.DrateDex.Property;
using MiviNor.DataContracts;
using MiviNor.DataContractsInterface.FeedAndSpeed;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Pub;
using MiviNor.Interface;

namespace MiviNor.Data.FeedAndSpeed.ZALVERO
{
  /// <summary>
  /// Keeps the constructor's assembly only for the material strategy; the data models are built
  /// from the assembly passed to each GetFeedAndSpeedDataModel call.
  /// </summary>
  public class ZALVEROFeedAndSpeedHelper : IFeedAndSpeedHelper
  {
    private IFeedAndSpeedMaterialStrategy _materialStrategy;
    private IFeedAndSpeedImageStrategy _imageStrategy;
    private readonly IToolAssembly _toolAssembly;

    public int FeedDecimalPlacesInch => 5;

    public int FeedDecimalPlacesMetric => 4;

    /// <summary>
    /// Created on the first read from the constructor's assembly; later reads return that same
    /// instance.
    /// </summary>
    public IFeedAndSpeedMaterialStrategy MaterialStrategy
    {
      get
      {
        if (_materialStrategy == null)
          _materialStrategy = new ZALVEROFeedAndSpeedMaterialStrategy(_toolAssembly);
        return _materialStrategy;
      }
    }

    public IFeedAndSpeedImageStrategy ImageStrategy => _imageStrategy;

    public ZALVEROFeedAndSpeedHelper(IToolAssembly toolAssembly)
    {
      _toolAssembly = toolAssembly;
    }

    /// <summary>
    /// True for any product group other than None. With group None, only the Grooving sub group
    /// counts, which matches the one None case that GetFeedAndSpeedDataModel can build a model for.
    /// </summary>
    public bool IsValidProductType(IFeedAndSpeedCalculationInfo info, List<Brand> brands)
    {
      if (info.FeedAndSpeedType != ProductGroup.None)
        return true;
      return info.FeedAndSpeedSubType == ProductSubGroup.Grooving;
    }

    public virtual IFeedsAndSpeedsDataModel GetFeedAndSpeedDataModel(IToolAssembly assembly, IFeedAndSpeedCalculationInfo calculationInfo)
    {
      if (assembly == null || calculationInfo == null)
        return null;
      // The unit system comes from the preferences of the job owner's owner, reached through the
      // assembly's info chain, and every model below is built in that unit.
      var baseUnit = assembly.Info.JobOwner.Info.Owner.Preferences.BaseUnit;
      var brand = assembly.Info.Brands.FirstOrDefault();

      // Each listed group maps to one model built with this helper, and Turning and
      // None-with-Grooving share CreateTurningModel. Any group without a case, or None with
      // another sub group, falls through to the null return.
      switch (calculationInfo.FeedAndSpeedType)
      {
        case ProductGroup.Drill:
          return new ZALVEROFeedAndSpeedDrillModel(assembly, baseUnit, this);

        case ProductGroup.IndexableDrill:
          return new ZALVEROFeedAndSpeedIndexableDrillModel(assembly, baseUnit, this);

        case ProductGroup.EndMill:
          return new ZALVEROFeedAndSpeedEndMillModel(assembly, baseUnit, this);

        case ProductGroup.IndexableMilling:
          return new ZALVEROFeedAndSpeedIndexableModel(assembly, baseUnit, this);

        case ProductGroup.Turning:
          return CreateTurningModel(assembly, calculationInfo, baseUnit);

        case ProductGroup.IndexableThreadMill:
          return new ZALVEROFeedAndSpeedIndexableThreadMillModel(assembly, baseUnit, this);

        case ProductGroup.RadialThreading:
          return new ZALVEROFeedAndSpeedThreadingModel(assembly, baseUnit, this);

        case ProductGroup.None:
          if (calculationInfo.FeedAndSpeedSubType == ProductSubGroup.Grooving)
          {
            return CreateTurningModel(assembly, calculationInfo, baseUnit);
          }

          break;
      }

      return null;
    }

    /// <summary>
    /// Chooses by sub group only: Grooving gives the grooving model and any other sub group gives
    /// the turning model, so a Turning group with a Grooving sub group also gets the grooving
    /// model.
    /// </summary>
    protected IFeedsAndSpeedsDataModel CreateTurningModel(
      IToolAssembly assembly,
      IFeedAndSpeedCalculationInfo calculationInfo,
      Units unit)
    {
      return calculationInfo.FeedAndSpeedSubType == ProductSubGroup.Grooving 
        ? new ZALVEROFeedAndSpeedGroovingModel(assembly, unit, this) 
        : new ZALVEROFeedAndSpeedTurningModel(assembly, unit, this);
    }

    /// <summary>
    /// Maps a recommendation to a cutting-speed property name. Any value other than Light, General
    /// or Heavy leaves the result as an empty string, and the feed methods below follow the same
    /// pattern.
    /// </summary>
    public string GetSpeedEntryByRecommendation(FeedsAndSpeedsRecommendation recommendation)
    {
      string empty = string.Empty;
      switch (recommendation)
      {
        case FeedsAndSpeedsRecommendation.Light:
          empty = FixedProperties.CuttingSpeedLight;
          break;
        case FeedsAndSpeedsRecommendation.General:
          empty = FixedProperties.CuttingSpeedGeneral;
          break;
        case FeedsAndSpeedsRecommendation.Heavy:
          empty = FixedProperties.CuttingSpeedHeavy;
          break;
      }
      return empty;
    }

    /// <summary>
    /// Light, General and Heavy map to the minimum, default and maximum feed-rate entries
    /// respectively.
    /// </summary>
    public string GetFeedEntryByRecommendation(FeedsAndSpeedsRecommendation recommendation)
    {
      string empty = string.Empty;
      switch (recommendation)
      {
        case FeedsAndSpeedsRecommendation.Light:
          empty = FixedProperties.FeedRateMin;
          break;
        case FeedsAndSpeedsRecommendation.General:
          empty = FixedProperties.FeedRateDefault;
          break;
        case FeedsAndSpeedsRecommendation.Heavy:
          empty = FixedProperties.FeedRateMax;
          break;
      }
      return empty;
    }

    public string GetFeedPerRevolutionEntryByRecommendation(FeedsAndSpeedsRecommendation recommendation)
    {
      string empty = string.Empty;
      switch (recommendation)
      {
        case FeedsAndSpeedsRecommendation.Light:
          empty = FixedProperties.AdvanceLight;
          break;
        case FeedsAndSpeedsRecommendation.General:
          empty = FixedProperties.AdvanceGeneral;
          break;
        case FeedsAndSpeedsRecommendation.Heavy:
          empty = FixedProperties.AdvanceHeavy;
          break;
      }
      return empty;
    }

    public string GetFeedPerToothEntryByRecommendation(FeedsAndSpeedsRecommendation recommendation)
    {
      string empty = string.Empty;
      switch (recommendation)
      {
        case FeedsAndSpeedsRecommendation.Light:
          empty = FixedProperties.FeedPerToothLight;
          break;
        case FeedsAndSpeedsRecommendation.General:
          empty = FixedProperties.FeedPerToothGeneral;
          break;
        case FeedsAndSpeedsRecommendation.Heavy:
          empty = FixedProperties.FeedPerToothHeavy;
          break;
      }
      return empty;
    }

    /// <summary>
    /// Returns the same Advance entries as GetFeedPerRevolutionEntryByRecommendation for each
    /// recommendation.
    /// </summary>
    public string GetIndexableDrillFeedEntryByRecommendation(FeedsAndSpeedsRecommendation recommendation)
    {
      string empty = string.Empty;
      switch (recommendation)
      {
        case FeedsAndSpeedsRecommendation.Light:
          empty = FixedProperties.AdvanceLight;
          break;
        case FeedsAndSpeedsRecommendation.General:
          empty = FixedProperties.AdvanceGeneral;
          break;
        case FeedsAndSpeedsRecommendation.Heavy:
          empty = FixedProperties.AdvanceHeavy;
          break;
      }
      return empty;
    }

    /// <summary>
    /// Changes the given range in place. With Dry coolant, both Value and Default drop to the
    /// range's Minimum; otherwise both become speedDefault. For example, Minimum 80 and
    /// speedDefault 120 give 80 with Dry and 120 with any other coolant.
    /// </summary>
    public void UpdateSpeedRecommendationBasedOnDryMachining(IFeedAndSpeedRange speed, Coolant dryMachiningCoolant, decimal speedDefault)
    {
      if (dryMachiningCoolant == Coolant.Dry)
      {
        speed.Value = speed.Minimum;
        speed.Default = speed.Minimum;
      }
      else
      {
        speed.Value = speedDefault;
        speed.Default = speedDefault;
      }
    }
  }
}
