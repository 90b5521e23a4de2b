/*
 * Creates the speed and feed range controls in code instead of inflating a layout. It initializes
 * them from the view model and the starting formats, then adds them to ParametersContainer, speed
 * first. Both are then registered as suspendable views.
 */
using System.Threading.Tasks;
using Android.Runtime;
using Android.Views;
using MiviNor.Client.Infrastructure.ViewModels.Feeds;
using MiviNor.CommonMobile.Presenters.FeedsAndSpeeds;
using MiviNor.Interface;

namespace MiviNor.UI.Droid.FinalScreens.FeedsAndSpeeds
{
    /// <summary>
    /// Modualar Drills feeds and speeds fragment
    /// </summary>
    public class ModualarDrillsFeedsAndSpeedsFragment : FeedsAndSpeedsFragmentBase<ModularDrillsFeedsAndSpeedsPresenter.Model, ModularDrillFeedsSpeedsViewModel, IFeedAndSpeedDrillModel>
    {
        public ModualarDrillsFeedsAndSpeedsFragment(Task<ModularDrillsFeedsAndSpeedsPresenter.Model> modelTask) : base(modelTask) { }

        protected override void InitializeParameters(ModularDrillsFeedsAndSpeedsPresenter.Model model)
        {
            // Each range is constructed from the hosting Activity.
            var speedRange = new FeedsAndSpeedsRange(Activity);
            speedRange.Initialize(model.ViewModel.Speed, model.StartingSpeedFormat, model.ViewModel);
            ParametersContainer.AddView(speedRange);

            var feedRange = new FeedsAndSpeedsRange(Activity);
            feedRange.Initialize(model.ViewModel.Feed, model.StartingFeedFormat, model.ViewModel);
            ParametersContainer.AddView(feedRange);

            // The list is cleared after the views are added but before registration, so it ends up
            // holding just these two ranges.
            SuspendableViews.Clear();

            SuspendableViews.Add(speedRange);
            SuspendableViews.Add(feedRange);
        }
    }
}
