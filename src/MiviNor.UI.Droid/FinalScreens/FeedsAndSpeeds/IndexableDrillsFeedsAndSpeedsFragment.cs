/*
 * Inflates the indexable drills parameter layout and binds the cutting condition spinner and its
 * container's visibility. It also binds the depth of hole field and initializes the speed and feed
 * ranges from the presenter model's starting formats. The layout is added to ParametersContainer
 * before the two ranges are registered in SuspendableViews.
 */
using System.Threading.Tasks;
using Android.Views;
using Android.Widget;
using MiviNor.Client.Infrastructure.View_Models.DataViewModels;
using MiviNor.Client.Infrastructure.ViewModels.Feeds;
using MiviNor.CommonMobile.DalExtensions;
using MiviNor.CommonMobile.Presenters.FeedsAndSpeeds;
using MiviNor.Interface;
using MiviNor.UI.Droid.Infrastructure.Bindings;
using MiviNor.UI.Droid.Infrastructure.Bindings.Converters;

namespace MiviNor.UI.Droid.FinalScreens.FeedsAndSpeeds
{
    ///<summary>
    /// Indexable Drills feeds and speeds fragment
    ///</summary>
    public class IndexableDrillsFeedsAndSpeedsFragment : FeedsAndSpeedsFragmentBase<IndexableDrillsFeedsAndSpeedsPresenter.Model, IndexableDrillFeedsSpeedsViewModel, IFeedAndSpeedIndexableDrillModel>
    {
        /// <summary>
        /// Holds the inflated parameters layout; it is assigned only in InitializeParameters, so it
        /// stays null until that runs.
        /// </summary>
        private View _parametersView;

        public IndexableDrillsFeedsAndSpeedsFragment(Task<IndexableDrillsFeedsAndSpeedsPresenter.Model> modelTask) : base(modelTask) { }

        protected override void InitializeParameters(IndexableDrillsFeedsAndSpeedsPresenter.Model model)
        {
            _parametersView = View.Inflate(Activity, Resource.Layout.indexable_drills_feeds_and_speeds_fragment_parameters, null);

            _parametersView.FindViewById<TextView>(Resource.Id.lblCuttingCondition).Text = Common.ClientLocalizableResources.Resource.CuttingCondition;

            var chipBreakerSpinner = _parametersView.FindViewById<Spinner>(Resource.Id.cboCuttingCondition);
            // Spinner items come from CuttingConditions with Caption shown and Option as the
            // value; the selection goes to SelectedCuttingCondition.
            ViewModelBinder.BindSpinner(chipBreakerSpinner, vm => vm.CuttingConditions, i => i.Caption, i => i.Option, vm => vm.SelectedCuttingCondition);

            var condidtionContainer = _parametersView.FindViewById<LinearLayout>(Resource.Id.cuttingConditionsContainer);
            // A new BoolToVisibilityConverter maps DisplayCuttingConditions onto the container's
            // Visibility.
            ViewModelBinder.BindOneWay(condidtionContainer, v => v.Visibility, vm => vm.DisplayCuttingConditions, new BoolToVisibilityConverter());

            _parametersView.FindViewById<TextView>(Resource.Id.lblDepthOfHole).Text = Common.ClientLocalizableResources.Resource.DepthOfHole;

            // Depth of hole is converted as a decimal using the model's DepthOfHoleFormat.
            ViewModelBinder.BindTextOnExit(_parametersView.FindViewById<EditText>(Resource.Id.txtDepthOfHole),
                viewModel => viewModel.DepthOfHole,
                new EditTextConverter<decimal>(model.DepthOfHoleFormat.ToStringFormat(0)));

            var speedRange = _parametersView.FindViewById<FeedsAndSpeedsRange>(Resource.Id.feedSpeedSurfaceDrilling);
            speedRange.Initialize(model.ViewModel.Speed, model.StartingSpeedFormat, model.ViewModel);
            // The feed range is found under the view id ipt in this layout.
            var feedRange = _parametersView.FindViewById<FeedsAndSpeedsRange>(Resource.Id.ipt);
            feedRange.Initialize(model.ViewModel.Feed, model.StartingFeedFormat, model.ViewModel);

            ParametersContainer.AddView(_parametersView);

            // Speed is registered before feed, matching the order of initialization above.
            SuspendableViews.Add(speedRange);
            SuspendableViews.Add(feedRange);
        }
    }
}
