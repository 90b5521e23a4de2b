/*
 * Indexable drill model that forces the feed input visible and rebuilds its result rows from the
 * calculation's property values. On a default rebuild, the feed per revolution and speed rows are
 * picked by the current recommendations, and the input titles come from those same rows. Otherwise
 * the user's feed and speed are written into the Advance and Speed rows. Both paths then set the
 * spindle speed, penetration rate, material removal rate, chip thickness, power and torque rows.
 */
using MiviNor.DataContractsInterface.FeedAndSpeed;
using MiviNor.Enumerations.Constants;
using MiviNor.Interface;
using System.Collections.Generic;
using MiviNor.Enumerations.Pub;
using System.Collections;
using MiviNor.Common.DrateDex.Property;

namespace MiviNor.Data.FeedAndSpeed.Quavarix
{
    public class QuavarixFeedAndSpeedIndexableDrillModel : FeedAndSpeedIndexableDrillModel
    {
        public QuavarixFeedAndSpeedIndexableDrillModel(IToolAssembly assembly, Units units, IFeedAndSpeedHelper feedAndSpeedHelper) : base(assembly, units, feedAndSpeedHelper)
        {
            if (Feed != null)
            {
                Feed.IsVisibleOverride = true;
            }
        }

        public override void RebuildResultsFromData(IEnumerable<IObjectPropertyValueExtended> props, bool isDefault)
        {
            var datas = new List<IObjectPropertyValueExtended>(props);
            if (isDefault)
            {
                // The helper turns each recommendation into a row key, and the same key selects
                // both the result row and the title of the matching input.
                var feedKey = FeedAndSpeedHelper.GetFeedPerRevolutionEntryByRecommendation(_feedRecommendation);
                var speedKey = FeedAndSpeedHelper.GetSpeedEntryByRecommendation(_speedRecommendation);

                SetFeedResultProperty(feedKey, datas);
                SetFeedResultProperty(speedKey, datas);

                Feed.Title = GetUserInputText(datas, feedKey);
                Speed.Title = GetUserInputText(datas, speedKey);
            }
            else
            {
                // On a non-default rebuild, the values the user entered replace the looked-up
                // results in these two rows.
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
