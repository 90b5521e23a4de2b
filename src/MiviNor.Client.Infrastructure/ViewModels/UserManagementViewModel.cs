/*
 * Shows a user management screen with five menu tabs and swaps in a newly built view model for the
 * chosen pane. Menu clicks and Enter both go through ShowPane, which leaves the current pane,
 * marks the matching menu item selected, builds the new pane's view model from the shared context
 * and activity, and enters it. CurrentViewModel is the only state that changes between panes, and
 * Leave forwards to whichever pane it holds.
 */
using MiviNor.Client.ImageResources;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Media;
using MiviNor.Client.ImageResources;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.View_Models;
using MiviNor.Client.Infrastructure.View_Models.User;
using MiviNor.Client.Infrastructure.ViewModels.User;
using MiviNor.Client.Infrastructure.ViewModels.Client;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.ViewModels
{
    /// <summary>
    /// The user management screen: one tab per UserManagementPane. The chosen pane's view model is
    /// built afresh and shown as CurrentViewModel; the pane left is told so through Leave.
    /// </summary>
    public class UserManagementViewModel : AsyncEnabledViewModel, IViewEnterOrLeave
    {
        /// <summary>
        /// Shared by every pane view model; ShowPane also resolves IActivity from it on each
        /// switch.
        /// </summary>
        private readonly IContext _context;
        /// <summary>
        /// Only PurchasingAccountsViewModel receives this, and it may be null.
        /// </summary>
        private readonly NotifyObject _comingFromObject;
        private NotifyObject _currentViewModel;

        /// <summary>
        /// The object the screen was opened from is handed on to the purchasing accounts pane.
        /// </summary>
        public UserManagementViewModel(IContext context, NotifyObject comingFromObject = null)
        {
            _context = context;
            _comingFromObject = comingFromObject;
            // The list order sets the tab order, and each UniqueId is the pane's enum name, which
            // ShowPane compares to decide which item is selected.
            MenuBarItems = new ObservableCollection<MenuBarItemViewModel>
            {
                CreateMenuBarItem(Resource.GeneralInformation, StaticImageResource.BlackUserSettings, UserManagementPane.GeneralInformation),
                CreateMenuBarItem(Resource.InventorySystem, StaticImageResource.BlackInventorySystem, UserManagementPane.InventorySystem),
                CreateMenuBarItem(Resource.Workgroup, StaticImageResource.BlackMyGroupIcon, UserManagementPane.WorkGroup),
                CreateMenuBarItem(Resource.PurchasingAccountCaption, StaticImageResource.BlackShippingAccountIcon, UserManagementPane.PurchasingAccounts),
                CreateMenuBarItem(Resource.ContactInformation, StaticImageResource.ContactListIcon, UserManagementPane.UserContactList)
            };
        }

        public ObservableCollection<MenuBarItemViewModel> MenuBarItems { get; }

        public NotifyObject CurrentViewModel
        {
            get { return _currentViewModel; }
            // SetProperty raises the change notification, so the view swaps its content whenever a
            // pane is shown.
            private set { SetProperty(ref _currentViewModel, value, nameof(CurrentViewModel)); }
        }

        /// <summary>Opens the pane named by UserDisplayParams; the general information otherwise.</summary>
        public void Enter(object obj)
        {
            // Anything that is not a UserDisplayParams, such as null or a string, yields null here
            // and falls back to GeneralInformation.
            ShowPane((obj as UserDisplayParams)?.Pane ?? UserManagementPane.GeneralInformation);
        }

        /// <summary>
        /// Does nothing if the current pane does not implement IViewEnterOrLeave.
        /// </summary>
        public void Leave()
        {
            (CurrentViewModel as IViewEnterOrLeave)?.Leave();
        }

        private MenuBarItemViewModel CreateMenuBarItem(string name, ImageSource image, UserManagementPane pane)
        {
            // Each lambda captures its own pane argument, so clicking a tab always rebuilds that
            // pane's view model, even if it is already shown.
            return new MenuBarItemViewModel(null)
            {
                Name = name,
                Image = image,
                UniqueId = pane.ToString(),
                Visible = true,
                ClickAction = item => ShowPane(pane)
            };
        }

        private void ShowPane(UserManagementPane pane)
        {
            // The pane left may wait for its save (the inventories do), whose changes are shown on the UI
            // thread, so it leaves on a worker thread.
            var left = CurrentViewModel as IViewEnterOrLeave;
            // On the first call nothing is shown yet, so there is nothing to leave.
            if (left != null)
                Task.Run(left.Leave);
            // Since every UniqueId is distinct, exactly one item ends up selected; for WorkGroup,
            // only the item whose UniqueId is "WorkGroup" is set true.
            foreach (var item in MenuBarItems)
                item.IsSelected = item.UniqueId == pane.ToString();

            var activity = _context.Get<IActivity>();
            switch (pane)
            {
                case UserManagementPane.InventorySystem:
                    CurrentViewModel = new InventoriesViewModel(_context, activity);
                    break;
                case UserManagementPane.PurchasingAccounts:
                    CurrentViewModel = new PurchasingAccountsViewModel(_context, activity, _comingFromObject);
                    break;
                case UserManagementPane.WorkGroup:
                    CurrentViewModel = new UserWorkGroupViewModel(activity, _context);
                    break;
                case UserManagementPane.UserContactList:
                    CurrentViewModel = new UserContactListViewModel(_context);
                    break;
                // Handles GeneralInformation and any other pane value not listed above.
                default:
                    CurrentViewModel = new GeneralInformationViewModel(_context);
                    break;
            }

            ((IViewEnterOrLeave)CurrentViewModel).Enter(null);
        }
    }
}
