/*
 * Builds the solid end-mill feeds-and-speeds parameter panel and keeps a pair of toggle buttons in
 * step with the view model's milling operation type. InitializeParameters inflates the layout,
 * binds visibility of the operation row and the radial-width row, initializes four range controls
 * and registers itself as the checked-change listener of both toggles. OnCheckedChanged writes the
 * chosen type into the view model. UpdateOperationType then derives both toggles' checked states
 * and the radial-width range's enabled state from that type. The toggle and range fields it uses
 * must first be set by InitializeParameters.
 */
using System.Linq.Expressions;
using System.Threading.Tasks;

using Android.Views;
using Android.Widget;

using MiviNor.Client.Infrastructure.ViewModels.Feeds;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.CommonMobile.Presenters.FeedsAndSpeeds;
using MiviNor.Enumerations.Constants;
using MiviNor.Interface;

namespace MiviNor.UI.Droid.FinalScreens.FeedsAndSpeeds
{
    public class SolidEndMillsFeedsAndSpeedsFragment : FeedsAndSpeedsFragmentBase<SolidEndMillsFeedsAndSpeedsPresenter.Model, EndMillFeedsSpeedsViewModel, IFeedAndSpeedEndMillModel>,  CompoundButton.IOnCheckedChangeListener
    {
        private ToggleButton _slottingButton;
        private ToggleButton _sideMillinButton;
        private FeedsAndSpeedsRange _radialWidthRange;

        public SolidEndMillsFeedsAndSpeedsFragment(Task<SolidEndMillsFeedsAndSpeedsPresenter.Model> modelTask) : base(modelTask)
        {
        }

        protected override void InitializeParameters(SolidEndMillsFeedsAndSpeedsPresenter.Model model)
        {
            View parametersView = Android.Views.View.Inflate(Activity, Resource.Layout.FeedsAndSpeedsSolidEndMillsParametersView, null);
            View slottingView = parametersView.FindViewById(Resource.Id.slottingView);
            // The row holding the operation toggles is shown or hidden by the view model's
            // IsOperationVisible.
            BindingSet.Bind(slottingView).For("Visible").To<SolidEndMillsFeedsAndSpeedsPresenter.Model>(m => m.ViewModel.IsOperationVisible);
            
            TextView operationTypeLabel = parametersView.FindViewById<TextView>(Resource.Id.operationTypeLabel);
            operationTypeLabel.Text = Resource.FeedSpeedOperation;
            _slottingButton = parametersView.FindViewById<ToggleButton>(Resource.Id.slottingButton);
            _sideMillinButton = parametersView.FindViewById<ToggleButton>(Resource.Id.sideMillingButton);
            _slottingButton.TextOn = _slottingButton.TextOff = Resource.Slotting;
            _sideMillinButton.TextOn = _sideMillinButton.TextOff = Resource.SideMilling;
            // Listeners are attached before the first UpdateOperationType call, so setting Checked
            // there already routes through OnCheckedChanged.
            _slottingButton.SetOnCheckedChangeListener(this);
            _sideMillinButton.SetOnCheckedChangeListener(this);

            FeedsAndSpeedsRange depthRange = parametersView.FindViewById<FeedsAndSpeedsRange>(Resource.Id.feedsSpeedsEndMillsDepthRange);
            _radialWidthRange = parametersView.FindViewById<FeedsAndSpeedsRange>(Resource.Id.feedsSpeedsEndMillsWidthRange);
            FeedsAndSpeedsRange operationRange = parametersView.FindViewById<FeedsAndSpeedsRange>(Resource.Id.feedsSpeedsEndMillsSpeedRange);
            FeedsAndSpeedsRange feedRange = parametersView.FindViewById<FeedsAndSpeedsRange>(Resource.Id.feedsSpeedsEndMillsFeedRange);

            depthRange.Initialize(model.ViewModel.AxialDepthOfCut, model.AxialDepthFormat, model.ViewModel, Resource.AxialDepthOfCut);
            _radialWidthRange.Initialize(model.ViewModel.RadialWidthOfCut, model.RadialWidthFormat, model.ViewModel, Resource.RadialWidthOfCut);
            operationRange.Initialize(model.ViewModel.Speed, model.StartingSpeedFormat, model.ViewModel);
            feedRange.Initialize(model.ViewModel.Feed, model.StartingSpeedFormat, model.ViewModel);

            View widthRangeParent = _radialWidthRange.Parent as View;
            // Visibility is bound on the range's parent view, so its whole container shows only
            // while IsSideMillingOperation is true.
            BindingSet.Bind(widthRangeParent).For("Visible").To<SolidEndMillsFeedsAndSpeedsPresenter.Model>(m => m.ViewModel.IsSideMillingOperation);

            // Sets the initial toggle states and the radial-width enabled state; it needs
            // _radialWidthRange, which is assigned above.
            UpdateOperationType();

            ParametersContainer.AddView(parametersView);

            SuspendableViews.Clear();
            SuspendableViews.Add(depthRange);
            SuspendableViews.Add(operationRange);
            SuspendableViews.Add(feedRange);
            SuspendableViews.Add(_radialWidthRange);
        }

        public void OnCheckedChanged(CompoundButton buttonView, bool isChecked)
        {
            // Unchecking raises this with isChecked false, which changes no type;
            // UpdateOperationType then re-checks the current button, so a checked toggle cannot be
            // turned off by tapping it.
            if (buttonView == _slottingButton && isChecked)
            {
                ModelTask.Result.ViewModel.OperationType = MillOperationType.Slotting;
            }
            else if (buttonView == _sideMillinButton && isChecked)
            {
                ModelTask.Result.ViewModel.OperationType = MillOperationType.SideMilling;
            }

            UpdateOperationType();
        }

        /// <summary>
        /// Example: with OperationType Slotting, the slotting button becomes checked and side
        /// milling unchecked. That uncheck fires OnCheckedChanged with false, which only calls back
        /// here once more with no further change. Reading ModelTask.Result blocks if the task has
        /// not completed.
        /// </summary>
        private void UpdateOperationType()
        {
            _slottingButton.Checked = ModelTask.Result.ViewModel.OperationType == MillOperationType.Slotting;
            _sideMillinButton.Checked = ModelTask.Result.ViewModel.OperationType == MillOperationType.SideMilling;

            // We should check first if the radial width of cut range is enabled,
            // If not, the enabled status is property of it and cannot be overridden
            _radialWidthRange.Enabled = ModelTask.Result.ViewModel.RadialWidthOfCut.IsEnabled &&
                                        ModelTask.Result.ViewModel.IsSideMillingOperation;
        }
    }
}
