/*
 * Builds the threading feeds-and-speeds model for a tool assembly, either directly or through
 * TaskHelper. CreateModel wraps the view model, fills the shared properties, and makes speed edits
 * trigger a partial recalculation. Unlike the other feeds-and-speeds presenters here, it sets no
 * feed recalculation hook. A setup failure becomes an error view model on the result. The nested
 * Model adds a workpiece-diameter format and recalculates after a reset.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using MiviNor.CommonMobile.Helpers;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.Client.Infrastructure.ViewModels.Feeds;
using MiviNor.Interface;
using MiviNor.MobilePresenters.Models.UiModelsBase;

namespace MiviNor.CommonMobile.Presenters.FeedsAndSpeeds
{
    public class ThreadingFeedsAndSpeedsPresenter : FeedsAndSpeedsPresenterBase
    {
        public ThreadingFeedsAndSpeedsPresenter(IWorkflowAggregator workflowAggregator) : base(workflowAggregator)
        {
        }

        public class Model : ModelBase<ThreadFeedsSpeedsViewModel, IFeedAndSpeedThreadingModel>
        {
            /// <summary>
            /// The format shows up to eleven decimals with trailing zeros removed, so 20.000 shows
            /// as "20".
            /// </summary>
            public String WorkpieceDiameterFormat = "0.###########";

            internal override void ResetModelSync()
            {
                base.ResetModelSync();
                // The recalculation follows the base reset so the results match the reset inputs.
                ViewModel.RecalculatePartialAllFeedsSpeeds(null, null);
            }
        }

        public Task<Model> CreateModelAsync(IToolAssembly toolAssembly,
            ThreadFeedsSpeedsViewModel viewModel)
        {
            return TaskHelper.StartNewFromCreateModel(() => CreateModel(toolAssembly, viewModel));
        }

        public Model CreateModel(IToolAssembly toolAssembly, ThreadFeedsSpeedsViewModel viewModel)
        {
            // The log call runs before the try block, so a null toolAssembly or Info is not turned
            // into ExceptionMessage.
            Logger.Log.Info("ThreadingFeedsAndSpeeds, ToolAssemblyId: {0}", toolAssembly.Info.Id);

            var result = new Model
            {
                ViewModel = viewModel
            };

            try
            {
                FillCommonModelProperties(result, result.ViewModel, toolAssembly);
                // Only Speed gets a recalculation hook in this presenter.
                viewModel.Speed.RecalculateFunction = new Action(() => viewModel.RecalculatePartialAllFeedsSpeeds(null, null));
            }
            catch (Exception e)
            {
                result.ExceptionMessage = Bootstrapper.CreateErrorViewModel(e);
            }
            return result;
        }
    }
}
