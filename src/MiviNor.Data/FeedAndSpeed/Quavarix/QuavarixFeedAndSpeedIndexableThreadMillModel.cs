using MiviNor.Data.FeedAndSpeed.Talrodex;
using MiviNor.Enumerations.Constants;
using MiviNor.Interface;

namespace MiviNor.Data.FeedAndSpeed.Quavarix
{
    /// <summary>
    /// Talrodex indexable thread mill behaviour, except that the feed input is forced visible.
    /// </summary>
    public class QuavarixFeedAndSpeedIndexableThreadMillModel : TalrodexFeedAndSpeedIndexableThreadMillModel
    {
        public QuavarixFeedAndSpeedIndexableThreadMillModel(IToolAssembly assembly, Units unit, IFeedAndSpeedHelper feedAndSpeedHelper) : base(assembly, unit, feedAndSpeedHelper)
        {
            if (Feed != null)
            {
                Feed.IsVisibleOverride = true;
            }
        }
    }
}
