/*
 * Fills the tap feeds-and-speeds screen with its parameter panel. InitializeParameters inflates a
 * layout, labels an application spinner and binds it, and initializes a single speed range from
 * the presenter model. It then adds the panel to ParametersContainer and makes that range the only
 * entry of SuspendableViews.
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
    public class TapsFeedsAndSpeedsFragment : FeedsAndSpeedsFragmentBase<TapFeedsAndSpeedsPresenter.Model, TapFeedsSpeedsViewModel, IFeedAndSpeedTapModel>
    {
        public TapsFeedsAndSpeedsFragment(Task<TapFeedsAndSpeedsPresenter.Model> modelTask) : base(modelTask)
        {
        }

        protected override void InitializeParameters(TapFeedsAndSpeedsPresenter.Model model)
        {
            Android.Views.View parametersView = Android.Views.View.Inflate(Activity, Resource.Layout.FeedsAndSpeedsTapsParametersView, null);

            TextView tapApplicationLabel = parametersView.FindViewById<TextView>(Resource.Id.feedsSpeedsTapsTapApplicationLabel);
            tapApplicationLabel.Text = Resource.Application;

            Spinner applicationSpinner = parametersView.FindViewById<Spinner>(Resource.Id.tapApplicationSpinner);
            // Entries come from the view model's Applications, with Value and Key selectors for
            // each entry and SelectedApplication bound to the choice.
            ViewModelBinder.BindSpinner(applicationSpinner, vm => vm.Applications, x => x.Value, x => x.Key, vm => vm.SelectedApplication);

            FeedsAndSpeedsRange speedRange = parametersView.FindViewById<FeedsAndSpeedsRange>(Resource.Id.feedsSpeedsTapsOperationRange);
            speedRange.Initialize(model.ViewModel.Speed, model.StartingSpeedFormat, model.ViewModel);

            ParametersContainer.AddView(parametersView);

            // Clearing before adding keeps repeated calls from leaving earlier ranges in the list.
            SuspendableViews.Clear();
            SuspendableViews.Add(speedRange);
        }
    }
}
