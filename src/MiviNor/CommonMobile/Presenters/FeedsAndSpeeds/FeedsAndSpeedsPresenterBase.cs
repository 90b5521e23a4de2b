/*
 * Builds the shared parts of the feeds-and-speeds screens: a navigation bar for a tool assembly,
 * and UI models that wrap a feeds-and-speeds view model. A derived presenter creates a model and
 * assigns its view model, which subscribes the model to the view model's property changes. It then
 * calls FillCommonModelProperties, which copies in the tool assembly, the machine options and the
 * data model once the data is ready. From then on the model mirrors the view model's
 * Recommendation, saves the view model's data on Close and releases the view model on Dispose.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.ViewModels.Feeds;
using MiviNor.CommonMobile.Helpers;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.CommonMobile.Models;
using MiviNor.CommonMobile.Presenters.TaskPanel;
using MiviNor.Data.FeedAndSpeed;
using MiviNor.Interface;
using MiviNor.MobilePresenters.Models.UiModelsBase;

namespace MiviNor.CommonMobile.Presenters.FeedsAndSpeeds
{
    public abstract class FeedsAndSpeedsPresenterBase
    {
        protected readonly IWorkflowAggregator _workflowAggregator;

        protected FeedsAndSpeedsPresenterBase(IWorkflowAggregator workflowAggregator)
        {
            _workflowAggregator = workflowAggregator;
        }


        /// <summary>
        /// Produces a bar with two items. The first shows the assembly title and opens the assembly
        /// view when clicked. The second shows the feeds-and-speeds label and has no click action.
        /// The constructor receives a callback that shows feeds and speeds for the same assembly.
        /// </summary>
        protected NavigationBarModel CreateNavigationBarModel(IToolAssembly toolAssembly)
        {
            return new NavigationBarModel(() => _workflowAggregator.ShowFeedsAndSpeeds(toolAssembly))
            {
                Items =
                {
                    new NavigationBarItem
                    {
                        ShouldBeSelected = true,
                        OnClick = () => _workflowAggregator.ShowAssemblyView(toolAssembly),
                        Text = toolAssembly.Info.Title,
                    },
                    new NavigationBarItem
                    {
                        ShouldBeSelected = false,
                        OnClick = null,
                        Text = Common.ClientLocalizableResources.Resource.FeedsAndSpeeds,
                    }
                }
            };
        }

        public abstract class NonGenericFeedsAndSpeedsModelBase : ModelBase, ITaskPanelToolAssemblyButtonProvider, IModel
        {
            public NavigationBarModel NavigationBarModel { get; set; }
            public Client.Infrastructure.View_Models.Machining.MachineOptionsSelectionViewModel MachineOptionsSelectionViewModel { get; internal set; }
            /// <summary>
            /// Returns at once, because ResetModelSync runs on a thread-pool task that is not
            /// awaited here.
            /// </summary>
            public void ResetModel()
            {
                Task.Factory.StartNew(() =>
                {
                    ResetModelSync();
                });
            }
            /// <summary>
            /// Runs on the background task from ResetModel. The drill, tap and thread-mill models
            /// override it, call this base first and then recalculate through their view model.
            /// </summary>
            internal virtual void ResetModelSync()
            {
                System.Console.WriteLine(ToolAssembly.FeedsAndSpeedsDataModel.FeedResults.ToList().ToString());
            }
            public IFeedsAndSpeedsDataModel FeedsAndSpeedsDataModel { get; set; }
            public IToolAssembly ToolAssembly { get; set; }


            private string _recommendation;
            public string Recommendation
            {
                get => _recommendation;
                // Settable only within this assembly. Every assignment raises a change
                // notification, including the empty string set by the constructor.
                internal set
                {
                    _recommendation = value;
                    OnPropertyChanged(nameof(Recommendation));
                }
            }
            protected NonGenericFeedsAndSpeedsModelBase()
            {
                Recommendation = "";
            }
        }

        public abstract class ModelBase<TVm, TV> :
            NonGenericFeedsAndSpeedsModelBase, IDisposable, IFeedsAndSpeedsWithApAeImage
            where TVm : FeedsSpeedsViewModel<TV>
            where TV : class, IFeedsAndSpeedsDataModel
        {
            private TVm _viewModel;
            public TVm ViewModel
            {
                get => _viewModel;
                // Detaches the handler from the previous view model and disposes that view model
                // before storing and subscribing to the new one, so only the current view model
                // can push Recommendation updates.
                set
                {
                    UnsubscribeFromViewModel();

                    _viewModel = value;

                    ViewModel.PropertyChanged += ViewModelOnPropertyChanged;
                }
            }

            protected virtual void ViewModelOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
            {
                // Matches on the name string "Recommendation", so only a view-model property with
                // that name triggers the copy. View models that lack
                // IFeedsAndSpeedsWithRecommendation are ignored.
                if (propertyChangedEventArgs.PropertyName == nameof(Recommendation))
                {
                    if (ViewModel is IFeedsAndSpeedsWithRecommendation vm)
                    {
                        Recommendation = vm.Recommendation;
                    }
                }
            }

            public override Task Close()
            {
                // Saves the view model's data before the base close runs; when there is no view
                // model, nothing is saved.
                ViewModel?.SaveData();

                return base.Close();
            }


            public void Dispose()
            {
                UnsubscribeFromViewModel();
            }

            private void UnsubscribeFromViewModel()
            {
                if (ViewModel != null)
                {
                    ViewModel.PropertyChanged -= ViewModelOnPropertyChanged;
                    ViewModel.Dispose();
                }
            }

            /// <summary>
            /// Both properties read the current view model directly, so ViewModel must be set
            /// before they are read.
            /// </summary>
            public bool ApAeImageVisible => ViewModel.ApAeImage != null;

            public bool IsDryMachiningAvailable => ViewModel.IsDryMachiningAvailable;
        }


        protected virtual void FillCommonModelProperties<TV>(NonGenericFeedsAndSpeedsModelBase model,
            FeedsSpeedsViewModel<TV> viewModel, IToolAssembly toolAssembly)
            where TV : class, IFeedsAndSpeedsDataModel

        {
            try
            {
                model.ToolAssembly = toolAssembly;
                // The cast requires the concrete FeedsAndSpeedsDataModel. Any other implementation
                // throws here, after ToolAssembly has already been set, and the catch below logs
                // the exception and rethrows it.
                var dataModel = (FeedsAndSpeedsDataModel)toolAssembly.FeedsAndSpeedsDataModel;

                // Blocks the calling thread until the task that TaskHelper.ComplexTask builds
                // around dataModel.DataReady completes, so the assignments below see a loaded data
                // model.
                TaskHelper
                    .ComplexTask(() => dataModel.DataReady)
                    .Wait();

                model.MachineOptionsSelectionViewModel = viewModel.MachineOptionViewModel;
                model.FeedsAndSpeedsDataModel = dataModel;

                TaskHelper
                    .ComplexTask(() => dataModel.DataReady)
                    .Wait();

                viewModel.ModelInfo.DataReady = true;

                // Copies the view model's current recommendation once; later changes arrive
                // through ViewModelOnPropertyChanged.
                if (viewModel is IFeedsAndSpeedsWithRecommendation vm)
                {
                    model.Recommendation = vm.Recommendation;
                }

                Logger.Log.Debug("FillCommonModelProperties finished");
            }

            catch (Exception ex)
            {
                // Rethrows so that the derived CreateModel catch can turn the failure into an
                // error view model on its result.
                Logger.Log.Error("Exception in FeedsAndSpeeds {0}", ex);
                throw;
            }
        }




    }
}
