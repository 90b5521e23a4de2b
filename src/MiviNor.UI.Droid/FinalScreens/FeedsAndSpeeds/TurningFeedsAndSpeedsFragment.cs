/*
 * Builds the turning-specific parameter panel for the shared feeds-and-speeds screen.
 * InitializeParameters inflates the turning layout and binds the workpiece-diameter field to the
 * view model with the model's decimal format. It then initialises the depth-of-cut, speed and feed
 * range controls from the view model, adds the panel to ParametersContainer and makes those three
 * ranges the SuspendableViews.
 */
using System.Threading.Tasks;
using Android.Views;
using Android.Widget;
using MiviNor.CommonMobile.DalExtensions;
using MiviNor.Client.Infrastructure.ViewModels.Feeds;
using MiviNor.CommonMobile.Presenters.FeedsAndSpeeds;
using MiviNor.Interface;
using MiviNor.UI.Droid.Infrastructure.Bindings;
using MiviNor.UI.Droid.Infrastructure.Bindings.Converters;

namespace MiviNor.UI.Droid.FinalScreens.FeedsAndSpeeds
{
    public class TurningFeedsAndSpeedsFragment : FeedsAndSpeedsFragmentBase<TurningFeedsAndSpeedsPresenter.Model, TurningFeedsSpeedsViewModel, IFeedAndSpeedTurningModel>
    {
        #region Properties

        #region View

        View _parametersView;
        /// <summary>
        /// Looked up again from _parametersView on every access, so it is only usable after
        /// InitializeParameters has inflated the panel.
        /// </summary>
        private EditText WorpieceDiameter => _parametersView.FindViewById<EditText>(Resource.Id.WorkpieceDiameterD);
        #endregion
        #endregion

        public TurningFeedsAndSpeedsFragment(Task<TurningFeedsAndSpeedsPresenter.Model> turingFeedViewModel) : base(turingFeedViewModel)
        {
        }

        protected override void InitializeParameters(TurningFeedsAndSpeedsPresenter.Model model)
        {
            _parametersView = View.Inflate(Activity, Resource.Layout.layout_feeds_and_speeds_turning, null);

            _parametersView.FindViewById<TextView>(Resource.Id.WorkpieceDiameterLabel).Text = Common.ClientLocalizableResources.Resource.WorkpieceDiameterD;

            // Converts between text and WorkpieceDiameter through EditTextConverter<decimal>,
            // using the format string derived from WorkpieceDiameterFormat.
            ViewModelBinder.BindTextOnExit(WorpieceDiameter, viewModel => viewModel.WorkpieceDiameter, new EditTextConverter<decimal>(model.WorkpieceDiameterFormat.ToStringFormat()));

            var depthCutVariable = _parametersView.FindViewById<FeedsAndSpeedsRange>(Resource.Id.DepthOfCutVariable);
            // Only depth of cut receives an explicit label; the speed and feed ranges are
            // initialised without one.
            depthCutVariable.Initialize(model.ViewModel.DepthOfCut, model.DepthOfCutFormat, model.ViewModel, Common.ClientLocalizableResources.Resource.DepthOfCutAp);

            var speedVariable = _parametersView.FindViewById<FeedsAndSpeedsRange>(Resource.Id.SpeedVariable);
            speedVariable.Initialize(model.ViewModel.Speed, model.StartingSpeedFormat, model.ViewModel);

            var feedVariable = _parametersView.FindViewById<FeedsAndSpeedsRange>(Resource.Id.FeedVariable);
            feedVariable.Initialize(model.ViewModel.Feed, model.StartingFeedFormat, model.ViewModel);

            ParametersContainer.AddView(_parametersView);
            // Cleared first so a repeated initialisation does not keep ranges from an earlier
            // panel.
            SuspendableViews.Clear();
            SuspendableViews.Add(speedVariable);
            SuspendableViews.Add(feedVariable);
            SuspendableViews.Add(depthCutVariable);
        }
    }
}
