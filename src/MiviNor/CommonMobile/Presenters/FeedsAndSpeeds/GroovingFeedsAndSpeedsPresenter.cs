/*
 * Builds the grooving feeds-and-speeds model for a tool assembly, either directly or through
 * TaskHelper. CreateModel wraps the given view model, fills the shared properties through the base
 * presenter, and makes edits to speed or feed trigger a partial recalculation. Any exception
 * during that setup becomes an error view model stored on the result instead of propagating. The
 * nested Model adds a workpiece-diameter number format and recalculates after a reset.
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
    public class GroovingFeedsAndSpeedsPresenter : FeedsAndSpeedsPresenterBase
    {
        public GroovingFeedsAndSpeedsPresenter(IWorkflowAggregator workflowAggregator) : base(workflowAggregator)
        {
        }

        public class Model : ModelBase<GroovingFeedsSpeedsViewModel, IFeedAndSpeedGroovingModel>
        {
            /// <summary>
            /// This custom .NET format keeps at least one integer digit and up to eleven decimals
            /// and drops trailing zeros, so 12.5 shows as "12.5" and 3 shows as "3".
            /// </summary>
            public String WorkpieceDiameterFormat = "0.###########";

            internal override void ResetModelSync()
            {
                base.ResetModelSync();
                // This runs after the base reset so the recalculated values reflect the reset
                // inputs.
                ViewModel.RecalculatePartialAllFeedsSpeeds(null, null);
            }
        }

        public Task<Model> CreateModelAsync(IToolAssembly toolAssembly,
            GroovingFeedsSpeedsViewModel viewModel)
        {
            return TaskHelper.StartNewFromCreateModel(() => CreateModel(toolAssembly, viewModel));
        }

        public Model CreateModel(IToolAssembly toolAssembly, GroovingFeedsSpeedsViewModel viewModel)
        {
            // The log call sits outside the try block, so a null toolAssembly or Info throws to
            // the caller instead of ending up in ExceptionMessage.
            Logger.Log.Info("GroovingFeedsAndSpeeds, ToolAssemblyId: {0}", toolAssembly.Info.Id);

            var result = new Model
            {
                ViewModel = viewModel
            };

            try
            {
                FillCommonModelProperties(result, result.ViewModel, toolAssembly);
                // Speed and feed both call the same partial recalculation with null arguments.
                viewModel.Speed.RecalculateFunction = new Action(() => viewModel.RecalculatePartialAllFeedsSpeeds(null, null));
                viewModel.Feed.RecalculateFunction = new Action(() => viewModel.RecalculatePartialAllFeedsSpeeds(null, null));
            }
            catch (Exception e)
            {
                // When an error occurs, the model is still returned with ViewModel set, and setup
                // may be only partly done.
                result.ExceptionMessage = Bootstrapper.CreateErrorViewModel(e);
            }
            return result;
        }
    }
}
