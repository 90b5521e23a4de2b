/*
 * Builds the UI model for the turning feeds-and-speeds screen. CreateModel attaches the view model
 * and fills the shared properties through the base presenter. It then hooks depth of cut, speed
 * and feed to a partial recalculation. CreateModelAsync runs the same CreateModel through
 * TaskHelper, and this model keeps the base ResetModelSync.
 */
using System;
using MiviNor.Client.Infrastructure.ViewModels.Feeds;
using MiviNor.CommonMobile.Helpers;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.CommonMobile.Models;
using MiviNor.Interface;

namespace MiviNor.CommonMobile.Presenters.FeedsAndSpeeds
{
    public class TurningFeedsAndSpeedsPresenter : FeedsAndSpeedsPresenterBase
    {
        public TurningFeedsAndSpeedsPresenter(IWorkflowAggregator workflowAggregator) : base(workflowAggregator)

        {

        }


        #region Model

        public class Model : ModelBase<TurningFeedsSpeedsViewModel, IFeedAndSpeedTurningModel>
        {
            /// <summary>
            /// In .NET custom numeric format syntax, these patterns keep at least one integer digit
            /// and up to eleven decimals with trailing zeros removed. For example, 0.20 prints as
            /// "0.2".
            /// </summary>
            public string WorkpieceDiameterFormat = "0.###########";
            public string DepthOfCutFormat = "0.###########";
            public string StartingSpeedFormat = "0.###########";
            public string StartingFeedFormat = "0.###########";
        }
        #endregion


        public System.Threading.Tasks.Task<Model> CreateModelAsync(IToolAssembly toolAssembly,
            TurningFeedsSpeedsViewModel viewModel)
        {
            return TaskHelper.StartNewFromCreateModel(() => CreateModel(toolAssembly, viewModel));
        }

        public Model CreateModel(IToolAssembly toolAssembly,
            TurningFeedsSpeedsViewModel viewModel)
        {
            Logger.Log.Info("TurningFeedsAndSpeeds, ToolAssemblyId: {0}", toolAssembly.Info.Id);
            var result = new Model { ViewModel = viewModel };

            try
            {
                // Waits until the data model is ready, then copies the shared properties; an
                // exception from this call is caught below.
                base.FillCommonModelProperties<IFeedAndSpeedTurningModel>(result, result.ViewModel, toolAssembly);

                // Changing depth of cut, speed or feed reruns the same partial recalculation on
                // this view model.
                viewModel.DepthOfCut.RecalculateFunction = () => viewModel.RecalculatePartialAllFeedsSpeeds(null, null);
                viewModel.Speed.RecalculateFunction = () => viewModel.RecalculatePartialAllFeedsSpeeds(null, null);
                viewModel.Feed.RecalculateFunction = () => viewModel.RecalculatePartialAllFeedsSpeeds(null, null);
            }
            catch (Exception ex)
            {
                // The model is returned even when setup fails, with ExceptionMessage holding an
                // error view model for the caller to show.
                result.ExceptionMessage = Bootstrapper.CreateErrorViewModel(ex, "", true);
            }

            return result;
        }


    }
}
