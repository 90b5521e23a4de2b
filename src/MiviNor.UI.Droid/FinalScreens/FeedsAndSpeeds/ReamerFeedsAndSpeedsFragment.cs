/*
 * Supplies reamer data to the shared FeedsAndSpeedsFragment base through four overrides. They
 * return the view model's Speed and Feed ranges and the presenter model's starting speed and feed
 * formats. No layout is built here.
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
    /// Reamer feeds and speeds fragment
    /// </summary>
    public class ReamerFeedsAndSpeedsFragment : FeedsAndSpeedsFragment<ReamerFeedsAndSpeedsPresenter.Model, ReamerFeedsSpeedsViewModel, IFeedAndSpeedReamerModel>
    {
        public ReamerFeedsAndSpeedsFragment(Task<ReamerFeedsAndSpeedsPresenter.Model> modelTask) : base(modelTask) { }

        /// <summary>
        /// The range is returned directly, without a copy or check, from the view model the base
        /// passes in.
        /// </summary>
        protected override IFeedAndSpeedRange GetSpeedRange(ReamerFeedsSpeedsViewModel model)
        {
            return model.Speed;
        }

        protected override IFeedAndSpeedRange GetFeedRange(ReamerFeedsSpeedsViewModel model)
        {
            return model.Feed;
        }

        /// <summary>
        /// Both formats are read from the presenter model, the source the other fragments pass to
        /// FeedsAndSpeedsRange.Initialize.
        /// </summary>
        protected override String GetSpeedFormat(ReamerFeedsAndSpeedsPresenter.Model model)
        {
            return model.StartingSpeedFormat;
        }

        protected override String GetFeedFormat(ReamerFeedsAndSpeedsPresenter.Model model)
        {
            return model.StartingFeedFormat;
        }
    }
}
