/*
 * Builds the mobile list of machining strategies for a feature sequence group. CreateModel
 * registers a new sequences page view model with the workflow aggregator and returns a Model whose
 * CalculatedModel task builds the tree model. Each sequence becomes a tree item with an image and
 * a title. Custom-tool sequences are shown bold with an overlay icon, and clicking one either runs
 * its tool command or shows its description. Clicking any other sequence loads its results.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MiviNor.Client.Infrastructure.Factories;
using MiviNor.Client.Infrastructure.ViewModels.Machining;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.CommonMobile.Helpers;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.CommonMobile.Models;
using MiviNor.CommonMobile.Presenters.TreeView;
using MiviNor.Interface;
using MiviNor.MobilePresenters.Models.UiModelsBase;
using MiviNor.MobilePresenters.Presenters.TreeView.Models;

namespace MiviNor.CommonMobile.Presenters.ToolAdvisor
{
    public class FeatureSequenceListPresenter
    {
        readonly IWorkflowAggregator _workflowAggregator;
        readonly IUser _user;
        private readonly NavigationBarModelProducer2 _navigationBarModelProducer;

        public FeatureSequenceListPresenter(IWorkflowAggregator workflowAggregator, IUser user, NavigationBarModelProducer2 navigationBarModelProducer)
        {
            _workflowAggregator = workflowAggregator;
            _user = user;
            _navigationBarModelProducer = navigationBarModelProducer;
        }

        public Model CreateModel(IMachiningSequenceGroup featureStrategy)
        {
            Logger.Log.Info($"{nameof(FeatureSequenceListPresenter)}.CreateModel {featureStrategy}");
            var viewModel = new MachiningSequencesListPageViewModel(_workflowAggregator.ApplicationContext);
            // Registration happens synchronously, before the tree model calculation is started.
            _workflowAggregator.SetActiveViewModelForDal(viewModel);

            return new Model
            {
                LoadingMessage = Resource.LoadingData,
                CalculatedModel = TaskHelper.StartNewFromCreateModel(() => CreateCalculatedModel(featureStrategy, viewModel))
            };
        }

        /// <summary>
        /// Reads the current tool assembly once and passes the same instance to both the navigation
        /// producer and the sequence factory.
        /// </summary>
        private FeatureSequenceTreeViewModel CreateCalculatedModel(IMachiningSequenceGroup featureSequenceGroup, MachiningSequencesListPageViewModel viewModel)
        {
            var currentToolAssembly = _user.CurrentJob.CurrentToolAssembly;

            NavigationBarModel navigation = null;
            navigation = _navigationBarModelProducer.GenerateNavigation(currentToolAssembly, featureSequenceGroup);

            var model = new FeatureSequenceTreeViewModel
            {
                NavigationBarModel = navigation,
                Title = Resource.SelectMachiningStrategy,
                Items = new List<ISingleTreeItemModel>()
            };
            var feature = featureSequenceGroup;


            // The factory gets the group's sequences together with its feature id, parameters,
            // unit, machine id and machine component id.
            var sequences = DataToViewModelFactory.CreateMachiningFeatureSequencesViewModels(currentToolAssembly,
                feature.Sequences,
                feature.FeatureId,
                feature.FeatureParameters,
                feature.Unit,
                feature.MachineId,
                feature.MachineComponentId);
            foreach (var sequence in sequences)
            {
                // Per-iteration local that the click lambdas capture.
                var sequenceCopy = sequence;
                var imageId = sequence.ImageId;
                // Custom-tool sequences use their own image URL; all others map ImageId through
                // the sequence image converter.
                var image = sequenceCopy is MachiningFeatureCustomToolSequenceViewModel
                    ? (sequenceCopy as MachiningFeatureCustomToolSequenceViewModel).ImageUri.Url
                    : Client.Infrastructure.Converters.AsyncSequenceImageConverterHelper.GetImagePath(imageId).UriToMobileImagePath();
                var itemModel = new SingleTreeItemModel
                {
                    Image = image,
                    Title = sequence.Name

                };
                var custom = sequenceCopy as MachiningFeatureCustomToolSequenceViewModel;

                if (custom != null)
                {
                    // If the command can execute, it runs on a long-running task so the click
                    // handler returns at once. Otherwise a message box resolved from the container
                    // shows the custom sequence's description.
                    itemModel.OnClick = (x) =>
                    {
                        if (sequenceCopy.ToolPressedCommand.CanExecute(null))
                            TaskHelper.StartNewLongRunning(() =>
                            {
                                sequenceCopy.ToolPressedCommand.Execute(null);
                            }
                                );
                        else
                            _workflowAggregator.Container.Resolve<IMessageBox>()
                                .ShowMessageBox(null, custom.Description);
                    };
                    itemModel.IsBold = true;
                    itemModel.OverlayImage1 = new OverlayImage { Alignment = OverlayImageAlignment.TopLeft, Image = "/Icons/FromDesktop/new.png" };
                }
                else
                {
                    itemModel.OnClick = (x) =>
                    {
                        // Runs synchronously inside the click handler.
                        sequenceCopy.LoadSequenceResults();
                    };
                }

                model.Items.Add(itemModel);

            }




            return model;
        }

       

        public class Model : ModelBase
        {
            /// <summary>
            /// Internal so that only this assembly creates models, as CreateModel does.
            /// </summary>
            internal Model()
            {
            }

            public Task<FeatureSequenceTreeViewModel> CalculatedModel { get; internal set; }
        }
    }
}
