/*
 * Fills the rotating-boring feeds-and-speeds screen with its parameter panel. InitializeParameters
 * inflates a layout, labels it, binds a diameter editor and initializes depth, speed and feed
 * range controls from the presenter model, then adds the panel to ParametersContainer. The
 * inflated view is kept in a field because the BoringDiameter property searches it.
 */
using System.Threading.Tasks;

using Android.Widget;

using MiviNor.Client.Infrastructure.ViewModels.Feeds;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.CommonMobile.DalExtensions;
using MiviNor.CommonMobile.Presenters.FeedsAndSpeeds;
using MiviNor.UI.Droid.Infrastructure.Bindings.Converters;
using MiviNor.Interface;

namespace MiviNor.UI.Droid.FinalScreens.FeedsAndSpeeds
{
    public class RotatingBoringFeedsAndSpeedsFragment : FeedsAndSpeedsFragmentBase<RotatingBoringFeedsAndSpeedsPresenter.Model,
        RotatingBoringFeedsSpeedsViewModel, IFeedAndSpeedRotatingBoringModel>
    {
        private Android.Views.View _parametersView;

        /// <summary>
        /// Searches the stored panel on each access, so it fails with a NullReferenceException
        /// until InitializeParameters has assigned _parametersView.
        /// </summary>
        private EditText BoringDiameter
        {
            get { return _parametersView.FindViewById<EditText>(Resource.Id.feedsSpeedsRotatingBoringBoringDiameterEditor); }
        }

        public RotatingBoringFeedsAndSpeedsFragment(Task<RotatingBoringFeedsAndSpeedsPresenter.Model> rotatingBoringFeedViewModel) : base(rotatingBoringFeedViewModel)
        {
        }

        protected override void InitializeParameters(RotatingBoringFeedsAndSpeedsPresenter.Model model)
        {
            _parametersView = Android.Views.View.Inflate(Activity, Resource.Layout.FeedsAndSpeedsBoringParametersView, null);
            _parametersView
                .FindViewById<TextView>(Resource.Id.feedsSpeedsRotatingBoringBoringDiameterLabel).Text = Resource.BoringDiameter;

            // Binds the editor to the view model's WorkpieceDiameter through a decimal converter
            // built from the model's diameter format.
            ViewModelBinder.BindTextOnExit(BoringDiameter, viewModel => viewModel.WorkpieceDiameter, new EditTextConverter<decimal>(model.WorkpieceDiameterFormat.ToStringFormat()));

            FeedsAndSpeedsRange depthRange = _parametersView.FindViewById<FeedsAndSpeedsRange>(Resource.Id.feedsSpeedsRotatingBoringDepthRange);
            // Only the depth range is given a label resource; speed and feed are initialized
            // without one.
            depthRange.Initialize(model.ViewModel.DepthOfCut, model.DepthOfCutFormat, model.ViewModel, Resource.DepthOfCutAp);

            FeedsAndSpeedsRange speedRange = _parametersView.FindViewById<FeedsAndSpeedsRange>(Resource.Id.feedsSpeedsRotatingBoringSpeedRange);
            speedRange.Initialize(model.ViewModel.Speed, model.StartingSpeedFormat, model.ViewModel);

            FeedsAndSpeedsRange feedRange = _parametersView.FindViewById<FeedsAndSpeedsRange>(Resource.Id.feedsSpeedsRotatingBoringFeedRange);
            feedRange.Initialize(model.ViewModel.Feed, model.StartingFeedFormat, model.ViewModel);
            
            ParametersContainer.AddView(_parametersView);

            // Clearing first means a repeated call leaves just the three new ranges in the list
            // rather than adding duplicates.
            SuspendableViews.Clear();
            SuspendableViews.Add(speedRange);
            SuspendableViews.Add(feedRange);
            SuspendableViews.Add(depthRange);
        }
    }
}
