namespace MiviNor.Data.FeedAndSpeed.Quavarix
{
    using System.Collections.Generic;
    using System.Linq;
    using Common.DrateDex;
    using Common.DrateDex.Property;
    using DataContracts.FeedAndSpeed;
    using Enumerations;
    using Enumerations.Constants;
    using Constants = Enumerations.Constants;
    using Interface;

    /// <summary>
    /// Drill model for Feeds And Speeds
    /// </summary>
    public class QuavarixFeedAndSpeedDrillModel : FeedAndSpeedDrillModel                                              
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="QuavarixFeedAndSpeedDrillModel"/> class.
        /// </summary>
        /// <param name="assembly">The assembly being used to generate the webservice input</param>
        /// <param name="unit">The unit to generate</param>
        /// <param name="feedAndSpeedHelper">The instance that will be used to obtain the IFeedAndSpeedHelper</param>
        public QuavarixFeedAndSpeedDrillModel(IToolAssembly assembly, Constants.Units unit, IFeedAndSpeedHelper feedAndSpeedHelper) :
            base(assembly, unit, feedAndSpeedHelper)
        {
            // This tool maker always shows the feed input for drills.
            if (Feed != null)
            {
                Feed.IsVisibleOverride = true;
            }
        }

        /// <summary>
        /// Rebuilds the results from persisted data.
        /// </summary>
        /// <param name="props">The properties.</param>
        /// <param name="isDefault">if set to <c>true</c> [is default].</param>
        public override void RebuildResultsFromData(IEnumerable<IObjectPropertyValueExtended> props, bool isDefault)
        {
            var properties = new List<IObjectPropertyValueExtended>(props);
            if (isDefault)
            {
                // The helper maps the recommendations to entry names; in the default case these
                // entries become the result properties and input titles.
                var feedEntry = FeedAndSpeedHelper.GetFeedPerRevolutionEntryByRecommendation(_feedRecommendation);
                var speedEntry = FeedAndSpeedHelper.GetSpeedEntryByRecommendation(_speedRecommendation);
                
                SetFeedResultProperty(feedEntry, properties);
                SetFeedResultProperty(speedEntry, properties);

                Feed.Title = GetUserInputText(properties, feedEntry);
                Speed.Title = GetUserInputText(properties, speedEntry);
            }
            else
            {
                //Update the FeedAndSpeed result values based on user selected value
                UpdateFeedResultValue("Advance", Feed.Value);
                UpdateFeedResultValue("Speed", Speed.Value);
            }


            // Besides the base results, drills also report penetration rate, chip thickness, power
            // and torque at the tool.
            SetFeedResultProperty(FixedProperties.SpindleSpeedDefault, properties);
            SetFeedResultProperty(FixedProperties.PenetrationRateDefault, properties);
            SetFeedResultProperty(FixedProperties.MRRDefault, properties);
            SetFeedResultProperty(FixedProperties.AvgChipThickness, properties);
            SetFeedResultProperty("PowerAtTool", properties);
            SetFeedResultProperty("TorqueAtTool", properties);
        }
    }
}
