/*
 * Talrodex turning model with the feed input forced visible. After each base rebuild of results,
 * it sets rows for material removal rate, average chip thickness and power at the tool. An update
 * of data results is always followed by a non-default rebuild.
 */
using MiviNor.Common.DrateDex.Property;
using MiviNor.Data.FeedAndSpeed.Talrodex;
using MiviNor.DataContractsInterface.FeedAndSpeed;
using MiviNor.Enumerations.Constants;
using MiviNor.Interface;
using System.Collections.Generic;
using System.Linq;

namespace MiviNor.Data.FeedAndSpeed.Quavarix
{
    public class QuavarixFeedAndSpeedTurningModel : TalrodexFeedAndSpeedTurningModel
    {

        public QuavarixFeedAndSpeedTurningModel(IToolAssembly assembly, Units unit, IFeedAndSpeedHelper feedAndSpeedHelper) : base(assembly, unit, feedAndSpeedHelper)
        {
            if (Feed != null)
            {
                Feed.IsVisibleOverride = true;
            }
        }

        public override void UpdateDataResults(IFeedAndSpeedInfo information)
        {
            // After the base update, the results are rebuilt as non-default from the new property
            // values, which also sets the three extra rows.
            base.UpdateDataResults(information);

            var props = information.ObjectPropertyValues.Cast<IObjectPropertyValueExtended>().ToList();
            RebuildResultsFromData(props, false);

        }

        public override void RebuildResultsFromData(IEnumerable<IObjectPropertyValueExtended> props, bool isDefault)
        {
            // The base rows come first, and the three extra rows are then set from the same
            // values.
            base.RebuildResultsFromData(props, isDefault);

            var datas = new List<IObjectPropertyValueExtended>(props);
            SetFeedResultProperty(FixedProperties.MRRDefault, datas);
            SetFeedResultProperty(FixedProperties.AvgChipThickness, datas);
            SetFeedResultProperty("PowerAtTool", datas);
        }

    }
}
