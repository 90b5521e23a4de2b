/*
 * Builds the UI model for the solid thread-mill feeds-and-speeds screen. CreateModel attaches the
 * view model and fills the shared properties through the base presenter. It then gives only Speed
 * a partial-recalculation callback. ResetModelSync recalculates through the view model after the
 * base step, and CreateModelAsync runs the same CreateModel through TaskHelper.
 */
using System;
using MiviNor.Client.Infrastructure.ViewModels.Feeds;
using MiviNor.CommonMobile.Helpers;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.CommonMobile.Models;
using MiviNor.Interface;

namespace MiviNor.CommonMobile.Presenters.FeedsAndSpeeds
{
    public class ThreadMillsFeedsAndSpeedsPresenter : FeedsAndSpeedsPresenterBase
    {
        public ThreadMillsFeedsAndSpeedsPresenter(IWorkflowAggregator workflowAggregator) : base(workflowAggregator)
        {
        }

        #region Model

        public class Model : ModelBase<SolidThreadMillFeedsSpeedsViewModel, IFeedAndSpeedSolidThreadMillModel>
        {
            /// <summary>
            /// In .NET custom numeric format syntax, this pattern keeps one integer digit and up to
            /// eleven decimals with trailing zeros dropped. For example, 1000.0 prints as "1000".
            /// </summary>
            public string StartingSpeedFormat = "0.###########";


            internal override void ResetModelSync()
            {
                base.ResetModelSync();
                // Recomputes feeds and speeds through the view model on the ResetModel background
                // task.
                ViewModel.RecalculatePartialAllFeedsSpeeds(null, null);
            }
        }
        #endregion


        public System.Threading.Tasks.Task<Model> CreateModelAsync(IToolAssembly toolAssembly,
            SolidThreadMillFeedsSpeedsViewModel viewModel)
        {
            return TaskHelper.StartNewFromCreateModel(() => CreateModel(toolAssembly, viewModel));
        }

        public Model CreateModel(IToolAssembly toolAssembly,
            SolidThreadMillFeedsSpeedsViewModel viewModel)
        {
            Logger.Log.Info("ThreadMillsFeedsAndSpeeds, ToolAssemblyId: {0}", toolAssembly.Info.Id);
            var result = new Model { ViewModel = viewModel };

            try
            {
                base.FillCommonModelProperties<IFeedAndSpeedSolidThreadMillModel>(result, result.ViewModel, toolAssembly);

                // Only Speed gets a recalculation callback in this presenter.
                viewModel.Speed.RecalculateFunction = () => viewModel.RecalculatePartialAllFeedsSpeeds(null, null);
            }
            catch (Exception ex)
            {
                // The model is still returned on failure, with the error view model stored in
                // ExceptionMessage.
                result.ExceptionMessage = Bootstrapper.CreateErrorViewModel(ex, "", true);
            }

            return result;
        }


    }
}
