/*
 * Builds the UI model for the indexable-mill feeds-and-speeds screen. CreateModel attaches the
 * view model and fills the shared properties through the base presenter. It then sets
 * recalculation callbacks on the axial depth, radial width, speed and feed inputs.
 * CreateModelAsync runs the same CreateModel through TaskHelper.
 */
using System;
using System.Threading.Tasks;
using MiviNor.Client.Infrastructure.ViewModels.Feeds;
using MiviNor.CommonMobile.Helpers;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.CommonMobile.Models;
using MiviNor.Interface;
using MiviNor.MobilePresenters.Models.UiModelsBase;

namespace MiviNor.CommonMobile.Presenters.FeedsAndSpeeds
{
    public class IndexableMillFeedsAndSpeedsPresenter : FeedsAndSpeedsPresenterBase
    {
        public IndexableMillFeedsAndSpeedsPresenter(IWorkflowAggregator workflowAggregator) : base(workflowAggregator)
        {
        }

        #region Model

        public class Model : ModelBase<IndexableMillFeedsSpeedsViewModel, IFeedAndSpeedIndexableMillModel>
        {
            /// <summary>
            /// In .NET custom numeric format syntax, these patterns print at least one integer
            /// digit and up to eleven decimals without trailing zeros. For example, 0.750 prints as
            /// "0.75".
            /// </summary>
            public string AxialDepthFormat = "0.###########";
            public string RadialWidthFormat = "0.###########";
            public string StartingSpeedFormat = "0.###########";
            public string StartingFeedFormat = "0.###########";
        }
        #endregion


        public Task<Model> CreateModelAsync(IToolAssembly toolAssembly,
            IndexableMillFeedsSpeedsViewModel viewModel)
        {
            return TaskHelper.StartNewFromCreateModel(() => CreateModel(toolAssembly, viewModel));
        }

        public Model CreateModel(IToolAssembly toolAssembly,
            IndexableMillFeedsSpeedsViewModel viewModel)
        {
            Logger.Log.Info("IndexableMillFeedsAndSpeeds, ToolAssemblyId: {0}", toolAssembly.Info.Id);
            var result = new Model { ViewModel = viewModel };

            try
            {
                base.FillCommonModelProperties<IFeedAndSpeedIndexableMillModel>(result, result.ViewModel, toolAssembly);

                // Changes to depth and width use the refresh variant of recalculation, while Speed
                // and Feed below use the partial variant.
                viewModel.AxialDepthOfCut.RecalculateFunction = () => viewModel.RecalculateRefreshAllFeedsSpeeds(null, null);
                viewModel.RadialWidthOfCut.RecalculateFunction = () => viewModel.RecalculateRefreshAllFeedsSpeeds(null, null);

                viewModel.Speed.RecalculateFunction = () => viewModel.RecalculatePartialAllFeedsSpeeds(null, null);
                viewModel.Feed.RecalculateFunction = () => viewModel.RecalculatePartialAllFeedsSpeeds(null, null);
            }
            catch (Exception ex)
            {
                // On failure the model is still returned, carrying an error view model in
                // ExceptionMessage.
                result.ExceptionMessage = Bootstrapper.CreateErrorViewModel(ex, "", true);
            }

            return result;
        }


    }
}
