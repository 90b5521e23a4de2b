/*
 * Rebuilds the indexable-drill result properties from a property list, either by reading the
 * recommended feed and speed entries or by writing the current feed and speed back into the
 * results.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using MiviNor.Common.Core;
using MiviNor.Common.DrateDex.Property;
using MiviNor.DataContracts.FeedAndSpeed;
using MiviNor.Interface;
using MiviNor.Enumerations.Constants;

namespace MiviNor.Data.FeedAndSpeed.ZALVERO
{
  public class ZALVEROFeedAndSpeedIndexableDrillModel : FeedAndSpeedIndexableDrillModel
  {
    public ZALVEROFeedAndSpeedIndexableDrillModel(
      IToolAssembly assembly,
      Units units,
      IFeedAndSpeedHelper feedAndSpeedHelper)
      : base(assembly, units, feedAndSpeedHelper)
    {
    }

    /// <summary>
    /// With isDefault, the feed comes from the feed-per-revolution (Advance) entry and the speed
    /// from the cutting-speed entry for the current recommendations, and their user input text
    /// becomes the titles. Otherwise, the current Feed and Speed values are written into the
    /// Advance and Speed results. The derived results below are set in both cases.
    /// </summary>
    public override void RebuildResultsFromData(
      IEnumerable<IObjectPropertyValueExtended> props,
      bool isDefault)
    {
      List<IObjectPropertyValueExtended> list = new List<IObjectPropertyValueExtended>(props);
      if (isDefault)
      {
        string recommendationResultName1 = FeedAndSpeedHelper.GetFeedPerRevolutionEntryByRecommendation(_feedRecommendation);
        string recommendationResultName2 = FeedAndSpeedHelper.GetSpeedEntryByRecommendation(_speedRecommendation);
        SetFeedResultProperty(recommendationResultName1, list);
        SetFeedResultProperty(recommendationResultName2, list);
        Feed.Title = GetUserInputText(list, recommendationResultName1);
        Speed.Title = GetUserInputText(list, recommendationResultName2);
      }
      else
      {
        UpdateFeedResultValue("Advance", Feed.Value);
        UpdateFeedResultValue("Speed", Speed.Value);
      }
      SetFeedResultProperty(FixedProperties.SpindleSpeedDefault, list);
      SetFeedResultProperty(FixedProperties.PenetrationRateDefault, list);
      SetFeedResultProperty(FixedProperties.MRRDefault, list);
      SetFeedResultProperty(FixedProperties.AvgChipThickness, list);
      SetFeedResultProperty("PowerAtTool", list);
      SetFeedResultProperty("TorqueAtTool", list);
    }
  }
}
