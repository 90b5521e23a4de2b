/*
 * Builds the start screen model for the mobile client from the shared welcome page state. Each
 * call clears the current job's tool assembly, switches the task menu to home, makes a fresh
 * welcome page view model the data layer's active model and clears the header text. It then adds
 * one menu item for each visible welcome entry held by the WelcomeController, in a fixed order.
 * Some entries keep the data layer's command; others are redirected to mobile navigation on the
 * workflow aggregator.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MiviNor.Client.Infrastructure;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Controllers;
using MiviNor.Client.Infrastructure.ViewModels.Welcome;
using MiviNor.Client.ServicesInterface.ClientAppIdentity;
using MiviNor.Common.Core;
using MiviNor.CommonMobile.Helpers;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.CommonMobile.Models;
using MiviNor.CommonMobile.Presenters.TaskPanel;
using MiviNor.Enumerations.Data;
using MiviNor.Interface;
using MiviNor.Mobile.CommonPCL.Interfaces;

namespace MiviNor.CommonMobile.Presenters.StartScreen
{
    public class StartScreenPresenter
    {
        private readonly IWorkflowAggregator _workflowAggregator;

        private WelcomeController _welcomeController;

        /// <summary>
        /// The cast requires activity.WelcomeActions to be a WelcomeController; any other type
        /// throws InvalidCastException here.
        /// </summary>
        public StartScreenPresenter(IWorkflowAggregator workflowAggregator, IActivity activity)
        {
            _workflowAggregator = workflowAggregator;
            _welcomeController = (WelcomeController)activity.WelcomeActions;
        }

        /// <summary>
        /// Builds the model synchronously and returns it as an already completed task.
        /// </summary>
        public Task<Model> CreateModelAsync()
        {
            return TaskHelper.FromResult(CreateModel());
        }

        public Model CreateModel()
        {
            Logger.Log.Info("Showing Start Screen");
            var welcomePageViewModel = new WelcomePageViewModel(_workflowAggregator.ApplicationContext, new List<WelcomeItemViewModel>());

            // Leaving a tool assembly selected would carry it over into the next workflow, so it
            // is cleared whenever one exists; the null-conditional chain covers a missing user or
            // job.
            if (_workflowAggregator.User?.CurrentJob?.CurrentToolAssembly != null)
            {
                _workflowAggregator.User.CurrentJob.CurrentToolAssembly = null;
            }
            _workflowAggregator.PresentationController.__taskMenuBarController.SetActiveHomeMenu();
            _workflowAggregator.SetActiveViewModelForDal(welcomePageViewModel);
            _workflowAggregator.PresentationController.UpdateActivityHeaderText(null);

            var activityHeaderViewModel = _workflowAggregator.Container.Resolve<UserMenuPresenter>().ActivityHeaderViewModel;
            // A single selected item shows the current header text; the constructor gets a
            // callback that calls ShowStartScreen(true).
            var navigationBarModel = new NavigationBarModel(() => _workflowAggregator.ShowStartScreen(true))
            {
                Items =
                {
                    new NavigationBarItem {ShouldBeSelected = true, Text = activityHeaderViewModel.HeaderText}
                },
                NewUINavigation = true
            };

            var result = new Model
            {
                NavigationBarModel = navigationBarModel,
                CustomLogo = _workflowAggregator.CurrentBranding?.CustomLogo,
                WebAppInvitationVisible = ApplicationObjectsProvider.Instance.Get<IClientAppIdentity>().PrivateLabel.IsMcApp(),
                LaunchWebApp = () => _workflowAggregator.OpenUrl(ApplicationObjectsProvider.Instance.Get<IApplicationConfiguration>().AppIdentity.GetPrivateLabelSettingValue(ClientAppPrivateLabelSettingType.LandingPageUrl)),
            };

            // Order matters: items are appended in this sequence, and only entries whose IsVisible
            // is true are added.
            if (_welcomeController._searchViewModel.IsVisible)
            {
                var searchMenu = CreateMenuItemFromDal(_welcomeController._searchViewModel);
                searchMenu.ClickAction = () => _workflowAggregator.ShowTreeRootPage();
                result.MenuItems.Add(searchMenu);
            }

            if (_welcomeController._industrySolutionViewModel.IsVisible)
            {
                // Industry solution and configure tools keep the data layer's ClickedCommand,
                // while the other entries replace it with mobile navigation.
                var industry = CreateMenuItemFromDal(_welcomeController._industrySolutionViewModel);
                result.MenuItems.Add(industry);
            }

            if (_welcomeController._toolAdvisorViewModel.IsVisible)
            {
                var toolAdvisor = CreateMenuItemFromDal(_welcomeController._toolAdvisorViewModel);
                toolAdvisor.ClickAction = () => _workflowAggregator.ShowToolAdvisorRoot();
                result.MenuItems.Add(toolAdvisor);
            }

            if (_welcomeController._configureToolsViewModel.IsVisible)
            {
                var configuretool = CreateMenuItemFromDal(_welcomeController._configureToolsViewModel);
                result.MenuItems.Add(configuretool);
            }

            if (_welcomeController._jobManagementViewModel.IsVisible)
            {
                var jobList = CreateMenuItemFromDal(_welcomeController._jobManagementViewModel);
                jobList.ClickAction = () => _workflowAggregator.ShowJobListScreen();
                result.MenuItems.Add(jobList);
            }

            if (_welcomeController._toolManagerViewModel.IsVisible)
            {
                var brandSwitcher = CreateMenuItemFromDal(_welcomeController._toolManagerViewModel);
                brandSwitcher.ClickAction = () => _workflowAggregator.ShowBrandSwitchingFromStartScreenOrNavigationBar();
                result.MenuItems.Add(brandSwitcher);
            }

            return result;
        }

        /// <summary>
        /// Always sets a ClickAction, so every item built here reports Enabled until a caller
        /// changes it.
        /// </summary>
        private StartScreenMenuItem CreateMenuItemFromDal(WelcomeItemViewModel welcomeItemViewModel)
        {
            return new StartScreenMenuItem
            {
                Title = welcomeItemViewModel.Title,
                Description = welcomeItemViewModel.Description,
                Image = welcomeItemViewModel.Image.Url,
                ClickAction = () => welcomeItemViewModel.ClickedCommand.Execute(null)
            };
        }

        public class Model : IModel
        {
            public List<StartScreenMenuItem> MenuItems { get; set; }
            public NavigationBarModel NavigationBarModel { get; internal set; }
            public string CustomLogo { get; internal set; }

            public Model()
            {
                MenuItems = new List<StartScreenMenuItem>();
            }

            public bool WebAppInvitationVisible { get; set; }
            public Action LaunchWebApp { get; set; }
        }

        public class StartScreenMenuItem
        {
            public string Title { get; internal set; }
            public string Image { get; internal set; }
            public string Description { get; internal set; }

            /// <summary>
            /// True only when a click handler is set, for example an item whose ClickAction is null
            /// reports disabled.
            /// </summary>
            public bool Enabled
            {
                get { return ClickAction != null; }
            }

            internal Action ClickAction { get; set; }

            /// <summary>
            /// Invokes ClickAction without a null check, so callers should check Enabled first.
            /// </summary>
            public void Click()
            {
                ClickAction();
            }
        }
    }
}
