/*
 * Builds the UI model for the tap feeds-and-speeds screen. CreateModel attaches the view model,
 * fills the shared properties through the base presenter and gives only Speed a recalculation
 * callback. The model's ResetModelSync recalculates through the view model after the base step.
 * CreateModelAsync runs the same CreateModel through TaskHelper.
 */
using System;
using MiviNor.Client.Infrastructure.ViewModels.Feeds;
using MiviNor.CommonMobile.Helpers;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.CommonMobile.Models;
using MiviNor.Interface;

namespace MiviNor.CommonMobile.Presenters.FeedsAndSpeeds
{
    public class TapFeedsAndSpeedsPresenter : FeedsAndSpeedsPresenterBase
    {
        public TapFeedsAndSpeedsPresenter(IWorkflowAggregator workflowAggregator) : base(workflowAggregator)
        {
        }

        #region Model

        public class Model : ModelBase<TapFeedsSpeedsViewModel, IFeedAndSpeedTapModel>
        {
            /// <summary>
            /// In .NET custom numeric format syntax, these patterns keep one integer digit and up
            /// to eleven decimals without trailing zeros. For example, 6.350 prints as "6.35".
            /// </summary>
            public string WorkpieceDiameterFormat = "0.###########";
            public string DepthOfCutFormat = "0.###########";
            public string StartingSpeedFormat = "0.###########";
            public string StartingFeedFormat = "0.###########";
            internal override void ResetModelSync()
            {
                base.ResetModelSync();
                // Runs on the ResetModel background task and recomputes through the view model
                // after the base step.
                ViewModel.RecalculatePartialAllFeedsSpeeds(null, null);
            }
        }
        #endregion


        public System.Threading.Tasks.Task<Model> CreateModelAsync(IToolAssembly toolAssembly,
            TapFeedsSpeedsViewModel viewModel)
        {
            return TaskHelper.StartNewFromCreateModel(() => CreateModel(toolAssembly, viewModel));
        }

        public Model CreateModel(IToolAssembly toolAssembly,
            TapFeedsSpeedsViewModel viewModel)
        {
            Logger.Log.Info("TapFeedsAndSpeeds, ToolAssemblyId: {0}", toolAssembly.Info.Id);
            var result = new Model { ViewModel = viewModel };

            try
            {
                base.FillCommonModelProperties<IFeedAndSpeedTapModel>(result, result.ViewModel, toolAssembly);

                // Speed is the only input hooked to recalculation in this presenter.
                viewModel.Speed.RecalculateFunction = () => viewModel.RecalculatePartialAllFeedsSpeeds(null, null);
            }
            catch (Exception ex)
            {
                // On failure, the returned model carries an error view model in ExceptionMessage
                // instead of an exception reaching the caller.
                result.ExceptionMessage = Bootstrapper.CreateErrorViewModel(ex, "", true);
            }

            return result;
        }


    }
}
