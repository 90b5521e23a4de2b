/*
 * Extends the Talrodex grooving model in two ways. The constructor forces the feed input visible.
 * Each rebuild of results runs the base rebuild first, then sets rows for material removal rate,
 * average chip thickness and power at the tool from the same property values.
 */
using MiviNor.Common.DrateDex.Property;
using MiviNor.Data.FeedAndSpeed.Talrodex;
using MiviNor.Enumerations.Constants;
using MiviNor.Interface;
using System.Collections.Generic;

namespace MiviNor.Data.FeedAndSpeed.Quavarix
{
    /// <summary>
    /// Grooving model that reuses the Talrodex grooving behaviour and adds extra result rows, keeping
    /// the feed input visible.
    /// </summary>
    public class QuavarixFeedAndSpeedGroovingModel : TalrodexFeedAndSpeedGroovingModel
    {
        public QuavarixFeedAndSpeedGroovingModel(IToolAssembly assembly, Units unit, IFeedAndSpeedHelper feedAndSpeedHelper) : base(assembly, unit, feedAndSpeedHelper)
        {
            // Feed can still be null after the base constructor runs, so the override is guarded.
            if (Feed != null)
            {
                Feed.IsVisibleOverride = true;
            }
        }

        public override void RebuildResultsFromData(IEnumerable<IObjectPropertyValueExtended> props, bool isDefault)
        {
            base.RebuildResultsFromData(props, isDefault);

            // The extra rows are set after the base rows, from a list copied from props once, so
            // all three lookups read the same values.
            var datas = new List<IObjectPropertyValueExtended>(props);
            SetFeedResultProperty(FixedProperties.MRRDefault, datas);
            SetFeedResultProperty(FixedProperties.AvgChipThickness, datas);
            SetFeedResultProperty("PowerAtTool", datas);
        }
    }
}
