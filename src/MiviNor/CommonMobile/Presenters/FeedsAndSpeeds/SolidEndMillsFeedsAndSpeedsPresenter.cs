/*
 * Builds the solid end mill feeds-and-speeds model for a tool assembly, either directly or through
 * TaskHelper. CreateModel wraps the view model, fills the shared properties, and wires four inputs
 * to recalculation. Changes to axial depth or radial width trigger the refresh-all recalculation,
 * while changes to speed or feed trigger the partial one. A setup failure is stored as an error
 * view model on the returned model instead of being thrown. The nested Model adds three display
 * formats.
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
    public class SolidEndMillsFeedsAndSpeedsPresenter : FeedsAndSpeedsPresenterBase
    {
        public SolidEndMillsFeedsAndSpeedsPresenter(IWorkflowAggregator workflowAggregator) : base(workflowAggregator)
        {
        }

        public class Model : ModelBase<EndMillFeedsSpeedsViewModel, IFeedAndSpeedEndMillModel>
        {
            /// <summary>
            /// Each format shows up to eleven decimals with trailing zeros dropped, so 0.50 shows
            /// as "0.5".
            /// </summary>
            public String AxialDepthFormat = "0.###########";
            public String RadialWidthFormat = "0.###########";
            public String StartingSpeedFormat = "0.###########";
        }

        public Task<Model> CreateModelAsync(IToolAssembly toolAssembly,
            EndMillFeedsSpeedsViewModel viewModel)
        {
            return TaskHelper.StartNewFromCreateModel(() => CreateModel(toolAssembly, viewModel));
        }

        public Model CreateModel(IToolAssembly toolAssembly, EndMillFeedsSpeedsViewModel viewModel)
        {
            // The log call runs outside the try block, so a null toolAssembly or Info reaches the
            // caller as an exception.
            Logger.Log.Info("SolidEndMillsFeedsAndSpeeds, ToolAssemblyId: {0}", toolAssembly.Info.Id);

            var result = new Model
            {
                ViewModel = viewModel
            };

            try
            {
                FillCommonModelProperties(result, result.ViewModel, toolAssembly);

                // Cut depth and width use RecalculateRefreshAllFeedsSpeeds, unlike speed and feed
                // below, which use the partial recalculation.
                viewModel.AxialDepthOfCut.RecalculateFunction = new Action(() => viewModel.RecalculateRefreshAllFeedsSpeeds(null, null));
                viewModel.RadialWidthOfCut.RecalculateFunction = new Action(() => viewModel.RecalculateRefreshAllFeedsSpeeds(null, null));
                viewModel.Speed.RecalculateFunction = new Action(() => viewModel.RecalculatePartialAllFeedsSpeeds(null, null));
                viewModel.Feed.RecalculateFunction = new Action(() => viewModel.RecalculatePartialAllFeedsSpeeds(null, null));
            }
            catch (Exception e)
            {
                // If an earlier hook assignment throws, the hooks after it stay unwired, and the
                // model is still returned with this error.
                result.ExceptionMessage = Bootstrapper.CreateErrorViewModel(e);
            }
            return result;
        }

    }
}
