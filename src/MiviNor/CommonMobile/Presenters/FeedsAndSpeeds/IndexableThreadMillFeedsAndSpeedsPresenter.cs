/*
 * Builds the indexable thread mill feeds-and-speeds model for a tool assembly, either directly or
 * through TaskHelper. CreateModel wraps the view model, fills the shared properties through the
 * base presenter, and makes speed and feed edits trigger a partial recalculation. A failure during
 * setup is stored as an error view model on the returned model instead of being thrown. The nested
 * Model only adds display formats and does not override reset.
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
    public class IndexableThreadMillFeedsAndSpeedsPresenter : FeedsAndSpeedsPresenterBase
    {
        public IndexableThreadMillFeedsAndSpeedsPresenter(IWorkflowAggregator workflowAggregator) : base(workflowAggregator)
        {
        }

        public class Model : ModelBase<IndexableThreadMillFeedsSpeedsViewModel, IFeedAndSpeedIndexableThreadMillModel>
        {
            /// <summary>
            /// "0.###########" shows up to eleven decimals and drops trailing zeros, so 250.0 shows
            /// as "250".
            /// </summary>
            public String StartingSpeedFormat = "0.###########";
            public String StartingFeedFormat = "0.###########";
        }

        public Task<Model> CreateModelAsync(IToolAssembly toolAssembly,
            IndexableThreadMillFeedsSpeedsViewModel viewModel)
        {
            return TaskHelper.StartNewFromCreateModel(() => CreateModel(toolAssembly, viewModel));
        }

        public Model CreateModel(IToolAssembly toolAssembly, IndexableThreadMillFeedsSpeedsViewModel viewModel)
        {
            // The log call runs before the try block, so a null toolAssembly or Info throws to the
            // caller.
            Logger.Log.Info("IndexableThreadMillFeedsAndSpeeds, ToolAssemblyId: {0}", toolAssembly.Info.Id);

            var result = new Model
            {
                ViewModel = viewModel
            };

            try
            {
                FillCommonModelProperties(result, result.ViewModel, toolAssembly);
                // Both hooks call the same partial recalculation with null arguments.
                viewModel.Speed.RecalculateFunction = new Action(() => viewModel.RecalculatePartialAllFeedsSpeeds(null, null));
                viewModel.Feed.RecalculateFunction = new Action(() => viewModel.RecalculatePartialAllFeedsSpeeds(null, null));
            }
            catch (Exception e)
            {
                // The model is returned even on failure, with ViewModel set and the hooks possibly
                // not wired.
                result.ExceptionMessage = Bootstrapper.CreateErrorViewModel(e);
            }
            return result;
        }
    }
}
