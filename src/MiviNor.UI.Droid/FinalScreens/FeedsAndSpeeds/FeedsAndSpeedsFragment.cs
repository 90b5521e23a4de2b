using System.Threading.Tasks;
using Android.OS;
using MiviNor.Client.Infrastructure.ViewModels.Feeds;
using MiviNor.CommonMobile.Presenters.FeedsAndSpeeds;
using MiviNor.Data.FeedAndSpeed;
using MiviNor.Interface;

namespace MiviNor.UI.Droid.FinalScreens.FeedsAndSpeeds
{
    /// <summary>
    /// Contains code used to show feeds and speed screens, when the input takes the form of ranges.
    /// </summary>
    public abstract class FeedsAndSpeedsFragment<T, TVm, TF> : FeedsAndSpeedsFragmentBase<T, TVm, TF> 
        where T : FeedsAndSpeedsPresenterBase.ModelBase<TVm, TF>
        where TVm : FeedsSpeedsViewModel<TF>
        where TF : class, IFeedsAndSpeedsDataModel
    {
        #region Constructors and Destructors
        protected FeedsAndSpeedsFragment(Task<T> modelTask) : base(modelTask)
        {
        }
        #endregion

        #region protected Methods
        /// <summary>
        /// Initializes the user controls for receiving the input from the user. This method is only
        /// called when the method's input does not have predefined options.
        /// </summary>
        /// <param name="model">The model.</param>
        protected override void InitializeParameters(T model)
        {
            //Speed
            var speedRangeUi = new FeedsAndSpeedsRange(Activity);
            speedRangeUi.Initialize(GetSpeedRange(model.ViewModel), GetSpeedFormat(model), model.ViewModel);
            ParametersContainer.AddView(speedRangeUi);

            //Feed
            var feedRangeUi = new FeedsAndSpeedsRange(Activity);
            feedRangeUi.Initialize(GetFeedRange(model.ViewModel), GetFeedFormat(model), model.ViewModel);
            ParametersContainer.AddView(feedRangeUi);

            //Initialize suspendable views
            SuspendableViews.Clear();
            SuspendableViews.Add(speedRangeUi);
            SuspendableViews.Add(feedRangeUi);
        }

        /// <summary>
        /// Gets the speed range.
        /// </summary>
        /// <param name="model">The model.</param>
        protected abstract IFeedAndSpeedRange GetSpeedRange(TVm model);

        /// <summary>
        /// Gets the feed range.
        /// </summary>
        /// <param name="model">The model.</param>
        protected abstract IFeedAndSpeedRange GetFeedRange(TVm model);

        /// <summary>
        /// Gets the speed format text, i.e. "V ({0}) : m/min".
        /// </summary>
        /// <param name="model">The model.</param>
        protected abstract string GetSpeedFormat(T model);
        
        /// <summary>
        /// Gets the feed format text, i.e. "fz ({0}) : mm".
        /// </summary>
        /// <param name="model">The model.</param>
        protected abstract string GetFeedFormat(T model);
        #endregion
    }
}
