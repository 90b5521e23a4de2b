/*
 * Shows My Shop as four tabs, each backed by its own pane view model. A tab click calls the
 * matching My Shop start action unless the tab is already selected, and the activity then enters
 * this view model with MyShopDisplayParams naming the pane. Enter selects the matching tab and
 * builds a fresh pane. CurrentViewModel leaves the old pane before entering the new one, and Leave
 * is forwarded to the current pane.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media.Imaging;
using MiviNor.Client.ImageResources;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Assemblies.ToolLibrary;
using MiviNor.Client.Infrastructure.Controllers;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Client.Infrastructure.View_Models.Core;
using MiviNor.Client.Infrastructure.View_Models.Inventory;
using MiviNor.Client.Infrastructure.View_Models.Machine;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Common.ClientLocalizableResources;

namespace MiviNor.Client.Infrastructure.View_Models.MyShop
{
    /// <summary>
    /// My Shop screen with one tab per pane: machines, tools, workholdings and inventory. A tab
    /// click moves the My Shop pointer; the My Shop controller then enters this view model with
    /// the pane to show.
    /// </summary>
    public class MyShopDetailsViewModel : ActivityViewModel
    {
        /// <summary>
        /// Supplies the machine service, and itself, to the machines pane.
        /// </summary>
        private readonly NcMachineController _machineController;
        private readonly MenuBarItemViewModel _machinesTab;
        private readonly MenuBarItemViewModel _toolsTab;
        private readonly MenuBarItemViewModel _workholdingsTab;
        private readonly MenuBarItemViewModel _inventoryTab;
        /// <summary>
        /// The pane shown under the tabs; it receives Enter and Leave through this view model.
        /// </summary>
        private NotifyObject _currentViewModel;

        public MyShopDetailsViewModel(IApplicationContext context, NcMachineController machineController) : base(context)
        {
            _machineController = machineController;
            _machinesTab = CreateTab("MyMachinesTabButton", Resource.MyMachines, StaticImageResource.Machine, actions => actions.StartMyMachines());
            _toolsTab = CreateTab("MyToolsTabButton", Resource.MyToolsLibraryCaption, StaticImageResource.MyToolsLibraryIcon, actions => actions.StartMyTools());
            _workholdingsTab = CreateTab("MyWorkholdingsTabButton", Resource.MyWorkholdingsCaption, StaticImageResource.MyWorkholdingsIcon, actions => actions.StartMyWorkholdings());
            _inventoryTab = CreateTab("MyInventoryTabButton", Resource.Inventory, StaticImageResource.InventorySystem, actions => actions.StartMyInventory());
            // Enter unselects every tab in this list before selecting one.
            MenuBarItems = new List<MenuBarItemViewModel> { _machinesTab, _toolsTab, _workholdingsTab, _inventoryTab };
        }

        public List<MenuBarItemViewModel> MenuBarItems { get; }

        /// <summary>A user in a workgroup shares the shop with it.</summary>
        public bool IsSharedInWorkgroupVisible => GetUser()?.WorkgroupId != null;

        public NotifyObject CurrentViewModel
        {
            get { return _currentViewModel; }
            private set
            {
                // Setting the same pane again neither leaves it nor enters it again.
                if (_currentViewModel == value)
                    return;
                (_currentViewModel as IViewEnterOrLeave)?.Leave();
                _currentViewModel = value;
                // The view is told of the new pane before the pane's Enter runs, and that Enter
                // always gets null.
                RaisePropertyChanged(() => CurrentViewModel);
                (_currentViewModel as IViewEnterOrLeave)?.Enter(null);
            }
        }

        /// <summary>
        /// Shows the pane named by the MyShopDisplayParams; other parameters keep the current pane.
        /// </summary>
        public override void Enter(object obj)
        {
            var displayParams = obj as MyShopDisplayParams;
            // A null parameter or any other parameter type returns before the tabs or the pane
            // change.
            if (displayParams == null)
                return;

            // Unselecting all tabs first leaves exactly the one chosen below selected.
            foreach (var tab in MenuBarItems)
                tab.IsSelected = false;

            var activity = Get<IActivity>();
            switch (displayParams.Pane)
            {
                // Both tool panes share the tools tab; the last argument is true only for MyTools.
                case MyShopDetailsPane.MyTools:
                case MyShopDetailsPane.MyToolItems:
                    _toolsTab.IsSelected = true;
                    CurrentViewModel = new MyToolsLibraryViewModel(GetApplicationContext(), activity, displayParams.SelectedAssemblyId,
                        displayParams.Pane == MyShopDetailsPane.MyTools);
                    break;
                case MyShopDetailsPane.MyWorkholdings:
                    _workholdingsTab.IsSelected = true;
                    // The workholdings pane gets this view model, not the application context.
                    CurrentViewModel = new MyWorkholdingsViewModel(this, activity, displayParams.SelectedAssemblyId);
                    break;
                case MyShopDetailsPane.MyInventory:
                    _inventoryTab.IsSelected = true;
                    CurrentViewModel = new MyInventoryViewModel(GetApplicationContext(), activity);
                    break;
                // Machines and any other pane value fall back to the machines tab.
                default:
                    _machinesTab.IsSelected = true;
                    // Each Enter builds a new pane with a new AuthenticationService, so the
                    // equality check in CurrentViewModel does not keep the old pane.
                    CurrentViewModel = new MachinesViewModel(GetApplicationContext(), _machineController.GetNcMachineService(),
                        _machineController, new AuthenticationService());
                    break;
            }
        }

        /// <summary>
        /// The pane is left but kept, so CurrentViewModel still refers to it afterwards.
        /// </summary>
        public override void Leave()
        {
            (_currentViewModel as IViewEnterOrLeave)?.Leave();
        }

        /// <summary>
        /// A click on the selected tab does nothing.
        /// </summary>
        private MenuBarItemViewModel CreateTab(string uniqueId, string name, BitmapImage image, Action<IMyShopActions> start)
        {
            return new MenuBarItemViewModel(null)
            {
                UniqueId = uniqueId,
                Name = name,
                Image = image,
                Visible = true,
                ClickAction = tab =>
                {
                    // The activity is looked up at each click rather than when the tab is created.
                    if (!tab.IsSelected)
                        start(Get<IActivity>().MyShopActions);
                }
            };
        }
    }
}
