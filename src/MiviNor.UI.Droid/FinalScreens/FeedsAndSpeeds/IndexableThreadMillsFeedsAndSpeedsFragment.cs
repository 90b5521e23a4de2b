/*
 * Gives the shared FeedsAndSpeedsFragment base the thread mill data it needs through four
 * overrides. These return the speed and feed ranges from the view model and their starting formats
 * from the presenter model. The class builds no layout itself.
 */
using System;
using System.Threading.Tasks;
using MiviNor.Client.Infrastructure.ViewModels.Feeds;
using MiviNor.CommonMobile.Presenters.FeedsAndSpeeds;
using MiviNor.Data.FeedAndSpeed;
using MiviNor.Interface;

namespace MiviNor.UI.Droid.FinalScreens.FeedsAndSpeeds
{
    /// <summary>
    /// Indexable Thread Mills feeds and speeds fragment
    /// </summary>
    public class IndexableThreadMillsFeedsAndSpeedsFragment : FeedsAndSpeedsFragment<IndexableThreadMillFeedsAndSpeedsPresenter.Model, IndexableThreadMillFeedsSpeedsViewModel, IFeedAndSpeedIndexableThreadMillModel>
    {
        public IndexableThreadMillsFeedsAndSpeedsFragment(Task<IndexableThreadMillFeedsAndSpeedsPresenter.Model> modelTask) : base(modelTask) { }

        /// <summary>
        /// Returns the view model's Speed range as is; GetFeedRange below does the same for Feed.
        /// </summary>
        protected override IFeedAndSpeedRange GetSpeedRange(IndexableThreadMillFeedsSpeedsViewModel model)
        {
            return model.Speed;
        }

        protected override IFeedAndSpeedRange GetFeedRange(IndexableThreadMillFeedsSpeedsViewModel model)
        {
            return model.Feed;
        }

        /// <summary>
        /// The format strings come from the presenter model, not from the view model.
        /// </summary>
        protected override String GetSpeedFormat(IndexableThreadMillFeedsAndSpeedsPresenter.Model model)
        {
            return model.StartingSpeedFormat;
        }

        protected override String GetFeedFormat(IndexableThreadMillFeedsAndSpeedsPresenter.Model model)
        {
            return model.StartingFeedFormat;
        }
    }
}
