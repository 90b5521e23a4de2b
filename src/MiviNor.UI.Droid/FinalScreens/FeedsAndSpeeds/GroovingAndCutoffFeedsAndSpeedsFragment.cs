/*
 * Builds the grooving and cutoff parameter panel from an inflated layout. It sets the label texts,
 * then binds the workpiece diameter field and the cutting condition and application spinners to
 * the view model through ViewModelBinder. It also registers the speed and feed range controls as
 * suspendable views. The containers around the spinners are shown or hidden by bool flags on the
 * view model. The finished layout is appended to ParametersContainer only after every binding and
 * range is set up.
 */
using System.Linq.Expressions;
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
    /// <summary>
    /// Grooving and cutoff feeds and speeds fragment
    /// </summary>
    internal class GroovingAndCutoffFeedsAndSpeedsFragment : FeedsAndSpeedsFragmentBase<GroovingFeedsAndSpeedsPresenter.Model, GroovingFeedsSpeedsViewModel, IFeedAndSpeedGroovingModel>
    {
        /// <summary>
        /// The presenter model arrives as a task and is passed unchanged to the base class.
        /// </summary>
        public GroovingAndCutoffFeedsAndSpeedsFragment(Task<GroovingFeedsAndSpeedsPresenter.Model> modelTask) : base(modelTask)
        {
        }

        protected override void InitializeParameters(GroovingFeedsAndSpeedsPresenter.Model model)
        {
            // This one converter instance serves both visibility bindings below.
            var viewConverter = new BoolToVisibilityConverter();

            var layout = View.Inflate(Activity, Resource.Layout.grooving_and_cutoff_feeds_and_speeds_fragment_parameters, null);

            layout.FindViewById<TextView>(Resource.Id.lblDiameterOfWorkpiece).Text = Common.ClientLocalizableResources.Resource.WorkpieceDiameterD;


            layout.FindViewById<TextView>(Resource.Id.lblApplication).Text = Common.ClientLocalizableResources.Resource.Application;


            layout.FindViewById<TextView>(Resource.Id.lblCuttingCondition).Text = Common.ClientLocalizableResources.Resource.CuttingCondition;

            var condidtionContainer = layout.FindViewById<LinearLayout>(Resource.Id.cuttingConditionsContainer);
            // The cutting conditions container's Visibility follows DisplayCuttingConditions one
            // way, from view model to view.
            ViewModelBinder.BindOneWay(condidtionContainer, v => v.Visibility, vm => vm.DisplayCuttingConditions, viewConverter);
            // The diameter field uses a decimal converter whose format comes from the model's
            // WorkpieceDiameterFormat.
            ViewModelBinder.BindTextOnExit(layout.FindViewById<EditText>(Resource.Id.txtDiameterOfWorkpiece), vm => vm.WorkpieceDiameter, new EditTextConverter<decimal>(model.WorkpieceDiameterFormat.ToStringFormat(0)));

            var chipBreakerSpinner = layout.FindViewById<Spinner>(Resource.Id.cboCuttingCondition);
            // Spinner items come from CuttingConditions, showing each Caption and using Option as
            // the value, with the choice bound to SelectedCuttingCondition.
            ViewModelBinder.BindSpinner(chipBreakerSpinner, vm => vm.CuttingConditions, i => i.Caption, i => i.Option, vm => vm.SelectedCuttingCondition);

            var container = layout.FindViewById<LinearLayout>(Resource.Id.feedAndSpeddApplicationContainer);
            // Applications entries show their Value and use their Key, with the choice bound to
            // SelectedApplication.
            ViewModelBinder.BindSpinner(layout.FindViewById<Spinner>(Resource.Id.cboSpeedAppication), vm => vm.Applications, i => i.Value, i => i.Key, vm => vm.SelectedApplication);

            ViewModelBinder.BindOneWay(container, v => v.Visibility, vm => vm.DisplayApplications, viewConverter);

            // Clearing first leaves only the two ranges added below in SuspendableViews.
            SuspendableViews.Clear();

            var speedRange = layout.FindViewById<FeedsAndSpeedsRange>(Resource.Id.groovingSpeedContainer);
            // The speed range gets the literal format "0", while the feed range below reuses the
            // workpiece diameter format.
            speedRange.Initialize(model.ViewModel.Speed, "0", model.ViewModel);
            SuspendableViews.Add(speedRange);

            var feedRange = layout.FindViewById<FeedsAndSpeedsRange>(Resource.Id.groovingFeedContainer);
            feedRange.Initialize(model.ViewModel.Feed, model.WorkpieceDiameterFormat, model.ViewModel);
            SuspendableViews.Add(feedRange);

            ParametersContainer.AddView(layout);
        }
    }
}
