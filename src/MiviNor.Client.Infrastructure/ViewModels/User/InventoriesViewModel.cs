/*
 * Backs the user's inventory-system page. On entering, it loads the user's inventory accounts and
 * the available system types in a background operation, checks each account's connection, and
 * fills two observable collections: the account view models and the add-menu items. The add
 * commands insert new, unsaved accounts at the top with a unique default name. Deleting,
 * validating and leaving the page all go through SaveInventories, which sends new or modified
 * accounts to the activity's inventory actions and triggers ToolBoss item fetches. Every
 * background call runs through the base ExecuteAsync with a fresh token source stored in one
 * shared field, and result handlers use the dispatcher for list changes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using MiviNor.Client.ImageResources;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Analytics;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Controllers;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.View_Models;
using MiviNor.Client.Infrastructure.View_Models.ToolSelection;
using MiviNor.Client.Infrastructure.View_Models.User;
using MiviNor.Client.Services.Proxy;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Common.Core;
using MiviNor.Data;
using MiviNor.DataContractsInterface.InventoryServices;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Mcd;
using MiviNor.Enumerations.User;
using MiviNor.Interface;
using MiviNor.Interface.Provider;
using Microsoft.Practices.ObjectBuilder2;

namespace MiviNor.Client.Infrastructure.ViewModels.User
{
    public class InventoriesViewModel : AsyncEnabledViewModel, IViewEnterOrLeave
    {
        /// <summary>
        /// Replaced by each LoadInventoriesAsync call and completed in PopulateInventoryInfo even
        /// when that load is cancelled, so LoadingTask ends with the most recent load. The
        /// constructor leaves it null, so LoadingTask may only be read after Enter has started a
        /// load.
        /// </summary>
        private TaskCompletionSource<InventoriesViewModel> _loadingAndPopulatingTcs;

        private readonly IActivity _activity;

        private readonly IContext _context;

        /// <summary>
        /// Shared by every background operation; each new operation overwrites it with a fresh
        /// source, except a delete run as a child of a save, which reuses the source that save
        /// created.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;

        private ObservableCollection<MenuItemViewModel> _inventoryTypes;

        public Task LoadingTask
        {
            get { return _loadingAndPopulatingTcs.Task; }
        }

        public void Enter(Object obj)
        {
            AppAnalyticsSession.Instance.AnalyticsManager.TrackPageView(
                AnalyticsActivityName.UserInventoryPage);
            //used in order to avoid duplicated items
            Inventories.Clear();
            // Enter and validation read accounts from cache; only the reload after a successful
            // delete passes false to fetch fresh data.
            LoadInventoriesAsync(true);
        }


        /// <summary>
        /// Defines whether the view is left.
        /// </summary>
        public void Leave()
        {
            var currentSession = ApplicationObjectsProvider.Instance.Get<ISession>();

            // Guests and expired sessions leave without saving; for any other user, pending
            // changes are saved before the view goes away.
            if (currentSession.Info.User.IsGuest)
            {
                return;
            }

            if (currentSession.Status == SessionStatus.Expired)
            {
                return;
            }
            OnLeave();
        }

        void OnLeave()
        {
            _cancellationTokenSource = new CancellationTokenSource();
            ExecuteAsync(_cancellationTokenSource.Token,
                SaveInventories,
                null,
                Resource.SavingInventories);
            // Blocks the calling thread on the base class's ExecuteAsyncTask until the save
            // finishes, so edits are stored before leaving; the null argument means no result
            // handler runs.
            ExecuteAsyncTask.Wait();
        }

        public ObservableCollection<MenuItemViewModel> InventoryTypes
        {
            get { return _inventoryTypes; }
            set { SetProperty(ref _inventoryTypes, value, () => InventoryTypes); }
        }

        /// <summary>
        /// Also the lock target for the add actions and SaveInventories; entries are inserted at
        /// index 0, so new unsaved accounts appear first.
        /// </summary>
        public ObservableCollection<InventoryViewModelBase> Inventories { get; set; }

        public InventoriesViewModel(IContext context, IActivity activity)
        {
            _activity = activity;
            _context = context;
            Inventories                = new ObservableCollection<InventoryViewModelBase>();
            InventoryTypes                = new ObservableCollection<MenuItemViewModel>();
        }

        /// <summary>
        /// Replaces the whole list; a null sequence leaves it empty. Only connected accounts
        /// subscribe to PrimaryInventoryChanged, so a disconnected account's primary toggle does
        /// not demote others, while every account gets the delete handler.
        /// </summary>
        private void LoadInventoryAccounts(IEnumerable<InventoryViewModelBase> inventoryAccounts)
        {
            Inventories.Clear();

            if (inventoryAccounts == null)
            {
                return;
            }

            foreach (var inventory in inventoryAccounts)
            {
                if (inventory.IsConnected)
                {
                    inventory.PrimaryInventoryChanged += OnPrimaryInventoryChanged;
                }
                inventory.DeleteNotification += OnDeleteInventorySystem;
                Inventories.Add(inventory);
            }
        }

        /// <summary>
        /// Builds one add-menu item per supported system type and stores the IInventorySystemInfo
        /// in Tag; the add actions cast their parameter to MenuItemViewModel and read that Tag
        /// back. MatrixProductCenter shares the Matrix action and MiviNorDb shares the Mcdb action;
        /// any other type gets no item. The collection is replaced rather than edited, so the
        /// setter raises change notification.
        /// </summary>
        private void LoadInventoryTypesItems(IList<IInventorySystemInfo> allInventoryTypes)
        {
            if (allInventoryTypes == null)
            {
                InventoryTypes = new ObservableCollection<MenuItemViewModel>();
                return;
            }
            var items = new List<MenuItemViewModel>();
            foreach (var inventoryType in allInventoryTypes)
            {
                var menuItem = new MenuItemViewModel
                {
                    Name = inventoryType.Name,
                    IsEnabled = true,
                    Visible = true,
                    Image = StaticImageResource.PlusIcon,
                    Tag = inventoryType
                };
                switch (inventoryType.Type)
                {
                    case InventorySystemType.ToolBoss:
                        menuItem.SelectedCommand = new SimpleCommand(AddToolBossInventoryAction);
                        items.Add(menuItem);
                        break;
                    case InventorySystemType.MatrixProductCenter:
                    case InventorySystemType.Matrix:
                        menuItem.SelectedCommand = new SimpleCommand(AddMatrixInventoryAction);
                        items.Add(menuItem);
                        break;
                    case InventorySystemType.Mcdb:
                    case InventorySystemType.MiviNorDb:
                        menuItem.SelectedCommand = new SimpleCommand(AddMcdbInventoryAction);
                        items.Add(menuItem);
                        break;
                }
            }
            InventoryTypes = new ObservableCollection<MenuItemViewModel>(items);
        }

        private void LoadInventoriesAsync(bool fromCache = false)
        {
            _loadingAndPopulatingTcs = new TaskCompletionSource<InventoriesViewModel>();

            _cancellationTokenSource = new CancellationTokenSource();
            // PopulateInventoryInfo is the result handler and the last callback clears IsBusy.
            ExecuteAsync(_cancellationTokenSource.Token,
                () =>
                       {
                           var result = new LoadInventoriesResult
                                            {
                                                InventoryAccounts = _activity.InventorySystemActions.GetInventoryViewModels(fromCache),
                                                InventoryTypes = _activity.InventorySystemActions.GetInventorySystemTypes()
                                            };

                           if (result.InventoryAccounts != null)
                           {
                               foreach (var account in result.InventoryAccounts)
                               {
                                   try
                                   {
                                       var tbVm = account as ToolBossViewModel;
                                       var matrixVm = account as MatrixInventoryViewModel;
                                       var mcdbInventoryViewModel = account as MiviNorDbInventoryViewModel;

                                       // ToolBoss accounts keep the connection state they were
                                       // loaded with.
                                       if (tbVm != null) { }
                                       else if (matrixVm != null)
                                       {
                                           // Matrix entries are connected only if their exe path
                                           // validates. MiviNorDb entries always count as
                                           // connected.
                                           var result2 = _activity.InventorySystemActions.ValidateMatrixPath(matrixVm.ExePath);
                                           account.IsConnected = result2.Success;
                                           account.ValidationStatus = result2.Success
                                                                       ? Resource.Connected
                                                                       : string.Format(Resource.NotConnectedWithErrorMessage, result2.Message);

                                       }
                                       else if (mcdbInventoryViewModel != null)
                                       {
                                           account.IsConnected = true;
                                       }
                                       // Every account, ToolBoss included, gets ValidateInventory
                                       // as its access check; the null-conditional call skips
                                       // accounts without a command.
                                       account.ValidateAccess = ValidateInventory;
                                       account.ValidateAccessCommand?.RaiseCanExecuteChanged();
                                   }
                                   catch (Exception)
                                   {
                                       // A failure marks only this account not connected; the loop
                                       // moves on and the load still returns its result.
                                       account.IsConnected = false;
                                       account.ValidationStatus = Resource.NotConnected;
                                   }
                               }
                           }

                           return result;
                       },
                (token, result) => PopulateInventoryInfo(token, result), 
                Resource.LoadingData, 
                () => IsBusy = false);
        }

        private void PopulateInventoryInfo(CancellationToken token, LoadInventoriesResult result)
        {
            try
            {
                // A cancelled load leaves both lists untouched, but the finally block still
                // completes the source so anything awaiting LoadingTask is released; TrySetResult
                // does not throw if the source is already complete.
                if (token.IsCancellationRequested)
                {
                    return;
                }
                // A null result clears Inventories and yields an empty type menu.
                LoadInventoryAccounts(result?.InventoryAccounts);
                LoadInventoryTypesItems(result?.InventoryTypes);
            }
            finally
            {
                _loadingAndPopulatingTcs.TrySetResult(this);
            }
        }

        /// <summary>
        /// Runs when an account raises DeleteNotification. Entries that are unsaved and not primary
        /// are simply removed on the dispatcher; anything saved or primary is saved first and then
        /// deleted on the server.
        /// </summary>
        private void OnDeleteInventorySystem(InventoryViewModelBase target)
        {
            if (target == null || !target.IsDeletable)
            {
                return;
            }
            if (!ConfirmDeletion())
            {
                return;
            }
            // Unsubscribed so the account being deleted no longer triggers
            // OnPrimaryInventoryChanged.
            target.PrimaryInventoryChanged -= OnPrimaryInventoryChanged;
            if (target.UserInventoryId > 0 || target.IsPrimary)
            {
                _cancellationTokenSource = new CancellationTokenSource();
                ExecuteAsync(_cancellationTokenSource.Token,
                    SaveInventories, 
                    (token, result) =>
                                   {
                                       // An unsaved primary account has id 0, so its new id is
                                       // recovered from the save result by Priority: a target with
                                       // Priority 1 and a saved entry with Priority 1 and id 57
                                       // gets id 57, and the delete targets that record. With no
                                       // match the id stays 0.
                                       if (result.AnyOpt() && target.UserInventoryId == 0 && target.IsPrimary)
                                       {
                                           var savedInventory = result.FirstOrDefault(res => res.Priority == target.Priority);
                                           if (savedInventory != null)
                                           {
                                               target.UserInventoryId = savedInventory.UserInventoryId;
                                           }
                                       }
                                       // Runs as a child so the delete reuses the token source
                                       // created for this save.
                                       _context.Get<IDispatcherContext>().BeginInvoke(() => DeleteInventoryAsync(target, true));
                                   },
                    Resource.SavingInventories);
                
            }
            else
            {
                // Never stored, so dropping it from the list is all that is needed.
                NotifyObject.Dispatcher.BeginInvoke(() => Inventories.Remove(target));
            }
        }

        /// <summary>
        /// Deletes one stored account by id. On success it reloads the list bypassing the cache
        /// and, if the account was primary, asks the current job to refresh; on a false result the
        /// list is left unchanged.
        /// </summary>
        private void DeleteInventoryAsync(InventoryViewModelBase target, bool runAsChild = false)
        {
            if (!runAsChild)
            {
                _cancellationTokenSource = new CancellationTokenSource();
            }

            var target2 = target;
            ExecuteAsync(_cancellationTokenSource.Token,
                () =>
                       {
                           var ids = new List<int> { target2.UserInventoryId };
                           return _activity.InventorySystemActions.DeleteCurrentUserInventories(ids);
                       },
                (tok, result) =>
                          {
                              var disp = _context.Get<IDispatcherContext>();
                              disp.BeginInvoke(() =>
                                                   {
                                                       if (result)
                                                       {
                                                           LoadInventoriesAsync();
                                                           if (target.IsPrimary)
                                                           {
                                                               RequestRefreshCurrentJob();
                                                           }
                                                       }
                                                   });

                          },
                Resource.DeletingInventory);
        }

        /// <summary>
        /// The user's answer; false stops the delete before anything is changed.
        /// </summary>
        private bool ConfirmDeletion()
        {
            return
                MessageHelper.ConfirmUserRequest(
                    Resource.AreYouSureDeleteInventorySystemConfiguration,
                    Resource.DeleteInventorySystemConfiguration);
        }

        /// <summary>
        /// Assigned as each account's ValidateAccess. It starts a save-then-reload and returns true
        /// at once, before validation completes, so the return value carries no outcome.
        /// </summary>
        private bool ValidateInventory()
        {
            ValidateInventoryAsyn();
            return true;
        }

        private void ValidateInventoryAsyn()
        {
            _cancellationTokenSource = new CancellationTokenSource();
            // When something was saved, SaveInventories has already reloaded the inventory cache,
            // so the cached reload that follows shows the saved entries.
            ExecuteAsync(_cancellationTokenSource.Token,
                SaveInventories,
               (tok, result) =>
                           {
                               var disp = _context.Get<IDispatcherContext>();
                               disp.BeginInvoke(() => LoadInventoriesAsync(true));
                           },
                Resource.ValidatingInventory);
        }
        /// <summary>
        /// Adds an unsaved ToolBoss entry (id 0, empty strings for the two credential arguments,
        /// workshop display on) at the top. It gets delete and validate handlers but no
        /// PrimaryInventoryChanged subscription here.
        /// </summary>
        private void AddToolBossInventoryAction(object parameter)
        {
            AppAnalyticsSession.Instance.AnalyticsManager.TrackEvent(
                AnalyticsEventName.AddToolBossBtnClicked,
                AnalyticsActivityName.UserInventoryPage);
            var parameterInfo = parameter as MenuItemViewModel;
            // Only existing ToolBoss names are checked, so other types' names never force a
            // suffix.
            var inventoryName = GetIncrementalInventoryName(Inventories.OfType<ToolBossViewModel>().Select(inv => inv.InventoryName),
                                                            Resource.ToolBOSS);
            var newTb= new ToolBossViewModel(
                new InventoryModel(parameterInfo?.Tag as IInventorySystemInfo,
                                   0,
                                   "",
                                   "",
                        inventoryName: inventoryName,
                        displayItemsInWorkshop:true),
                _context);
            newTb.ValidateAccess = ValidateInventory;
            newTb.DeleteNotification += OnDeleteInventorySystem;
            lock (Inventories)
            {
                Inventories.Insert(0, newTb);
            }
        }

        /// <summary>
        /// Same pattern as the ToolBoss action, without workshop display and without a primary
        /// subscription.
        /// </summary>
        private void AddMatrixInventoryAction(object parameter)
        {
            AppAnalyticsSession.Instance.AnalyticsManager.TrackEvent(
                AnalyticsEventName.AddMatrixBtnClicked,
                AnalyticsActivityName.UserInventoryPage);
            var parameterInfo = parameter as MenuItemViewModel;
            var inventoryName = GetIncrementalInventoryName(Inventories.OfType<MatrixInventoryViewModel>().Select(inv => inv.InventoryName),
                                                            Resource.Matrix);
            var newMvm = new MatrixInventoryViewModel(
                new InventoryModel(parameterInfo?.Tag as IInventorySystemInfo,
                                   0,
                                   "",
                                   "",
                        inventoryName: inventoryName),
                _context);
            newMvm.DeleteNotification += OnDeleteInventorySystem;
            newMvm.ValidateAccess = ValidateInventory;
            lock (Inventories)
            {
                Inventories.Insert(0, newMvm);
            }
        }

        private void AddMcdbInventoryAction(object parameter)
        {
            AppAnalyticsSession.Instance.AnalyticsManager.TrackEvent(
                AnalyticsEventName.AddInventoryBtnClicked,
                AnalyticsActivityName.UserInventoryPage);
            // Unlike the other two add actions, this one passes null rather than empty strings for
            // the credential arguments, matching how SaveInventories stores MiviNorDb entries.
            var parameterInfo = parameter as MenuItemViewModel;
            var inventoryName = GetIncrementalInventoryName(Inventories.OfType<MiviNorDbInventoryViewModel>().Select(inv => inv.InventoryName),
                                                            Resource.Inventory);
            var newMcdbInventory = new MiviNorDbInventoryViewModel(
                new InventoryModel(parameterInfo?.Tag as IInventorySystemInfo,
                                   0,
                                   null,
                                   null,
                        inventoryName: inventoryName),
                _context);

            // Non-deletable MiviNorDb entries get no delete handler. Unlike loaded accounts, a
            // new entry subscribes to primary changes whether or not it is connected.
            if (newMcdbInventory.IsDeletable)
            {
                newMcdbInventory.DeleteNotification += OnDeleteInventorySystem;
            }

            newMcdbInventory.PrimaryInventoryChanged += OnPrimaryInventoryChanged;

            lock (Inventories)
            {
                Inventories.Insert(0, newMcdbInventory);
            }

        }

        /// <summary>
        /// Sends only entries that are new (id 0) or flagged modified, rebuilding an InventoryModel
        /// from each view model's current fields by type; other types are skipped. Returns the
        /// saved records, or an empty list if the service replies null, or null when the list is
        /// empty or nothing qualifies.
        /// </summary>
        private IList<IInventoryInfo> SaveInventories()
        {
            if (Inventories == null || !Inventories.Any())
            {
                return null;
            }

            // Held for the whole save, including the service call, so the add actions cannot
            // insert while the list is read.
            lock (Inventories)
            {
                var inventories = new List<IInventoryInfo>();

                //remove those not modified
                foreach (var invItem in Inventories)
                {
                    if (invItem.UserInventoryId == 0 || invItem.IsModified)
                    {
                        var matrixItem = invItem as MatrixInventoryViewModel;
                        var toolBossItem = invItem as ToolBossViewModel;
                        var mcdbInventory = invItem as MiviNorDbInventoryViewModel;
                        if (matrixItem != null)
                        {
                            // Matrix entries carry the installation path but no credentials or
                            // priority.
                            inventories.Add(
                                new InventoryModel(
                                    invItem.InventoryInfo.InventorySystemInfo,
                                    matrixItem.UserInventoryId,
                                    null,
                                    null,
                                    matrixItem.InstallationPath,
                                    null,
                                    inventoryName: matrixItem.InventoryName,
                                    isUserDeletable: matrixItem.IsDeletable));
                        }
                        else if (toolBossItem != null)
                        {
                            inventories.Add(
                                new InventoryModel(
                                    invItem.InventoryInfo.InventorySystemInfo,
                                    toolBossItem.UserInventoryId,
                                    toolBossItem.UserName,
                                    toolBossItem.UserToken,
                                    null,
                                    null,
                                    displayItemsInWorkshop: toolBossItem.DisplayItemsInWorkshop,
                                    inventoryName: toolBossItem.InventoryName,
                                    priority: toolBossItem.Priority,
                                    isUserDeletable: toolBossItem.IsDeletable));
                        }
                        else if (mcdbInventory != null)
                        {
                            // MiviNorDb entries always save with workshop display enabled.
                            inventories.Add(
                                new InventoryModel(
                                    invItem.InventoryInfo.InventorySystemInfo,
                                    mcdbInventory.UserInventoryId,
                                    null,
                                    null,
                                    null,
                                    null,
                                    displayItemsInWorkshop: true,
                                    inventoryName: mcdbInventory.InventoryName,
                                    priority: mcdbInventory.Priority,
                                    isUserDeletable: mcdbInventory.IsDeletable));
                                    
                        }
                    }
                }
                if (inventories.Any())
                {
                    // A null reply is treated as nothing saved; the inventory cache is reloaded
                    // right after, so later cached loads see the new data.
                    var saved = _activity.InventorySystemActions.AddOrUpdateCurrentUserInventories(inventories) ?? new List<IInventoryInfo>();
                    _context.GetProvider<IInventoryDataProvider>().LoadInventoryCache(true);
                    var toolBosses = saved.Where(ui => ui.InventorySystemInfo.Type == InventorySystemType.ToolBoss && ui.IsValid == true);

                    // Saved ToolBoss ids that no current ToolBoss view model carries. A newly
                    // added entry still has id 0 in its view model, so its new id, say 42, lands
                    // here and its items get fetched.
                    var removedToolBosses = toolBosses.Select(ui => ui.UserInventoryId)
                        .Except(Inventories.OfType<ToolBossViewModel>().Select(inv => inv.UserInventoryId));
                    // Saved ToolBoss entries with workshop display on whose view model asks for an
                    // item refresh.
                    var changedToolBosses = toolBosses.Where(utb => utb.DisplayItemsInWorkshop == true).Select(utb => utb.UserInventoryId)
                        .Intersect(Inventories.OfType<ToolBossViewModel>().Where(tb => tb.RequireItemsRefresh).Select(tb => tb.UserInventoryId));
                    // Both queries are evaluated here, still inside the lock. Each id starts its
                    // own Task.Run that is not awaited, so fetching continues after the save
                    // returns and its errors never reach this method. The two sets cannot share an
                    // id, because the intersect keeps only ids the view models carry and the
                    // except drops exactly those.
                    removedToolBosses.Concat(changedToolBosses)
                        .ForEach(id => Task.Run(() => _context.Get<IToolSelectionClient>().MiviNorClient.InventoryServiceClient.GetToolBossItemsForUser(id, _context.Get<IApplicationConfiguration>().CurrentSettings)));

                    return saved;
                }
                return null;
            }
        }

        /// <summary>
        /// Keeps at most one primary account. Other accounts are compared with Equals, so the
        /// sender itself stays primary while every other primary is set to false.
        /// </summary>
        private void OnPrimaryInventoryChanged(object sender, EventArgs e)
        {
            var inventoryVm = sender as InventoryViewModelBase;
            if (inventoryVm == null)
            {
                return;
            }
            if (!inventoryVm.IsPrimary)
            {
                //Only need to invoke this to disable old primary inventory.
                //When the new primary inventory changed to false we don't have to do anything
                return; 
            }
            //If we reach this point it means that the changed inventory is the new Active primary inventory.
            Inventories
                .Where(inv => !inv.Equals(inventoryVm) && inv.IsPrimary)
                .ForEach(inv => inv.IsPrimary = false);

            //Request refresh of the current job
                RequestRefreshCurrentJob();
        }

        /// <summary>
        /// Does nothing when the context reports the current job as temporary, null or inactive;
        /// otherwise flags that job to refresh its assemblies.
        /// </summary>
        private void RequestRefreshCurrentJob()
        {
            if (_context.IsCurrentJobTempOrNullOrInactive())
            {
                return;
            }
            var activeJob = _context.GetCurrentJob();
            activeJob?.RequireAssembliesRefresh();
        }

        /// <summary>
        /// Returns baseName if unused, otherwise the first free "baseName (n)" counting from 1.
        /// With "Matrix" and "Matrix (1)" taken it returns "Matrix (2)"; with "Matrix" and "Matrix
        /// (2)" taken it returns "Matrix (1)". Null or empty names are ignored.
        /// </summary>
        private string GetIncrementalInventoryName(IEnumerable<string> existNames, string baseName)
        {
            var inventories = existNames.WhereOpt(n => !n.IsNullOrEmpty() && n.StartsWith(baseName));
            var count = 0;
            var inventoryName = baseName;
            while (inventories.Contains( inventoryName))
            {
                inventoryName = $"{baseName} ({++count})";
            }
            return inventoryName;

        }

        /// <summary>
        /// Carries both results of the background load to PopulateInventoryInfo; either field may
        /// be null.
        /// </summary>
        private class LoadInventoriesResult
        {
            public IList<IInventorySystemInfo> InventoryTypes;
            public IEnumerable<InventoryViewModelBase> InventoryAccounts;
        }
    }
}
