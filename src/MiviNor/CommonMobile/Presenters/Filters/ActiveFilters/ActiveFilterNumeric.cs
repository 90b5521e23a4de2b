/*
 * Display form of an active numeric filter, shown simply as the filter label captured at
 * construction.
 */
using MiviNor.Interface.ApplicationData;

namespace MiviNor.CommonMobile.Presenters.Filters.ActiveFilters
{
    public class ActiveFilterNumeric : ActiveFilterBase
    {
        public string Text { get; internal set; }

        public ActiveFilterNumeric(IFilterBase filter) : base(filter)
        {
            Text = filter.Label;
        }

        public override string ToString()
        {
            return Text;
        }
    }
}
