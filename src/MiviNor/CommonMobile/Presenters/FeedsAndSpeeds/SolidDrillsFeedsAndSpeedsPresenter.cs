/*
 * Builds the feeds-and-speeds model for a solid drill assembly the same way the generic presenter
 * does, except that only speed and feed are wired to recalculate.
 */
using System;
using System.Threading.Tasks;
using MiviNor.Client.Infrastructure.ViewModels.Feeds;
using MiviNor.CommonMobile.Helpers;
using MiviNor.Enumerations.Enum;
using MiviNor.Interface;
using MiviNor.CommonMobile.Interfaces;

namespace MiviNor.CommonMobile.Presenters.FeedsAndSpeeds
{
    public class SolidDrillsFeedsAndSpeedsPresenter: FeedsAndSpeedsPresenterBase
    {
        public SolidDrillsFeedsAndSpeedsPresenter(IWorkflowAggregator workflowAggregator)
            : base(workflowAggregator)
        {
        }

        public Task<SolidDrillsFeedsAndSpeedsPresenter.Model> CreateModelAsync(IToolAssembly toolAssembly, DrillFeedsSpeedsViewModel viewModel)
        {
            return TaskHelper.StartNewFromCreateModel(()=>CreateModel(toolAssembly, viewModel));
        }

        public SolidDrillsFeedsAndSpeedsPresenter.Model CreateModel(IToolAssembly toolAssembly, DrillFeedsSpeedsViewModel viewModel)
        {
            // The assembly id is logged outside the try block, so a null toolAssembly throws here
            // instead of being turned into ExceptionMessage.
            Logger.Log.Info("SolidDrillsFeedsAndSpeeds, ToolAssemblyId: {0}", toolAssembly.Info.Id);

            var model = new Model();
            model.ViewModel = viewModel;

            // Failures become ExceptionMessage on the returned model rather than an exception, so
            // callers need to check it.
            try
            {
                base.FillCommonModelProperties(model, model.ViewModel, toolAssembly);
                // Each edit of speed or feed reruns the partial recalculation of all feeds and
                // speeds.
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

        public class Model : ModelBase<DrillFeedsSpeedsViewModel, IFeedAndSpeedDrillModel>
        {
            /// <summary>
            /// Shows up to eleven decimals with trailing zeros dropped; for example, 1.2500 shows
            /// as 1.25.
            /// </summary>
            public string StartingSpeedFormat = "0.###########";
            public string StartingFeedFormat = "0.###########";
        }    
    }
}
