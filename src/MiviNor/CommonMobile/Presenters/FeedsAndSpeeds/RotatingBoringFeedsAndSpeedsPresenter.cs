/*
 * Builds the UI model for the rotating-boring feeds-and-speeds screen. CreateModel attaches the
 * view model and fills the shared properties through the base presenter. It then points depth of
 * cut, speed and feed at the same partial recalculation. CreateModelAsync runs the same
 * CreateModel through TaskHelper, and no reset override is defined for this model.
 */
using System;
using MiviNor.Client.Infrastructure.ViewModels.Feeds;
using MiviNor.CommonMobile.Helpers;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.CommonMobile.Models;
using MiviNor.Interface;

namespace MiviNor.CommonMobile.Presenters.FeedsAndSpeeds
{
    public class RotatingBoringFeedsAndSpeedsPresenter : FeedsAndSpeedsPresenterBase
    {
        public RotatingBoringFeedsAndSpeedsPresenter(IWorkflowAggregator workflowAggregator) : base(workflowAggregator)
        {
        }


        #region Model

        public class Model : ModelBase<RotatingBoringFeedsSpeedsViewModel, IFeedAndSpeedRotatingBoringModel>
        {
            /// <summary>
            /// In .NET custom numeric format syntax, these patterns keep at least one integer digit
            /// and up to eleven decimals with trailing zeros removed. For example, 25.40 prints as
            /// "25.4".
            /// </summary>
            public string WorkpieceDiameterFormat = "0.###########";
            public string DepthOfCutFormat = "0.###########";
            public string StartingSpeedFormat = "0.###########";
            public string StartingFeedFormat = "0.###########";
        }
        #endregion


        public System.Threading.Tasks.Task<Model> CreateModelAsync(IToolAssembly toolAssembly,
            RotatingBoringFeedsSpeedsViewModel viewModel)
        {
            return TaskHelper.StartNewFromCreateModel(() => CreateModel(toolAssembly, viewModel));
        }

        public Model CreateModel(IToolAssembly toolAssembly,
            RotatingBoringFeedsSpeedsViewModel viewModel)
        {
            Logger.Log.Info("RotatingBoringFeedsSpeeds, ToolAssemblyId: {0}", toolAssembly.Info.Id);
            var result = new Model { ViewModel = viewModel };

            try
            {
                // Blocks until the data is ready and copies the assembly, machine options, data
                // model and recommendation; an exception from this call is caught below.
                base.FillCommonModelProperties<IFeedAndSpeedRotatingBoringModel>(result, result.ViewModel, toolAssembly);

                // Depth of cut, speed and feed each trigger the same partial recalculation when
                // they change.
                viewModel.DepthOfCut.RecalculateFunction = () => viewModel.RecalculatePartialAllFeedsSpeeds(null, null);
                viewModel.Speed.RecalculateFunction = () => viewModel.RecalculatePartialAllFeedsSpeeds(null, null);
                viewModel.Feed.RecalculateFunction = () => viewModel.RecalculatePartialAllFeedsSpeeds(null, null);
            }
            catch (Exception ex)
            {
                // The model is returned even when setup fails, with ExceptionMessage set to an
                // error view model.
                result.ExceptionMessage = Bootstrapper.CreateErrorViewModel(ex, "", true);
            }

            return result;
        }



    }
}
