using MiviNor.CommonMobile.Presenters.Filters.ActiveFilters;

namespace MiviNor.MobilePresenters.Presenters.Filters.ActiveFilters
{
    /// <summary>
    /// Chip for the quick-search text; it has no filter behind it, so removing it clears the text.
    /// </summary>
    public class ActiveFilterQuickSearch : ActiveFilterBase
    {
        public string Text { get; set; }

        public ActiveFilterQuickSearch(string text) : base(null)
        {
            Text = text;
        }

        public override void RemoveFilter()
        {
            Text = null;

            if (RaiseEvents)
            {
                RaiseApplyFilters();
            }
        }

        public override string ToString()
        {
            return Text;
        }
    }
}
