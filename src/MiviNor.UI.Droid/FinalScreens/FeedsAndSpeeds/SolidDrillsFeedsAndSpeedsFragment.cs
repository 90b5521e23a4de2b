/*
 * Fills the solid-drill feeds-and-speeds screen with its parameter panel. InitializeParameters
 * inflates a layout, labels a coolant spinner and binds it to the view model, and initializes
 * speed and feed range controls from the presenter model. It then adds the panel to
 * ParametersContainer and registers the two ranges in SuspendableViews.
 */
using System.Threading.Tasks;

using Android.Widget;

using MiviNor.Client.Infrastructure.ViewModels.Feeds;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.CommonMobile.Presenters.FeedsAndSpeeds;
using MiviNor.Enumerations.Pub;
using MiviNor.Interface;

namespace MiviNor.UI.Droid.FinalScreens.FeedsAndSpeeds
{
    public class SolidDrillsFeedsAndSpeedsFragment : FeedsAndSpeedsFragmentBase<SolidDrillsFeedsAndSpeedsPresenter.Model, DrillFeedsSpeedsViewModel, IFeedAndSpeedDrillModel>
    {
        public SolidDrillsFeedsAndSpeedsFragment(Task<SolidDrillsFeedsAndSpeedsPresenter.Model> modelTask) : base(modelTask)
        {
        }

        protected override void InitializeParameters(SolidDrillsFeedsAndSpeedsPresenter.Model model)
        {
            var parametersView = Android.Views.View.Inflate(Activity, Resource.Layout.FeedsAndSpeeedsSolidDrillsParametersView, null);

            var coolantLabel = parametersView.FindViewById<TextView>(Resource.Id.feedsSpeedsSolidDrillsCoolantLabel);
            coolantLabel.Text = Resource.Coolant;

            var coolantSpinner = parametersView.FindViewById<Spinner>(Resource.Id.feedsSpeedsSolidDrillsCoolantSpinner);
            // Spinner items come from the view model's Coolants, and the chosen entry is bound to
            // SelectedCoolant.
            ViewModelBinder.BindSpinner(coolantSpinner, viewModel => viewModel.Coolants,
                viewModel => viewModel.SelectedCoolant);

            FeedsAndSpeedsRange operationRange = parametersView.FindViewById<FeedsAndSpeedsRange>(Resource.Id.feedsSpeedsSolidDrillsOperationRange);
            // The range named for the operation carries the speed value and the starting speed
            // format.
            operationRange.Initialize(model.ViewModel.Speed, model.StartingSpeedFormat, model.ViewModel);

            FeedsAndSpeedsRange feedRange = parametersView.FindViewById<FeedsAndSpeedsRange>(Resource.Id.feedsSpeedsSolidDrillsFeedRange);
            feedRange.Initialize(model.ViewModel.Feed, model.StartingFeedFormat, model.ViewModel);

            ParametersContainer.AddView(parametersView);

            // Clearing before adding keeps repeated calls from stacking earlier ranges in the
            // list.
            SuspendableViews.Clear();
            SuspendableViews.Add(feedRange);
            SuspendableViews.Add(operationRange);
        }
    }
}
