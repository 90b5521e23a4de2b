/*
 * Inflates the indexable mills parameter layout and initializes four range controls from it: axial
 * depth of cut, radial width of cut, speed and feed. Each range reads its value from the
 * presenter's view model and its format from the model. The ranges are registered in
 * SuspendableViews in that order. The layout is added to ParametersContainer only after all four
 * are set up.
 */
using Resources = MiviNor.UI.Droid.Resource;
using System.Threading.Tasks;
using Android.Graphics;
using Android.Widget;
using MiviNor.Client.Infrastructure.ViewModels.Feeds;
using MiviNor.CommonMobile.Presenters.FeedsAndSpeeds;
using MiviNor.Interface;
using MiviNor.UI.Droid.Infrastructure.Bindings;
using MiviNor.UI.Droid.Infrastructure.Bindings.Converters;
using Android.Views;

namespace MiviNor.UI.Droid.FinalScreens.FeedsAndSpeeds
{
    /// <summary>
    /// Indexable Mills feeds and speeds fragment
    /// </summary>
    public class IndexableMillsFeedsAndSpeedsFragment : FeedsAndSpeedsFragmentBase<IndexableMillFeedsAndSpeedsPresenter.Model, IndexableMillFeedsSpeedsViewModel, IFeedAndSpeedIndexableMillModel>
    {
        public IndexableMillsFeedsAndSpeedsFragment(Task<IndexableMillFeedsAndSpeedsPresenter.Model> modelTask) : base(modelTask) { }

        protected override void InitializeParameters(IndexableMillFeedsAndSpeedsPresenter.Model model)
        {
            var layout = View.Inflate(Activity, Resource.Layout.indexable_mills_feeds_and_speeds_fragment_parameters, null);

            // Clearing before the adds leaves exactly these four ranges in SuspendableViews.
            SuspendableViews.Clear();

            var axialDepthContainer = layout.FindViewById<FeedsAndSpeedsRange>(Resource.Id.axialDepthContainer);
            // The depth ranges take a fourth argument, a localized caption, which the speed and
            // feed ranges below omit.
            axialDepthContainer.Initialize(model.ViewModel.AxialDepthOfCut, model.AxialDepthFormat, model.ViewModel, Common.ClientLocalizableResources.Resource.AxialDepthOfCut);
            SuspendableViews.Add(axialDepthContainer);

            var radialDepthContainer = layout.FindViewById<FeedsAndSpeedsRange>(Resource.Id.radialDepthContainer);
            // Radial width uses its own RadialWidthFormat rather than the axial format.
            radialDepthContainer.Initialize(model.ViewModel.RadialWidthOfCut, model.RadialWidthFormat, model.ViewModel, Common.ClientLocalizableResources.Resource.RadialWidthOfCut);
            SuspendableViews.Add(radialDepthContainer);

            var speedContainer = layout.FindViewById<FeedsAndSpeedsRange>(Resource.Id.speedContainer);
            speedContainer.Initialize(model.ViewModel.Speed, model.StartingSpeedFormat, model.ViewModel);
            SuspendableViews.Add(speedContainer);

            var feedContainer = layout.FindViewById<FeedsAndSpeedsRange>(Resource.Id.feedContainer);
            feedContainer.Initialize(model.ViewModel.Feed, model.StartingFeedFormat, model.ViewModel);
            SuspendableViews.Add(feedContainer);

            ParametersContainer.AddView(layout);
        }
    }
}
