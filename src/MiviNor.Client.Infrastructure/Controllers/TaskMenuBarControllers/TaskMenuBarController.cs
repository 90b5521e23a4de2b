/*
 * Owns the task menu bar. It builds the home and my-workshop tiles itself, creates the job,
 * search, tool assembly, cart and support controllers, and hands all their tiles to a
 * TaskMenuBarViewModel. Initialize must run before any other member, because the view model, both
 * local tiles and every child controller are only created there. The SetActive methods choose the
 * highlighted tile, and most of them do nothing while the tool assembly tile is visible.
 * CanNavigate is the gate that the child controllers call through the activity before they
 * navigate. OnReset is raised before home, cart and my-workshop navigation and when the user
 * account menu becomes active.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Material;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Client.ImageResources;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Common.Core;
using MiviNor.Common.DrateDex;
using MiviNor.DataContractsInterface.eCommerce;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Mcd;
using MiviNor.Enumerations.User;
using MiviNor.Interface;
using MiviNor.Interface.eCommerce;

#endregion

namespace MiviNor.Client.Infrastructure.Controllers.TaskMenuBarControllers
{
    public class TaskMenuBarController : ControllerBase, ITaskMenuBar
    {
        /// <summary>
        /// A public delegate field. It is raised with this controller as sender and
        /// EventArgs.Empty, and null means nothing is attached.
        /// </summary>
        public EventHandler OnReset;
        /// <summary>
        /// The home and my-workshop tiles have no owning controller. They are built with a null
        /// owner and respond through ClickAction.
        /// </summary>
        public MenuBarItemViewModel _homeButtonItem;
        public MenuBarItemViewModel _myShopButtonItem;
        readonly IActivity _activity;
        TaskMenuBarViewModel _taskMenuBarViewModel;
        SearchToolsController _searchToolsController;

        JobMenuBarController _jobMenuBarController;
        ToolAssemblyMenuController _toolAssemblyMenuController;
        SupportController _supportController;
        readonly IApplicationContext _context;

        ShoppingCartMenuBarController _shoppingCartMenuBarController;

        /// <summary>
        /// These getters expose the child controllers and return null until Initialize has created
        /// them.
        /// </summary>
        public ToolAssemblyMenuController __toolAssemblyMenuController
        {
            get
            {
                return _toolAssemblyMenuController;
            }
        }

        public ShoppingCartMenuBarController __shoppingCartMenuBarController
        {
            get
            {
                return _shoppingCartMenuBarController;
            }
        }

        public JobMenuBarController __jobMenuBarController
        {
            get
            {
                return _jobMenuBarController;
            }
        }

        public SearchToolsController __searchToolsController
        {
            get
            {
                return _searchToolsController;
            }
        }

        public SupportController __supportController
        {
            get
            {
                return _supportController;
            }
        }

        private bool MyWorkholdingsVisible()
        {
            return MyWorkholdingsVisible_();
        }

        public TaskMenuBarViewModel TaskMenuBarViewModel
        {
            get
            {
                return _taskMenuBarViewModel;
            }
        }

        public TaskMenuBarController(IApplicationContext context)
        {
            _context = context;
            _activity = _context.GetControllerActivity();
        }

        public override void Initialize(Action<Exception> exceptionHandler)
        {
            ISession session = _context.GetSession();

            // IsEnabled is not set here. SetHomeMenuBarItemEnabled changes it later.
            _homeButtonItem = new MenuBarItemViewModel(null)
            {
                UniqueId = "TaskMenuBarHomeButton",
                Name = Resource.Home,
                Visible = true,
                Image = StaticImageResource.TaskMenuBarHome,
                ClickAction = OnHomeButtonClicked
            };

            _myShopButtonItem = new MenuBarItemViewModel(null)
            {
                UniqueId = "TaskMenuBarMyShopButton",
                Name = Resource.MyWorkshop,
                Visible = true,
                Image = StaticImageResource.TaskMenuBarMyShop,
                IsEnabled = true,
                ClickAction = OnMyShopButtonClicked
            };

            // The child controllers take the context or the activity, and the job and cart
            // controllers ask the context for the activity themselves.
            _jobMenuBarController = new JobMenuBarController(_context);

            _searchToolsController = new SearchToolsController(_activity);
            _toolAssemblyMenuController = new ToolAssemblyMenuController(_context);
            _supportController = new SupportController(_activity);
            _shoppingCartMenuBarController = new ShoppingCartMenuBarController(_context);

            // The list order sets the tile order: home, job, my workshop, search, tool assembly,
            // cart, help. Each GetMenuBarTile call here creates and caches its tile, so later
            // calls on the same controller return these same instances.
            _taskMenuBarViewModel = new TaskMenuBarViewModel(new List<MenuBarItemViewModel>
            {
                _homeButtonItem,
                _jobMenuBarController.GetMenuBarTile(),
                _myShopButtonItem,
                _searchToolsController.GetMenuBarTile(),
                _toolAssemblyMenuController.GetMenuBarTile(),
                _shoppingCartMenuBarController.GetMenuBarTile(),
                _supportController.GetMenuBarTile()
            });
        }

        public void Enable()
        {
            _taskMenuBarViewModel.IsEnabled = true;
        }

        public void ShowToolAssemblyMenu()
        {
            _toolAssemblyMenuController.Show();
        }

        public void HideToolAssemblyMenu()
        {
            _toolAssemblyMenuController.Hide();
        }

        public virtual void ShowShoppingCartMenu()
        {
            // The count is refreshed only when there is a current order. Passing 0 makes this
            // class's UpdateShoppingCartToolsCount look up the real count.
            if (_context.GetCurrentOrder() != null)
            {
                _activity.TaskMenuBar.UpdateShoppingCartToolsCount(0);
            }
        }

        public virtual void HideShoppingCartMenu()
        {
            // Passes 0 whether or not there is an order. In this class 0 means the count is
            // re-read from the current order, not cleared.
            _activity.TaskMenuBar.UpdateShoppingCartToolsCount(0);
        }

        public void SetActiveUserAccountMenu()
        {
            if (OnReset != null)
            {
                OnReset(this, EventArgs.Empty);
            }
            // Passing null leaves no tile highlighted.
            _taskMenuBarViewModel.SetActiveMenuBarItem(null);
        }

        public void SetActiveSearchMenu()
        {
            // The tool assembly tile's Visible flag serves as the in-assembly test that guards
            // search, home, help and cart.
            if (_toolAssemblyMenuController.GetMenuBarTile().Visible)
            {
                return; // If we are in assembly, don't switch the set the search as active.
            }

            _taskMenuBarViewModel.SetActiveMenuBarItem(_searchToolsController.GetMenuBarTile());
        }

        public void SetActiveToolAssemblyMenu()
        {
            // No guard here, so the assembly tile can always be highlighted.
            _taskMenuBarViewModel.SetActiveMenuBarItem(_toolAssemblyMenuController.GetMenuBarTile());
        }

        public void SetActiveHomeMenu()
        {
            if (_toolAssemblyMenuController.GetMenuBarTile().Visible)
            {
                return; // If we are in assembly, don't switch the set the home as active.
            }

            _taskMenuBarViewModel.SetActiveMenuBarItem(_homeButtonItem);
        }

        public void SetActiveHelpMenu()
        {
            if (_toolAssemblyMenuController.GetMenuBarTile().Visible)
            {
                return; // If we are in assembly, don't switch to the help menu.
            }

            _taskMenuBarViewModel.SetActiveMenuBarItem(_supportController.GetMenuBarTile());
        }

        public void SetActiveJobMenu()
        {
            // Unlike search, home, help and cart, the job tile is highlighted even inside an
            // assembly.
            _taskMenuBarViewModel.SetActiveMenuBarItem(_jobMenuBarController.GetMenuBarTile());
        }

        public void SetActiveCartMenu()
        {
            if (_toolAssemblyMenuController.GetMenuBarTile().Visible)
            {
                return; // If we are in assembly, don't switch the set the cart management as active.
            }

            _taskMenuBarViewModel.SetActiveMenuBarItem(_shoppingCartMenuBarController.GetMenuBarTile());
        }

        public void ClearMenuSelection()
        {
            _taskMenuBarViewModel.SetActiveMenuBarItem(null);
        }

        /// <summary>
        /// A count of 0 means the count is looked up. An order with 3 items gives "[3]", and an
        /// empty order gives an empty subtitle. Any non-zero argument is shown as given, so 5 gives
        /// "[5]" without a lookup.
        /// </summary>
        public virtual void UpdateShoppingCartToolsCount(int itemCount = 0)
        {
            if (itemCount == 0)
            {
                int itemsCount = _activity.OrderActions.GetCurrentOrderItemsCount();
                _shoppingCartMenuBarController.UpdateSubtitle(itemsCount == 0 ? string.Empty : string.Format("[{0}]", itemsCount));
            }
            else
            {
                _shoppingCartMenuBarController.UpdateSubtitle(string.Format("[{0}]", itemCount));
            }
        }

        /// <summary>
        /// Navigation is refused only when an assembly is pending to be added to a job and the
        /// assembly actions say the user cannot leave without adding it. The second check runs only
        /// when the first is true.
        /// </summary>
        public bool CanNavigate()
        {
            var canNavigate = true;
            if (_activity.AssemblyActions.IsAssemblyPendingToAddToJob)
            {
                if (!_activity.AssemblyActions.CanUserLeaveAsssemblyPageWithoutAddingAssemblyToJob())
                {
                    canNavigate = false;
                }
            }

            return canNavigate;
        }

        private void OnHomeButtonClicked(object param)
        {
            if (!CanNavigate())
            {
                return;
            }

            if (OnReset != null)
            {
                OnReset(this, EventArgs.Empty);
            }

            // The welcome page opens and notifications are checked before home is highlighted. The
            // highlight itself is skipped inside an assembly.
            _activity.WelcomeActions.ShowWelcomePage(false);
            _activity.ApplicationActions.CheckNotificationMessagesForUser();
            SetActiveHomeMenu();
        }

        private void OnUserButtonClicked(object param)
        {
        }

        private void OnShoppingCartButtonClicked(object param)
        {
            if (!CanNavigate())
            {
                return;
            }

            if (OnReset != null)
            {
                OnReset(this, EventArgs.Empty);
            }

            // The cart tile is highlighted before the current order's cart opens.
            SetActiveCartMenu();
            _activity.OrderActions.ShowShoppingCartInInitStatus(_context.GetCurrentOrder());
        }

        /// <summary>
        /// True when any configured brand is Brand.RenveRia.
        /// </summary>
        private bool MyWorkholdingsVisible_()
        {
            return ClientBranding.Instance.Brands.Any(b => b.Brand == Brand.RenveRia);
        }

        public void EnableSessionDependents(bool isEnabled)
        {
            // Only the job and search tiles and the welcome page are toggled; the other tiles keep
            // their state.
            _jobMenuBarController.Enable(isEnabled);
            _searchToolsController.Enable(isEnabled);
            _activity.WelcomeActions.EnableSessionDependents(isEnabled);
        }

        public void OnSwitchBrand(ClientBrandingItem brand)
        {
            // Only the search controller reacts to a brand switch. The support popup reads the
            // brand each time it opens.
            _searchToolsController.OnSwitchBrand(brand);
        }

        public void SetHomeMenuBarItemEnabled(bool enabled)
        {
            _homeButtonItem.IsEnabled = enabled;
        }

        private void OnMyShopButtonClicked(MenuBarItemViewModel menuBarItemViewModel)
        {
            if (!CanNavigate())
            {
                return;
            }

            // Guest can't go to MyMachining, convert guest user to an account user.
            if (_context.GetUser().IsGuest && _activity.UserAccountActions != null)
            {
                // SignIn is called with false and two nulls, and the navigation to my machines
                // continues after it returns.
                _activity.UserAccountActions.SignIn(false, null, null);
            }
            if (OnReset != null)
            {
                OnReset(this, EventArgs.Empty);
            }

            _activity.MyShopActions.StartMyMachines();
            // My workshop is highlighted without the assembly guard.
            SetMyShopMenuActive();
        }

        public void SetMyShopMenuActive()
        {
            _taskMenuBarViewModel.SetActiveMenuBarItem(_myShopButtonItem);
        }
    }
}
