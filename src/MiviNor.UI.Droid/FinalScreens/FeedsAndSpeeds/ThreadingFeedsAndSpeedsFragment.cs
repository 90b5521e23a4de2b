/*
 * Fills the threading feeds-and-speeds screen with its parameter panel. InitializeParameters
 * inflates a layout, labels a workpiece-diameter editor and binds it, initializes one speed range
 * and adds the panel to ParametersContainer. The inflated view is kept in a field because the
 * WorpieceDiameter property searches it.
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
    public class ThreadingFeedsAndSpeedsFragment : FeedsAndSpeedsFragmentBase<ThreadingFeedsAndSpeedsPresenter.Model, ThreadFeedsSpeedsViewModel,
        IFeedAndSpeedThreadingModel>
    {
        private Android.Views.View _parametersView;

        public ThreadingFeedsAndSpeedsFragment(Task<ThreadingFeedsAndSpeedsPresenter.Model> modelTask) : base(modelTask)
        {
        }

        /// <summary>
        /// Looks the editor up on each access and throws a NullReferenceException until
        /// InitializeParameters has set _parametersView.
        /// </summary>
        private EditText WorpieceDiameter
        {
            get { return _parametersView.FindViewById<EditText>(Resource.Id.feedsSpeedsThreadingWorkpieceDiameterEditor); }
        }

        protected override void InitializeParameters(ThreadingFeedsAndSpeedsPresenter.Model model)
        {
            _parametersView = Android.Views.View.Inflate(Activity, Resource.Layout.FeedsAndSpeedsThreadingParametersView, null);
            _parametersView.FindViewById<TextView>(Resource.Id.feedsSpeedsThreadingWorkpieceDiameterLabel).Text = Resource.WorkpieceDiameterD;

            // A decimal converter built from the model's diameter format converts between the
            // editor's text and the view model's WorkpieceDiameter.
            ViewModelBinder.BindTextOnExit(WorpieceDiameter, viewModel => viewModel.WorkpieceDiameter, new EditTextConverter<decimal>(model.WorkpieceDiameterFormat.ToStringFormat()));

            FeedsAndSpeedsRange speedRange = _parametersView.FindViewById<FeedsAndSpeedsRange>(Resource.Id.feedsSpeedsThreadingSpeedRange);
            speedRange.Initialize(model.ViewModel.Speed, model.WorkpieceDiameterFormat, model.ViewModel);

            ParametersContainer.AddView(_parametersView);
            SuspendableViews.Clear();
            SuspendableViews.Add(speedRange);
        }
    }
}
