/*
 * Builds the tool advisor feature page model in a background task and returns the model at once.
 * The page gets a Continue menu button and, when the view model allows it, a Return to feature
 * list button placed first. The background task waits for the machining feature page view model to
 * load. It then wraps the feature property groups as cutting option groups and adds a machine and
 * turret group. The machine group is two unbound comboboxes kept in sync with a
 * MachineOptionsSelectionViewModel in both directions: UI changes go through weak event handlers,
 * and view model changes go through a property change listener. Failures never escape the task;
 * they are stored on the model's ExceptionMessage and the task returns null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MiviNor.Client.Infrastructure;
using MiviNor.Client.Infrastructure.Controllers;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Client.Infrastructure.View_Models.Core;
using MiviNor.Client.Infrastructure.View_Models.Machine;
using MiviNor.Client.Infrastructure.View_Models.Machining;
using MiviNor.Client.Infrastructure.ViewModels.Machining;
using MiviNor.CommonMobile.Helpers;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.CommonMobile.Presenters.Jobs;
using MiviNor.CommonMobile.Presenters.TreeView;
using MiviNor.CommonMobile.Presenters.User;
using MiviNor.CommonMobile.Tasks;
using MiviNor.Data;
using MiviNor.Enumerations.Constants;
using MiviNor.Interface;
using MiviNor.Interface.ApplicationData;
using MiviNor.MobilePresenters.Models;
using MiviNor.MobilePresenters.Models.UiModelsBase;

namespace MiviNor.CommonMobile.Presenters.ToolAdvisor
{
    /// <summary>
    /// Builds the feature page with cutting options and machine and turret selection; Dispose
    /// releases the binder this presenter set up for the machine group.
    /// </summary>
    public class FeaturePagePresenter : IDisposable
    {
        readonly IWorkflowAggregator _workflowAggregator;

        readonly IUser _user;

        readonly NavigationBarModelProducer2 _navigationBarModelProducer;

        readonly IWorkpieceMaterialService _workpieceMaterialService;

        readonly CreateTempToolAssemblyTask _createTempToolAssemblyTask;

        /// <summary>
        /// Not readonly, unlike the other dependencies; the first CreateModel overload reads and
        /// may clear the controller's cached feature page view model.
        /// </summary>
        ToolAdvisorSearchController _toolAdvisorSearchController;

        /// <summary>
        /// Static, so only the binder from the latest CreateMachineGroup call is kept;
        /// creating a second page replaces it.
        /// </summary>
        public static PropertyChangeListener<MachineOptionsSelectionViewModel> _modelBinder;

        /// <summary>
        /// Per-instance copy of the static binder, taken right after this presenter builds its
        /// machine group, so Dispose releases the right one even if another page replaces the
        /// static field later.
        /// </summary>
        PropertyChangeListener<MachineOptionsSelectionViewModel> _pageModelBinder;

        public FeaturePagePresenter(
            IWorkflowAggregator workflowAggregator,
            CreateTempToolAssemblyTask createTempToolAssemblyTask,
            IUser user, 
            ToolAdvisorSearchController toolAdvisorSearchController,
            NavigationBarModelProducer2 navigationBarModelProducer,
            IWorkpieceMaterialService workpieceMaterialService)
        {
            _workflowAggregator = workflowAggregator;
            _createTempToolAssemblyTask = createTempToolAssemblyTask;
            _user = user;
            _navigationBarModelProducer = navigationBarModelProducer;
            _workpieceMaterialService = workpieceMaterialService;
            _toolAdvisorSearchController = toolAdvisorSearchController;
        }

        /// <summary>
        /// Entry point used when the page is opened from a feature tree leaf; the page's view model
        /// comes from the search controller's cache.
        /// </summary>
        public Model CreateModel(IFeatureItemsLeafSourceInfo nodeSourceInfo)
        {
            Logger.Log.Info("FeaturePagePresenter.CreateModel "+nodeSourceInfo.ToString());

            Model model = new Model {LoadingMessage = Common.ClientLocalizableResources.Resource.LoadingFeatures, Units = _user.Preferences.BaseUnit};
            // Everything below runs inside the background task; the returned model is usable right
            // away and CalculatedModel completes with the page view model or null.
            model.CalculatedModel = TaskHelper.StartNewFromCreateModel<FeaturePageViewModel>(() =>
            {
                try
                {
                    // Continue reads CalculatedModel.Result, so a click waits for the calculation
                    // and then calls Continue on the resulting page.
                    model.ContinueButton = new ButtonWithImageModel(
                        "/Icons/FromDesktop/tooladvisor.png",
                        Common.ClientLocalizableResources.Resource.Continue,
                        () => model.CalculatedModel.Result.Continue());

                    model.Menu.Add(model.ContinueButton);

                    // Ensures the user has a current job and tool assembly before
                    // CurrentToolAssembly is read on the next line.
                    _createTempToolAssemblyTask.CheckAndCreateTempJobAndToolAssemblyIfNeeded(_user);
                    var toolAssembly = _user.CurrentJob.CurrentToolAssembly;

                    // A cached view model built for a different source node is discarded, so a
                    // page for one leaf is not shown for another.
                    if (_toolAdvisorSearchController._machiningFeaturePageViewModel != null && _toolAdvisorSearchController._machiningFeaturePageViewModel.__sourceInfo != nodeSourceInfo)
                        _toolAdvisorSearchController._machiningFeaturePageViewModel = null;

                    var navigationBarModel = _navigationBarModelProducer.GenerateNavigation(toolAssembly, nodeSourceInfo);

                    // Reads the controller field again instead of keeping the value checked above,
                    // so it sees whatever the controller holds after navigation was generated.
                    var viewModel = _toolAdvisorSearchController._machiningFeaturePageViewModel;

                    _workflowAggregator.SetActiveViewModelForDal(viewModel);

                    if (viewModel.ReturnToFeatureListCommandIsAvailable)
                    {
                        model.ReturnToFeaturesButton = new ButtonWithImageModel(
                            "/Icons/FromDesktop/feature_default.png", Common.ClientLocalizableResources.Resource.ReturnToFeatureList, () =>
                            {
                                _workflowAggregator.ShowJobEditScreen(toolAssembly.Info.JobOwner, EditJobSubviewType.Features);
                                return TaskHelper.CompletedTask;
                            });
                        model.ReturnToFeaturesButton.Enabled = true;
                        // Inserted at index 0 so Return to feature list comes before Continue in
                        // the menu.
                        model.Menu.Insert(0, model.ReturnToFeaturesButton);
                    }

                    var presenterModel = CreateCalculatedModel(toolAssembly, viewModel, model);
                    // A null result means CreateCalculatedModel already stored an error or
                    // notification on the model.
                    if (presenterModel == null)
                        return null;
                    presenterModel.NavigationBarModel = navigationBarModel;

                    return presenterModel;
                } catch (Exception exception)
                {
                    model.ExceptionMessage = Bootstrapper.CreateErrorViewModel(exception);
                    return null;
                }
            });

            return model;
        }

        /// <summary>
        /// Used when the caller already holds the page view model: the tool assembly comes from
        /// that view model, no temporary job is created, and navigation is generated from the
        /// assembly alone.
        /// </summary>
        public Model CreateModel(MachiningFeaturePageViewModel viewModel)
        {
            Logger.Log.Info("FeaturePagePresenter.CreateModel2 ");

            Model model = new Model {LoadingMessage = Common.ClientLocalizableResources.Resource.LoadingFeatures, Units = _user.Preferences.BaseUnit};
            model.CalculatedModel = TaskHelper.StartNewFromCreateModel<FeaturePageViewModel>(() =>
            {
                try
                {
                    model.ContinueButton = new ButtonWithImageModel(
                        "/Icons/FromDesktop/tooladvisor.png",
                        Common.ClientLocalizableResources.Resource.Continue,
                        () => model.CalculatedModel.Result.Continue());

                    model.Menu.Add(model.ContinueButton);

                    var toolAssembly = viewModel.GetCurrentAssembly();

                    var navigationBarModel = _navigationBarModelProducer.GenerateNavigation(toolAssembly);

                    if (viewModel.ReturnToFeatureListCommandIsAvailable)
                    {
                        model.ReturnToFeaturesButton = new ButtonWithImageModel(
                            "/Icons/FromDesktop/feature_default.png", Common.ClientLocalizableResources.Resource.ReturnToFeatureList, () =>
                            {
                                _workflowAggregator.ShowJobEditScreen(toolAssembly.Info.JobOwner, EditJobSubviewType.Features);
                                return TaskHelper.CompletedTask;
                            });
                        model.ReturnToFeaturesButton.Enabled = true;
                        model.Menu.Insert(0, model.ReturnToFeaturesButton);
                    }

                    var presenterModel = CreateCalculatedModel(toolAssembly, viewModel, model);
                    if (presenterModel == null)
                        return null;
                    presenterModel.NavigationBarModel = navigationBarModel;

                    return presenterModel;
                }
                catch (Exception exception)
                {
                    model.ExceptionMessage = Bootstrapper.CreateErrorViewModel(exception);
                    return null;
                }
            });

            return model;
        }

        /// <summary>
        /// Blocks until the view model's loading task finishes; a failed load, or a view model
        /// reporting that feature parameters are unavailable, leaves a message on the model and
        /// returns null.
        /// </summary>
        FeaturePageViewModel CreateCalculatedModel(IToolAssembly toolAssembly, MachiningFeaturePageViewModel viewModel, Model model)
        {
            try
            {
                viewModel.LoadingTask.Wait();
            }
            catch (Exception exception)
            {
                model.ExceptionMessage = Bootstrapper.CreateErrorViewModel(exception);
                return null;
            }

            if (viewModel.FeatureParametersNotAvailable)
            {
                // The view model's Notification is shown in place of an exception message.
                model.ExceptionMessage = viewModel.Notification;
                return null;
            }

            // The page view model is given this presenter, so its groups can be rebuilt through
            // the internal Create methods.
            return new FeaturePageViewModel(viewModel, model, _workflowAggregator, toolAssembly, this)
            {
                CuttingOptionsGroups = CreateCuttingGroups(viewModel),
                MachineOptionsGroup = CreatePageMachineGroup(viewModel.MachineOptionViewModel)
            };
        }

        /// <summary>
        /// Builds the machine group for this presenter's page and keeps its binder for Dispose.
        /// </summary>
        internal FeaturePagePropertyGroup CreatePageMachineGroup(MachineOptionsSelectionViewModel machineViewModel)
        {
            var result = CreateMachineGroup(machineViewModel);
            // Must come after CreateMachineGroup, which replaces the static field; reading it
            // earlier would keep the previous page's binder.
            _pageModelBinder = _modelBinder;
            return result;
        }

        /// <summary>
        /// Waits on the loading task again, because internal callers may reach this method without
        /// going through CreateCalculatedModel; after a completed task the wait returns at once.
        /// </summary>
        internal List<FeaturePagePropertyGroup> CreateCuttingGroups(MachiningFeaturePageViewModel viewModel)
        {
            viewModel.LoadingTask.Wait();

            return viewModel.FeaturePropertyGroups.Select(
                                (group) => new FeaturePagePropertyGroup(group)).ToList();
        }

        /// <summary>
        /// Builds two unbound comboboxes, machine and turret/tool spindle, bound to the machine
        /// options view model. Selections flow from the combos to the view model through weak
        /// handlers hosted by that view model. Machine lists and selections flow back through a new
        /// property change listener stored in the static _modelBinder.
        /// </summary>
        public static FeaturePagePropertyGroup CreateMachineGroup(MachineOptionsSelectionViewModel machineViewModel)
        {
            var result = new FeaturePagePropertyGroup()
            {
                Title = Common.ClientLocalizableResources.Resource.GeneralMachineInformation,
            };

            var componentProperty = new UnboundComboboxFeaturePageProperty(Common.ClientLocalizableResources.Resource.TurretToolSpindle);


            // The handler gets the view model as host, so this lambda captures only its own
            // arguments; the combo's event is subscribed and unsubscribed through the two
            // delegates passed in.
            WeakEventManager.SetAnyHandler(machineViewModel, (e) => componentProperty.SelectedValueChanged += e, (e) => componentProperty.SelectedValueChanged -= e,
                (host, sender, e) =>
                {
                    var componentPropertyLocal = (UnboundComboboxFeaturePageProperty)sender;
                    if (componentPropertyLocal.SelectedValue == null)
                    {
                        host.SelectedComponent = null;
                        return;
                    }

                    // Each item's Key holds the component view model it was built from in the
                    // Components handler below, so the cast recovers it.
                    host.SelectedComponent = (MachineComponentViewModel)componentPropertyLocal.SelectedValue.Key;
                }
            );

            var machineProperty = new UnboundComboboxFeaturePageProperty(Common.ClientLocalizableResources.Resource.Machine);

            // Like the component combo, an empty selection clears the selected machine.
            WeakEventManager.SetAnyHandler(machineViewModel, (e) => machineProperty.SelectedValueChanged += e, (e) => machineProperty.SelectedValueChanged -= e,
                (host, sender, e) =>
                {
                    var selectedMachineValue = ((UnboundComboboxFeaturePageProperty)sender).SelectedValue;
                    host.SelectedMachine = selectedMachineValue == null ? null : (MachineViewModel)selectedMachineValue.Key;
                }
            );
            machineProperty.CommandTitle = Common.ClientLocalizableResources.Resource.AddNewMachine;
            // The combo offers the view model's command for adding a new machine, captioned from
            // the resources.
            machineProperty.Command = machineViewModel.AddNewMachineCommand;

            // Replaces any binder stored by an earlier call; that earlier binder is released only
            // through the presenter that copied it.
            _modelBinder = PropertyChangeListener.Create(machineViewModel);

            // Rebuilds the machine choices whenever Machines changes; each item keys the machine
            // view model, is captioned by its Name, and is built with 0 as its third argument. A
            // null list leaves the previous choices in place.
            _modelBinder.AddHandler(x => x.Machines, (m, p) =>
            {
                if (machineViewModel.Machines != null)
                    machineProperty.SelectableValues = machineViewModel.Machines.Select(x =>
                        (IMachiningFeatureEnumItem) new MachiningFeatureEnumItem(x, x.Name, 0)).ToList();
            });

            _modelBinder.AddHandler(x => x.SelectedMachine, (m, p) =>
            {
                // Matches by comparing Key with the selected machine through object ==, so the
                // item built from that machine instance is found. With no match, or no selected
                // machine, the combo selection becomes null.
                machineProperty.SelectedValue = machineProperty.SelectableValues.FirstOrDefault(
                    x => x.Key == machineViewModel.SelectedMachine);

            });

            _modelBinder.AddHandler(x => x.Components, (m, p) =>
            {
                if (machineViewModel.Components != null)
                    componentProperty.SelectableValues = machineViewModel.Components.Select(x =>
                        (IMachiningFeatureEnumItem) new MachiningFeatureEnumItem(x, x.ComponentName, 0)).ToList();
            });

            _modelBinder.AddHandler(x => x.SelectedComponent, (m, p) =>
            {
                componentProperty.SelectedValue = componentProperty.SelectableValues.FirstOrDefault(x => x.Key == machineViewModel.SelectedComponent);

            });

            // Called only after all four handlers are registered on the listener.
            _modelBinder.Apply();

            // Machine comes first, so the page lists machine above turret/tool spindle.
            result.Properties = new[]{ machineProperty, componentProperty };

            return result;
        }

        /// <summary>
        /// Handed to the UI before calculation ends; the menu and buttons are filled in from the
        /// background task.
        /// </summary>
        public class Model : ModelBase
        {
            public Task<FeaturePageViewModel> CalculatedModel { get; internal set; }
            public ButtonWithImageModel ContinueButton
            {
                get; internal set;
            }
            public ButtonWithImageModel ReturnToFeaturesButton
            {
                get; internal set;
            }
            public List<ButtonWithImageModel> Menu
            {
                get; internal set;
            }
            public Units Units { get; internal set; }

            internal Model()
            {
                // The menu list is created here so CreateModel can Add and Insert buttons without
                // a null check.
                Menu = new List<ButtonWithImageModel>();
            }
        }

        /// <summary>
        /// Leaves the static _modelBinder field unchanged; only the copy made in
        /// CreatePageMachineGroup is disposed.
        /// </summary>
        public void Dispose()
        {
            // Disposes the binder created for this presenter's page, if any.
            _pageModelBinder?.Dispose();
        }


        /// <summary>
        /// Each setter ignores a value equal to the current one, so PropertyChanged is raised only
        /// on a real change.
        /// </summary>
        public class PropertyInformationBlock : NotifyPropertyChangedBase
        {
            string _title;

            public string Title
            {
                get
                {
                    return _title;
                }
                internal set
                {
                    if (value == _title)
                    {
                        return;
                    }
                    _title = value;

                    OnPropertyChanged("Title");
                }
            }

            string _description;

            public string Description
            {
                get
                {
                    return _description;
                }
                internal set
                {
                    if (value == _description)
                    {
                        return;
                    }
                    _description = value;

                    OnPropertyChanged("Description");
                }
            }

            string _image;

            public string Image
            {
                get
                {
                    return _image;
                }
                internal set
                {
                    if (value == _image)
                    {
                        return;
                    }
                    _image = value;

                    OnPropertyChanged("Image");
                }
            }
        }

    }
}
