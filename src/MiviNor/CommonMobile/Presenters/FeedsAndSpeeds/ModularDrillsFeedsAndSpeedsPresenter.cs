/*
 * Builds the UI model for the modular-drill feeds-and-speeds screen. CreateModel attaches the view
 * model and fills the shared properties through the base presenter. It then hooks Speed and Feed
 * to a partial recalculation. CreateModelAsync runs the same CreateModel through TaskHelper, and
 * this model keeps the base ResetModelSync.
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
    public class ModularDrillsFeedsAndSpeedsPresenter : FeedsAndSpeedsPresenterBase
    {
        public ModularDrillsFeedsAndSpeedsPresenter(IWorkflowAggregator workflowAggregator) : base(workflowAggregator)
        {
        }

        #region Model

        public class Model : ModelBase<ModularDrillFeedsSpeedsViewModel, IFeedAndSpeedDrillModel>
        {
            /// <summary>
            /// In .NET custom numeric format syntax, these patterns show at least one integer digit
            /// and up to eleven decimals without trailing zeros. For example, 1.200 prints as
            /// "1.2".
            /// </summary>
            public string StartingSpeedFormat = "0.###########";
            public string StartingFeedFormat = "0.###########";
        }
        #endregion


        public Task<Model> CreateModelAsync(IToolAssembly toolAssembly,
            ModularDrillFeedsSpeedsViewModel viewModel)
        {
            return TaskHelper.StartNewFromCreateModel(() => CreateModel(toolAssembly, viewModel));
        }

        public Model CreateModel(IToolAssembly toolAssembly,
            ModularDrillFeedsSpeedsViewModel viewModel)
        {
            Logger.Log.Info("ModularDrillsFeedsAndSpeeds, ToolAssemblyId: {0}", toolAssembly.Info.Id);
            var result = new Model { ViewModel = viewModel };

            try
            {
                // Waits for the data to be ready and copies the tool assembly, machine options,
                // data model and recommendation; any exception lands in the catch below.
                base.FillCommonModelProperties<IFeedAndSpeedDrillModel>(result, result.ViewModel, toolAssembly);

                // Editing Speed or Feed reruns the partial recalculation on the same view model.
                viewModel.Speed.RecalculateFunction = () => viewModel.RecalculatePartialAllFeedsSpeeds(null, null);
                viewModel.Feed.RecalculateFunction = () => viewModel.RecalculatePartialAllFeedsSpeeds(null, null);
            }
            catch (Exception ex)
            {
                // The model is returned even on failure, with the error view model in
                // ExceptionMessage.
                result.ExceptionMessage = Bootstrapper.CreateErrorViewModel(ex, "", true);
            }

            return result;
        }

    }
}
