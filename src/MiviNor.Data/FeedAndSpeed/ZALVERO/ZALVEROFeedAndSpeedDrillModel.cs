/*
 * Drill model that rebuilds its result rows from the calculation's property values. A default
 * rebuild looks up the speed and per-revolution feed rows for the current recommendations and
 * titles the inputs from those rows. A non-default rebuild writes the user's feed into the Advance
 * row and the user's speed into the Speed row. Both paths then set the spindle speed, penetration
 * rate, material removal rate, chip thickness, power and torque rows.
 */
using MiviNor.DataContractsInterface.FeedAndSpeed;
using MiviNor.Enumerations.Constants;
using MiviNor.Interface;
using System.Collections.Generic;
using MiviNor.Enumerations.Pub;
using System.Collections;
using MiviNor.Common.DrateDex.Property;

namespace MiviNor.Data.FeedAndSpeed.ZALVERO
{
    /// <summary>
    /// ZALVERO drill model with per-revolution feed, penetration rate and torque rows.
    /// </summary>
    public class ZALVEROFeedAndSpeedDrillModel : FeedAndSpeedDrillModel
    {
        public ZALVEROFeedAndSpeedDrillModel(IToolAssembly assembly, Units unit, IFeedAndSpeedHelper feedAndSpeedHelper) : base(assembly, unit, feedAndSpeedHelper)
        {
        }

        public override void RebuildResultsFromData(IEnumerable<IObjectPropertyValueExtended> props, bool isDefault)
        {
            // Props is copied into a list once, so every lookup below reads the same values even
            // if props is a lazily evaluated sequence.
            var datas = new List<IObjectPropertyValueExtended>(props);
            if (isDefault)
            {
                var speedKey = FeedAndSpeedHelper.GetSpeedEntryByRecommendation(_speedRecommendation);
                // Each recommendation becomes a row key through the helper, and the same key
                // selects both the result row and the title of its input.
                var feedKey = FeedAndSpeedHelper.GetFeedPerRevolutionEntryByRecommendation(_feedRecommendation);

                SetFeedResultProperty(speedKey, datas);
                SetFeedResultProperty(feedKey, datas);

                Feed.Title = GetUserInputText(datas, feedKey);
                Speed.Title = GetUserInputText(datas, speedKey);
            }
            else
            {
                UpdateFeedResultValue("Advance", Feed.Value);
                UpdateFeedResultValue("Speed", Speed.Value);
            }

            SetFeedResultProperty(FixedProperties.SpindleSpeedDefault, datas);
            SetFeedResultProperty(FixedProperties.PenetrationRateDefault, datas);
            SetFeedResultProperty(FixedProperties.MRRDefault, datas);
            SetFeedResultProperty(FixedProperties.AvgChipThickness, datas);
            SetFeedResultProperty("PowerAtTool", datas);
            SetFeedResultProperty("TorqueAtTool", datas);
        }
    }
}
