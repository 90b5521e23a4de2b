/*
 * Builds the UI model for the reamer feeds-and-speeds screen. CreateModel attaches the view model,
 * fills the shared properties through the base presenter and hooks Speed and Feed to a partial
 * recalculation. CreateModelAsync runs the same CreateModel through TaskHelper.
 */
using System;
using MiviNor.Client.Infrastructure.ViewModels.Feeds;
using MiviNor.CommonMobile.Helpers;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.CommonMobile.Models;
using MiviNor.Interface;

namespace MiviNor.CommonMobile.Presenters.FeedsAndSpeeds
{
    public class ReamerFeedsAndSpeedsPresenter : FeedsAndSpeedsPresenterBase
    {
        public ReamerFeedsAndSpeedsPresenter(IWorkflowAggregator workflowAggregator) : base(workflowAggregator)
        {
        }


        #region Model

        public class Model : ModelBase<ReamerFeedsSpeedsViewModel, IFeedAndSpeedReamerModel>
        {
            /// <summary>
            /// In .NET custom numeric format syntax, these patterns keep one integer digit and up
            /// to eleven decimals, dropping trailing zeros. For example, 3.0 prints as "3".
            /// </summary>
            public string StartingSpeedFormat = "0.###########";
            public string StartingFeedFormat = "0.###########";
        }
        #endregion


        public System.Threading.Tasks.Task<Model> CreateModelAsync(IToolAssembly toolAssembly,
            ReamerFeedsSpeedsViewModel viewModel)
        {
            return TaskHelper.StartNewFromCreateModel(() => CreateModel(toolAssembly, viewModel));
        }

        public Model CreateModel(IToolAssembly toolAssembly,
            ReamerFeedsSpeedsViewModel viewModel)
        {
            Logger.Log.Info("ReamerFeedsAndSpeeds, ToolAssemblyId: {0}", toolAssembly.Info.Id);
            var result = new Model { ViewModel = viewModel };

            try
            {
                // Blocks until the data model is ready, then copies the shared properties onto the
                // result.
                base.FillCommonModelProperties<IFeedAndSpeedReamerModel>(result, result.ViewModel, toolAssembly);

                // Both inputs share one callback, so a change to either one triggers the same
                // partial recalculation.
                viewModel.Speed.RecalculateFunction = () => viewModel.RecalculatePartialAllFeedsSpeeds(null, null);
                viewModel.Feed.RecalculateFunction = () => viewModel.RecalculatePartialAllFeedsSpeeds(null, null);
            }
            catch (Exception ex)
            {
                // Failures leave a returned model whose ExceptionMessage holds the error view
                // model, rather than an exception reaching the caller.
                result.ExceptionMessage = Bootstrapper.CreateErrorViewModel(ex, "", true);
            }

            return result;
        }



    }
}
