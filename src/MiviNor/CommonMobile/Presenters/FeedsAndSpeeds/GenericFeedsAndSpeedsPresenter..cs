/*
 * Builds the feeds-and-speeds model for a generic tool assembly. CreateModel fills the shared
 * properties through the base presenter and wires each cutting input to recalculate the view
 * model. CreateModelAsync runs the same work through TaskHelper.
 */
using System;
using System.Threading.Tasks;
using MiviNor.Client.Infrastructure.ViewModels.Feeds;
using MiviNor.CommonMobile.Helpers;
using MiviNor.Interface;
using MiviNor.CommonMobile.Interfaces;

namespace MiviNor.CommonMobile.Presenters.FeedsAndSpeeds
{
    public class GenericFeedsAndSpeedsPresenter: FeedsAndSpeedsPresenterBase
    {
        public GenericFeedsAndSpeedsPresenter(IWorkflowAggregator workflowAggregator)
            : base(workflowAggregator)
        {
        }

        public Task<GenericFeedsAndSpeedsPresenter.Model> CreateModelAsync(IToolAssembly toolAssembly, GenericFeedsSpeedsViewModel viewModel)
        {
            return TaskHelper.StartNewFromCreateModel(() => CreateModel(toolAssembly, viewModel ));
        }

        public GenericFeedsAndSpeedsPresenter.Model CreateModel(IToolAssembly toolAssembly, GenericFeedsSpeedsViewModel viewModel)
        {
            Logger.Log.Info("GenericFeedsSpeedsViewModel, ToolAssemblyId: {0}", toolAssembly.Info.Id);

            var model = new Model();
            model.ViewModel = viewModel;

            // Any failure is stored as ExceptionMessage instead of being thrown, and the model is
            // still returned with its ViewModel set. Recalculation hooks after a failing step stay
            // unassigned.
            try
            {
                base.FillCommonModelProperties(model, model.ViewModel, toolAssembly);
                // A change to axial depth, radial depth, speed or feed each triggers the same
                // partial recalculation of all values.
                viewModel.AxialDepthOfCut.RecalculateFunction = () => viewModel.RecalculatePartialAllFeedsSpeeds();
                viewModel.RadialDepthOfCut.RecalculateFunction = () => viewModel.RecalculatePartialAllFeedsSpeeds();
                viewModel.Speed.RecalculateFunction = () => viewModel.RecalculatePartialAllFeedsSpeeds();
                viewModel.Feed.RecalculateFunction = () => viewModel.RecalculatePartialAllFeedsSpeeds();
            }
            catch (Exception ex)
            {
                model.ExceptionMessage = Bootstrapper.CreateErrorViewModel(ex);
                return model;
            }
            return model;
        }

        public class Model : ModelBase<GenericFeedsSpeedsViewModel, MiviNor.Interface.IGenericFeedAndSpeedDataModel>
        {
            /// <summary>
            /// Custom numeric format with up to eleven decimals and no trailing zeros, so 2.50
            /// shows as 2.5 and 3.0 as 3.
            /// </summary>
            public string AxialDepthFormat = "0.###########";
            public string RadialWidthFormat = "0.###########";
            public string StartingFeedFormat = "0.###########";
            public string StartingSpeedFormat = "0.###########";
            public string WorkpieceDiameterFormat = "0.###########";
        }
    }
}
