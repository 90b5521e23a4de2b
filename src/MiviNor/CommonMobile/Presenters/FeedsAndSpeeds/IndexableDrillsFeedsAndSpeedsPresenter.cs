/*
 * Builds the UI model for the indexable-drill feeds-and-speeds screen. CreateModel attaches the
 * view model and fills the shared properties through the base presenter. It then replaces the
 * recommendation with a fixed localized text and hooks Speed and Feed to a partial recalculation.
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
    public class IndexableDrillsFeedsAndSpeedsPresenter : FeedsAndSpeedsPresenterBase
    {
        public IndexableDrillsFeedsAndSpeedsPresenter(IWorkflowAggregator workflowAggregator) : base(workflowAggregator)
        {
        }

        #region Model

        public class Model : ModelBase<IndexableDrillFeedsSpeedsViewModel, IFeedAndSpeedIndexableDrillModel>
        {
            /// <summary>
            /// In .NET custom numeric format syntax, this pattern keeps at least one integer digit
            /// and up to eleven optional decimals, dropping trailing zeros. For example, 2.50
            /// prints as "2.5" and 4.0 as "4".
            /// </summary>
            public string DepthOfHoleFormat = "0.###########";
            public string StartingSpeedFormat = "0.###########";
            public string StartingFeedFormat = "0.###########";

            internal override void ResetModelSync()
            {
                base.ResetModelSync();
                // After the base step, recomputes feeds and speeds through the view model on the
                // ResetModel background task.
                ViewModel.RecalculatePartialAllFeedsSpeeds(null, null);
            }
        }
        #endregion


        public Task<Model> CreateModelAsync(IToolAssembly toolAssembly,
            IndexableDrillFeedsSpeedsViewModel viewModel)
        {
            return TaskHelper.StartNewFromCreateModel(() => CreateModel(toolAssembly, viewModel));
        }

        public Model CreateModel(IToolAssembly toolAssembly,
            IndexableDrillFeedsSpeedsViewModel viewModel)
        {
            Logger.Log.Info("IndexableDrillsFeedsAndSpeeds, ToolAssemblyId: {0}", toolAssembly.Info.Id);
            // The object initializer assigns ViewModel before the try block, so the subscription
            // to the view model happens first.
            var result = new Model { ViewModel = viewModel };

            try
            {
                base.FillCommonModelProperties<IFeedAndSpeedIndexableDrillModel>(result, result.ViewModel, toolAssembly);
                // Overwrites any recommendation copied from the view model. A later Recommendation
                // change on the view model still replaces this text.
                result.Recommendation = Common.ClientLocalizableResources.Resource.CuttingSpeedInformation;


                viewModel.Speed.RecalculateFunction = () => viewModel.RecalculatePartialAllFeedsSpeeds(null, null);
                viewModel.Feed.RecalculateFunction = () => viewModel.RecalculatePartialAllFeedsSpeeds(null, null);
            }
            catch (Exception ex)
            {
                // On failure the model is still returned, carrying an error view model in
                // ExceptionMessage, so callers check that property instead of catching an
                // exception.
                result.ExceptionMessage = Bootstrapper.CreateErrorViewModel(ex, "", true);
            }

            return result;
        }


    }
}
