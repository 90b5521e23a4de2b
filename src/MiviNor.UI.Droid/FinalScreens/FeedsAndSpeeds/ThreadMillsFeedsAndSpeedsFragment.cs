/*
 * Gives the thread-mill feeds-and-speeds screen a parameter panel made of one speed range control,
 * created in code rather than inflated from a layout, initialized from the presenter model and
 * registered as the only entry of SuspendableViews.
 */
using System.Threading.Tasks;

using MiviNor.Client.Infrastructure.ViewModels.Feeds;
using MiviNor.CommonMobile.Presenters.FeedsAndSpeeds;
using MiviNor.Interface;

namespace MiviNor.UI.Droid.FinalScreens.FeedsAndSpeeds
{
    public class ThreadMillsFeedsAndSpeedsFragment : FeedsAndSpeedsFragmentBase<ThreadMillsFeedsAndSpeedsPresenter.Model, SolidThreadMillFeedsSpeedsViewModel,
        IFeedAndSpeedSolidThreadMillModel>
    {
        public ThreadMillsFeedsAndSpeedsFragment(Task<ThreadMillsFeedsAndSpeedsPresenter.Model> modelTask) : base(modelTask)
        {
        }

        protected override void InitializeParameters(ThreadMillsFeedsAndSpeedsPresenter.Model model)
        {
            FeedsAndSpeedsRange speedRange = new FeedsAndSpeedsRange(Activity);
            speedRange.Initialize(model.ViewModel.Speed, model.StartingSpeedFormat, model.ViewModel);
            ParametersContainer.AddView(speedRange);

            // Clearing first stops repeated calls from accumulating ranges.
            SuspendableViews.Clear();
            SuspendableViews.Add(speedRange);
        }
    }
}
