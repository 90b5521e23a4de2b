/*
 * Turns My Shop pointer changes into pane switches on a single shared details view model. The
 * Start methods only move the pointer held by the current user. MyShopPointerChangedNotification
 * reacts to a given pointer by choosing a pane from the pointer's type and handing the view model,
 * with display parameters, to the change-view callback. Every pane switch also marks the My Shop
 * menu active, hides navigation and sets the header text.
 */
using System;
using System.ComponentModel;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.View_Models;
using MiviNor.Client.Infrastructure.View_Models.MyShop;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.Controllers
{
    internal class MyShopController : IMyShopActions, IMyShopNotification
    {
        /// <summary>
        /// Created on the first pane switch and reused for every later one, so pane state lives in
        /// this one instance.
        /// </summary>
        private MyShopDetailsViewModel _myShopDetailsViewModel;
        /// <summary>
        /// Stored with a narrower parameter type than the constructor takes; delegate
        /// contravariance allows a callback accepting object to be assigned here.
        /// </summary>
        private readonly Action<INotifyPropertyChanged, MyShopDisplayParams> _changeViewModel;
        private readonly IActivity _activity;
        private readonly IApplicationContext _context;
        private readonly NcMachineController _machineController;

        public MyShopController(IApplicationContext context,
            Action<INotifyPropertyChanged, object> changeViewModel, NcMachineController machineController)
        {
            _context = context;
            _activity = _context.GetControllerActivity();
            _changeViewModel = changeViewModel;
            _machineController = machineController;
        }

        public void MyShopPointerChangedNotification(object pointer)
        {
            // A null pointer changes nothing.
            if (pointer == null)
                return;

            var myTools = pointer as IMyTools;
            var myWorkholdings = pointer as IMyWorkholdings;
            var myInventory = pointer as IMyInventory;

            // Checked in the order tools, workholdings, inventory; any other non-null pointer,
            // such as one implementing none of these interfaces, shows the machines pane.
            if (myTools != null)
                ShowMyToolsView(myTools.SelectedId, myTools.IsToolsView);
            else if (myWorkholdings != null)
                ShowMyWorkholdingsView(myWorkholdings.SelectedId);
            else if (myInventory != null)
                ShowMyInventoryView();
            else
                ShowMyMachinesView();
        }

        private void ShowMyMachinesView()
        {
            InitializeMyShopDetailsViewModel();
            _changeViewModel(_myShopDetailsViewModel, new MyShopDisplayParams(MyShopDetailsPane.MyMachines));
        }

        private void ShowMyToolsView(long selectedAssemblyId, bool isToolsView = true)
        {
            InitializeMyShopDetailsViewModel();
            // isToolsView picks between the tools pane and the tool items pane for the same
            // selected id.
            if (isToolsView == true)
            _changeViewModel(_myShopDetailsViewModel,
                    new MyShopDisplayParams(MyShopDetailsPane.MyTools, selectedAssemblyId));
            else
                _changeViewModel(_myShopDetailsViewModel,
                    new MyShopDisplayParams(MyShopDetailsPane.MyToolItems, selectedAssemblyId));
        }

        private void ShowMyWorkholdingsView(long selectedAssemblyId)
        {
            InitializeMyShopDetailsViewModel();
            _changeViewModel(_myShopDetailsViewModel,
                new MyShopDisplayParams(MyShopDetailsPane.MyWorkholdings, selectedAssemblyId));
        }

        private void ShowMyInventoryView()
        {
            InitializeMyShopDetailsViewModel();
            _changeViewModel(_myShopDetailsViewModel, new MyShopDisplayParams(MyShopDetailsPane.MyInventory));
        }

        private void InitializeMyShopDetailsViewModel()
        {
            _activity.TaskMenuBar.SetMyShopMenuActive();
            _activity.ApplicationActions.SetNavigationVisibility(false);
            _activity.ApplicationActions.UpdateActivityHeaderText(Resource.MyWorkshop);
            // Menu, navigation and header are reset on every call, but the view model is built
            // only once, with the machine controller passed at construction.
            if (_myShopDetailsViewModel == null)
                _myShopDetailsViewModel = new MyShopDetailsViewModel(_context, _machineController);
        }

        public void StartMyMachines()
        {
            // Only moves the user's pointer; no view is switched here.
            _context.GetUser().MyShopPointer.StartMyMachines();
        }

        public void StartMyTools(long selectedAssemblyId, bool isToolView = true)
        {
            _context.GetUser().MyShopPointer.StartMyTools(selectedAssemblyId, isToolView);
        }

        public void StartMyWorkholdings(long selectedAssemblyId)
        {
            _context.GetUser().MyShopPointer.StartMyWorkholdings(selectedAssemblyId);
        }

        public void StartMyInventory()
        {
            _context.GetUser().MyShopPointer.StartMyInventory();
        }
    }
}
