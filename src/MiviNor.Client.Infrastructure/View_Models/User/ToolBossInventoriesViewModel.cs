/*
 * Shows the current user's tool boss inventories in a dialog, checks whether each one is
 * connected, and saves edited entries when the user confirms. The constructor starts a background
 * load through ExecuteAsync that keeps only ToolBossViewModel entries, validates each one's token,
 * and passes the list to a completion callback that publishes it to the ToolBossInventories
 * collection. Confirm is enabled only while some entry is modified. It turns the modified entries
 * into InventoryModel records and sends them in one call. It then closes the dialog and clears
 * IsCancelled, unless ErrorMessage has been set.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Client.Infrastructure.ViewModels.User;
using MiviNor.Client.Infrastructure.View_Models.ToolSelection;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Common.Core;
using MiviNor.Data;
using MiviNor.DataContractsInterface.InventoryServices;
using MiviNor.Interface;
namespace MiviNor.Client.Infrastructure.View_Models.User
{
    public class ToolBossInventoriesViewModel : AsyncEnabledViewModel
    {
        #region Parent Collections

        private ObservableCollection<ToolBossViewModel> _toolBossInventories;

        public ObservableCollection<ToolBossViewModel> ToolBossInventories

        {
            get { return _toolBossInventories; }
        }

        #endregion

        #region Fields

        private readonly IActivity _activity;
        private readonly IContext _context;
        private CancellationTokenSource _cancellationTokenSource;

        private SimpleCommand _confirmCommand;

        #endregion

        #region Commands

        public SimpleCommand ConfirmCommand
        {
            get
            {
                // Created on first access and then reused, so bindings always see the same command
                // instance.
                return _confirmCommand ?? (_confirmCommand = new SimpleCommand(OnConfirmCommand, CanExecuteConfirm));
            }
        }

        #endregion

        #region Public properties

        public bool IsCancelled
        {
            get; private set;
        }

        #endregion

        #region Private Properties

        private string _errorMessage;

        public string ErrorMessage
        {
            get { return _errorMessage; }
            set
            {
                SetProperty(ref _errorMessage, value, () => ErrorMessage);
            }
        }

        #endregion

        #region Constructor

        public ToolBossInventoriesViewModel(IContext context)
        {
            _context = context;
            _activity = context.Get<IActivity>();
            // Starts as true, so any close other than a successful confirm reports a cancellation;
            // only the confirm completion callback sets it to false.
            IsCancelled = true;
            LoadToolBossInventories();
        }

        #endregion
        private void LoadToolBossInventories()
        {
            _cancellationTokenSource = new CancellationTokenSource();
            ExecuteAsync(_cancellationTokenSource.Token, () =>
            {
                IEnumerable<InventoryViewModelBase> inventoryList = _activity.InventorySystemActions.GetInventoryViewModels(false);
                IEnumerable<InventoryViewModelBase> list = inventoryList as InventoryViewModelBase[] ?? inventoryList.ToArray();

                List<ToolBossViewModel> toolBossInventories = new List<ToolBossViewModel>();

                if (inventoryList != null)
                {
                    foreach (var toolBoss in list.OfType<ToolBossViewModel>())
                    {
                        try
                        {
                            // The entry is added before validation, so it stays listed even if
                            // ValidateToolBossToken throws; the catch block then marks it as not
                            // connected.
                            toolBossInventories.Add(toolBoss);
                            bool result = _activity.InventorySystemActions.ValidateToolBossToken(toolBoss.ToolBossId,
                                toolBoss.InventoryInfo.InventorySystemInfo.InventorySystemId);
                            toolBoss.IsConnected = result;
                            toolBoss.ValidationStatus = result ? Resource.Connected : Resource.NotConnected;
                            // Set in both the success and failure paths, so every listed entry
                            // gets the same flag whatever the validation result.
                            toolBoss.CanOnlyChangeDisplayItemsFlag = true;
                        }
                        catch (Exception)
                        {
                            toolBoss.IsConnected = false;
                            toolBoss.ValidationStatus = Resource.NotConnected;
                            toolBoss.CanOnlyChangeDisplayItemsFlag = true;
                        }
                    }
                }

                return toolBossInventories;

            },
            (tokem, toolBossInventories) =>
            {
                // Runs after the background delegate finishes and receives the list that delegate
                // returned.
                PopulateInventoryInfo(tokem, toolBossInventories);
            }, Resource.LoadingData);
        }

        private void PopulateInventoryInfo(CancellationToken tokem, List<ToolBossViewModel> toolBossInventories)
        {
            // When no tool boss entries were found, the field keeps its previous value and no
            // change notification is raised.
            if (toolBossInventories.AnyOpt())
            {
                // A new collection replaces the field, and the property has no setter. The
                // explicit RaisePropertyChanged is therefore what makes bound views pick up the
                // list.
                _toolBossInventories = new ObservableCollection<ToolBossViewModel>();
                toolBossInventories.ForEach(x => _toolBossInventories.Add(x));
                RaisePropertyChanged(() => ToolBossInventories);
            }
        }

        private void OnConfirmCommand(object obj)
        {
            _cancellationTokenSource = new CancellationTokenSource();
            // Cleared before each attempt, so an error message left by an earlier failed save does
            // not keep the dialog open after a later success.
            ErrorMessage = string.Empty;
            ExecuteAsync(_cancellationTokenSource.Token, () =>
            {
                // Only entries with IsModified become records. Each record carries the inventory
                // system info, user inventory id, user name, token and DisplayItemsInWorkshop
                // value.
                var dataToBeSaved =
                    ToolBossInventories.Where(toolBossViewModel => toolBossViewModel.IsModified)
                        .Select(toolBossViewModel =>
                            new InventoryModel(toolBossViewModel.InventoryInfo.InventorySystemInfo,
                                toolBossViewModel.UserInventoryId, toolBossViewModel.UserName, toolBossViewModel.UserToken,
                                null, null, toolBossViewModel.DisplayItemsInWorkshop))
                        .Cast<IInventoryInfo>()
                        .ToList();

                // The service call is skipped when nothing was modified, but the delegate still
                // returns true, so the completion callback can close the dialog.
                if (dataToBeSaved.AnyOpt())
                {
                    _activity.InventorySystemActions.AddOrUpdateCurrentUserInventories(dataToBeSaved);
                }

                return true;
            },
            (tok, result) =>
            {
                // The error callback passed as the last argument fills ErrorMessage. When it holds
                // text, the dialog stays open so the message remains visible.
                if (!ErrorMessage.IsNullOrEmptyOrWhiteSpace())
                {
                    return;
                }

                IsCancelled = false;
                var windowService = _context.Get<IWindowPopupService>();
                windowService.CloseDialog(this);
            }, Resource.SavingInventories, () =>
            {
                ErrorMessage = Resource.ErrorWhileSavingTheChanges;
            });
        }

        /// <summary>
        /// Drives whether Confirm is enabled. It returns true only when at least one listed entry
        /// reports IsModified.
        /// </summary>
        private bool CanExecuteConfirm(object obj)
        {
            return ToolBossInventories.AnyOpt(x=>x.IsModified);
        }
    }
}
