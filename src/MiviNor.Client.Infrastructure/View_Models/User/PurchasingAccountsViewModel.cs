/*
 * The view model behind a purchasing-accounts screen. On Enter it loads the user's account types
 * and stored accounts in the background, turns each type into an "add account" menu item, and
 * turns each stored account into a typed account view model wired to this object's delete and
 * validate callbacks. Menu commands append new accounts to PurchasingAccounts and expose the
 * latest one as NewAccount. On Leave, accounts with no id yet or marked modified are sent in one
 * upsert call, unless the session is a guest or banned. Load, save, delete and validate each run
 * through ExecuteAsync with a new token source that replaces the shared field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using MiviNor.Client.Infrastructure.Analytics;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Controllers;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.View_Models.Order;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Common.Core.ThreadSafeCollections;
using MiviNor.Data.PurchasingAccount;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Mcd;
using MiviNor.Enumerations.Shop;
using MiviNor.Interface;
using MiviNor.Interface.PurchasingAccount;
using System.Collections.ObjectModel;
using System.Threading;
using System.Windows.Media;
using KMTCustomerAccountViewModel = MiviNor.Client.Infrastructure.View_Models.User.PELRITOCustomerAccountViewModel;
using KMTSoltetorAccountViewModel = MiviNor.Client.Infrastructure.View_Models.User.PELRITOSoltetorAccountViewModel;

namespace MiviNor.Client.Infrastructure.View_Models.User
{
    /// <summary>
    /// Implements IViewEnterOrLeave so that navigation drives loading (Enter) and saving (Leave).
    /// </summary>
    public class PurchasingAccountsViewModel : AsyncEnabledViewModel, IViewEnterOrLeave
    {
        private ObservableCollection<MenuItemViewModel> _purchasingAccountMenuItems;
        private readonly IContext _context;
        private readonly IActivity _activity;
        /// <summary>
        /// Shared by every background operation; each load, save, delete or validate overwrites it,
        /// and Leave inspects whichever one was created last.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;
        /// <summary>
        /// Changed through SetDefaultAccount, which writes the field directly rather than through
        /// the property.
        /// </summary>
        private PurchasingAccountBaseViewModel _defaultPurchasingAccount;
        private ObservableCollection<PurchasingAccountBaseViewModel> _purchasingAccounts;

        /// <summary>
        /// Takes a message and a caption and returns whether the user agreed; DeleteAccount calls
        /// it before doing anything else.
        /// </summary>
        private readonly Func<string, string, bool> _confirmUserActionFunc;
        /// <summary>
        /// Called with caption, message, image and a flag; here always with a null image and false.
        /// </summary>
        private readonly Action<string, string, ImageSource, bool> _showNotificationAction;
        private PurchasingAccountBaseViewModel _newAccount;
		/// <summary>
		/// Only the runtime type of this object is used, by IsLandedFromShoppingCart.
		/// </summary>
		private readonly NotifyObject _landedFromObject;

		public ObservableCollection<PurchasingAccountBaseViewModel> PurchasingAccounts
        {
            get => _purchasingAccounts;
            set => SetProperty(ref _purchasingAccounts, value, () => PurchasingAccounts);
        }

	    /// <summary>
	    /// False when no object was passed, because the null check of "is" fails.
	    /// </summary>
	    public bool IsLandedFromShoppingCart => _landedFromObject is AccountTypeViewModel;

		public ObservableCollection<MenuItemViewModel> PurchasingAccountTypesItems
        {
            get => _purchasingAccountMenuItems;
            set => SetProperty(ref _purchasingAccountMenuItems, value, () => PurchasingAccountTypesItems);
        }

        /// <summary>
        /// Builds one menu item per recognized type, in the order given; values outside the four
        /// cases are skipped, and a type listed twice yields two items. A null list gives an empty
        /// thread-safe collection.
        /// </summary>
        private void LoadPurchasingAccountTypesMenuItems(IList<PurchasingAccountType> allAccountTypes)
        {
            if (allAccountTypes == null)
            {
                PurchasingAccountTypesItems = new ObservableCollectionThreadSafe<MenuItemViewModel>();
                return;
            }

            var menuItems = new List<MenuItemViewModel>();
            foreach (var accountType in allAccountTypes)
            {
                switch (accountType)
                {
                    case PurchasingAccountType.SoltetorAccount:

                        menuItems.Add(new MenuItemViewModel
                        {
                            Name = Resource.IxrivikSoltetorID,
                            IsEnabled = true,
                            Visible = true,
                            SelectedCommand = new SimpleCommand(OnAddKMTSoltetorAccount),
                            ToolTip = Resource.PurchaseFromIxrivikSoltetorAccountInfo,
                            Tag = accountType
                        });
                        break;

                    case PurchasingAccountType.DalnovelCenterAccount:

                        menuItems.Add(new MenuItemViewModel
                        {
                            Name = Resource.DALNOVELCenterID,
                            IsEnabled = true,
                            Visible = true,
                            SelectedCommand = new SimpleCommand(OnAddDalnovelCenterAccount),
                            ToolTip = Resource.PurchaseFromDalnovelCenterInfo,
                            Tag = accountType
                        });
                        break;

                    case PurchasingAccountType.KMTCustomerAccount:

                        menuItems.Add(new MenuItemViewModel
                        {
                            Name = Resource.IxrivikCustomerAccount,
                            IsEnabled = true,
                            Visible = true,
                            SelectedCommand = new SimpleCommand(OnAddKMTCustomeraccount),
                            ToolTip = Resource.PurchaseFromKMTDistributorAccountInfo,
                            Tag = accountType
                        });
                        break;

                    // Shares the handler with the customer account case; the Tag set below is what
                    // lets OnAddKMTCustomeraccount tell the two apart.
                    case PurchasingAccountType.DalnovelCustomerAccount:

                        menuItems.Add(new MenuItemViewModel
                        {
                            Name = Resource.DalnovelCustomerAccount,
                            IsEnabled = true,
                            Visible = true,
                            SelectedCommand = new SimpleCommand(OnAddKMTCustomeraccount),
                            ToolTip = Resource.PurchaseFromDalnovelDistributorAccountInfo,
                            Tag = accountType
                        });
                        break;
                }
            }

            // Assigning a whole new collection raises a single change notification for the
            // property instead of one per item.
            PurchasingAccountTypesItems =
                new ObservableCollection<MenuItemViewModel>(menuItems);
        }

        public PurchasingAccountBaseViewModel DefaultPurchasingAccount
        {
            get => _defaultPurchasingAccount;
            set => SetProperty(ref _defaultPurchasingAccount, value, () => DefaultPurchasingAccount);
        }

        private ICommand _returnToShoppingCartCommand;
        public ICommand ReturnToShoppingCartCommand => _returnToShoppingCartCommand ?? (_returnToShoppingCartCommand = new SimpleCommand(OnReturnToShoppingCart));

        public PurchasingAccountBaseViewModel NewAccount
        {
            get => _newAccount;
            set => SetProperty(ref _newAccount, value, () => NewAccount);
        }

		/// <summary>
		/// The account list starts empty rather than null, and the two callbacks fall back to
		/// MessageHelper when not supplied.
		/// </summary>
		public PurchasingAccountsViewModel(IContext context, IActivity activity, NotifyObject landedFromObject = null, Func<string, string, bool> confirmUserAction = null, Action<string, string, ImageSource, bool> showNotificationAction = null)
		{
			_context = context;
            _activity = activity;
	        _landedFromObject = landedFromObject;
			_purchasingAccounts = new ObservableCollection<PurchasingAccountBaseViewModel>();
	        _confirmUserActionFunc = confirmUserAction ?? MessageHelper.ConfirmUserRequest;
	        _showNotificationAction = showNotificationAction ?? MessageHelper.ShowNotification;
        }

		/// <summary>
		/// When a different account becomes the default, the previous one's IsDefaultAccount flag
		/// is cleared; passing the current default again leaves its flag alone. The new account's
		/// flag is not set here, and no property change is raised for DefaultPurchasingAccount.
		/// </summary>
		internal void SetDefaultAccount(PurchasingAccountBaseViewModel purchasingAccountBaseViewModel)
        {
            if (_defaultPurchasingAccount != null && !ReferenceEquals(_defaultPurchasingAccount, purchasingAccountBaseViewModel))
            {
                _defaultPurchasingAccount.IsDefaultAccount = false;
            }

            _defaultPurchasingAccount = purchasingAccountBaseViewModel;
        }

        #region IViewEnterOrLeave Members

        public void Enter(object obj)
        {
            AppAnalyticsSession.Instance.AnalyticsManager.TrackPageView(AnalyticsActivityName.PurchasingAccounts);
            // The load nulls PurchasingAccounts until the results arrive.
            LoadPurchasingAccountsAsync(Resource.LoadingPurchasingAccounts);
        }

        public void Leave()
        {
            // When the latest token has already been asked to cancel, it is cancelled and nothing
            // is saved.
            if (_cancellationTokenSource.IsCancellationRequested)
            {
                _cancellationTokenSource.Cancel();
                return;
            }

            ISession session = _context.GetSession();

            // Guest sessions and banned users leave without any save.
            if (session.Info.User.IsGuest)
                return;

            if (session.Status == SessionStatus.UserBanned)
                return;

            UpdatePurchasingAccounts();
        }

        #endregion IViewEnterOrLeave Members

        #region Command

        /// <summary>
        /// Does nothing when there is no current order; otherwise opens the checkout
        /// purchasing-accounts view for that order.
        /// </summary>
        private void OnReturnToShoppingCart(object obj)
        {
            if (_context.GetCurrentOrder() == null)
                return;

            _activity.OrderActions.ShowCheckoutPurchasingAccounts(_context.GetCurrentOrder());
        }

        /// <summary>
        /// Acts only when the command parameter is a MenuItemViewModel; its Tag picks both the
        /// analytics event and the account type given to the new account info. Any other parameter
        /// is ignored.
        /// </summary>
        private void OnAddKMTCustomeraccount(object obj)
        {
            if (obj is MenuItemViewModel)
            {
                var accoountType = (PurchasingAccountType)((MenuItemViewModel)obj).Tag;
                if (accoountType == PurchasingAccountType.KMTCustomerAccount)
                    AppAnalyticsSession.Instance.AnalyticsManager.TrackEvent(AnalyticsActivityName.KMTDistributorAccountAdded, AnalyticsActivityName.PurchasingAccounts);
                else if (accoountType == PurchasingAccountType.DalnovelCustomerAccount)
                    AppAnalyticsSession.Instance.AnalyticsManager.TrackEvent(AnalyticsActivityName.DALNOVELDistributorAccountAdded, AnalyticsActivityName.PurchasingAccounts);

                // New accounts get the same delete and validate callbacks as loaded ones, so they
                // can be removed or validated before they are ever saved.
                var kmtCustomerAccountViewModel =
                    new KMTCustomerAccountViewModel(_context, this,
                        new JaldetiaCustomerAccountInfoExt(accoountType))
                    {
                        DeleteAction = DeleteAccount,
                        ValidateAction = ValidateAccount,
                        IsFirstLoad = false
                    };

                // The account is only local until Leave, which saves it if its AccountId is 0 or
                // it is marked modified.
                PurchasingAccounts.Add(kmtCustomerAccountViewModel);
                NewAccount = kmtCustomerAccountViewModel;
            }
        }

        private void OnAddKMTSoltetorAccount(object obj)
        {
            AppAnalyticsSession.Instance.AnalyticsManager.TrackEvent(AnalyticsActivityName.KMTSoltetorAccountAdded, AnalyticsActivityName.PurchasingAccounts);
            var kmtSoltetorAccountViewModel = 
                new KMTSoltetorAccountViewModel(_context, this,
                new RalteViaAccountInfoExt())
                {
                    DeleteAction = DeleteAccount,
                    ValidateAction = ValidateAccount,
                    IsFirstLoad = false
                };

            PurchasingAccounts.Add(kmtSoltetorAccountViewModel);
            NewAccount = kmtSoltetorAccountViewModel;
        }

        private void OnAddDalnovelCenterAccount(object obj)
        {
            AppAnalyticsSession.Instance.AnalyticsManager.TrackEvent(AnalyticsActivityName.DALNOVELCenterAccountAdded, AnalyticsActivityName.PurchasingAccounts);

            var dalnovelCenterAccountViewModel =
                new DalnovelCenterAccountViewModel(_context, this,
                new DalnovelCenterAccountInfoExt())
                {
                    DeleteAction = DeleteAccount,
                    ValidateAction = ValidateAccount,
                    IsFirstLoad = false
                };

            PurchasingAccounts.Add(dalnovelCenterAccountViewModel);
            NewAccount = dalnovelCenterAccountViewModel;
        }

        #endregion Command

        #region Private Methods

        /// <summary>
        /// Collects the account info of every entry that is new (AccountId 0) or modified. Example:
        /// ids 0, 12 unmodified and 15 modified give two infos to save. When nothing qualifies, no
        /// save call is made.
        /// </summary>
        private void UpdatePurchasingAccounts()
        {
            if (PurchasingAccounts == null)
                return;

            // Locks on the collection instance itself, so other code locking the same object
            // cannot change the list while the filter reads it.
            lock (PurchasingAccounts)
            {
                var listToBeSaved =
                    PurchasingAccounts.Where(purchasingAccount => purchasingAccount.AccountId == 0 || purchasingAccount.IsModified)
                        .Select(purchasingAccount => purchasingAccount.PurchasingAccountInfoExt).ToList();

                if (listToBeSaved.Count > 0)
                    UpdatePurchasingAccountsAsync(listToBeSaved);
            }
        }

        private void UpdatePurchasingAccountsAsync(List<IPurchasingAccountInfoExt> listToBeSaved)
        {
            // The list is nulled while saving, and no completion callback is passed, so this call
            // does not rebuild the list afterwards.
            _cancellationTokenSource = new CancellationTokenSource();
            PurchasingAccounts = null;

            ExecuteAsync(_cancellationTokenSource.Token, () =>
                _context.GetUser().UpsertPurchasingAccounts(listToBeSaved), null, Resource.SavingAccounts);

        }

        /// <summary>
        /// Reads the user's account types and accounts together on the background task, then hands
        /// them to PopulatePurchasingAccountsList; the last delegate resets IsBusy.
        /// </summary>
        private void LoadPurchasingAccountsAsync(string waitMessage)
        {
            _cancellationTokenSource = new CancellationTokenSource();
            PurchasingAccounts = null;

            ExecuteAsync(_cancellationTokenSource.Token, () =>
            {
                var user = _context.GetUser();
                return new LoadPurchasingAccountResult
                {
                    PurchasingAccountTypes = user.PurchasingAccountTypes,
                    PurchasingAccounts = user.PurchasingAccounts
                };
            }, PopulatePurchasingAccountsList, waitMessage, () => IsBusy = false);
        }

        /// <summary>
        /// Results that arrive after their token was cancelled are dropped. A null result yields
        /// two empty collections. Any failure while building the view models resets IsBusy before
        /// it is rethrown.
        /// </summary>
        private void PopulatePurchasingAccountsList(CancellationToken cancellationToken, LoadPurchasingAccountResult result)
        {
            if (cancellationToken.IsCancellationRequested)
                return;

            if (result != null)
            {
                try
                {
                    LoadPurchasingAccountTypesMenuItems(result.PurchasingAccountTypes);
                    GetPurchasingAccountsViewModel(result.PurchasingAccounts);
                }
                catch (Exception)
                {
                    IsBusy = false;
                    throw;
                }
            }
            else
            {
                PurchasingAccountTypesItems = new ObservableCollectionThreadSafe<MenuItemViewModel>();
                PurchasingAccounts = new ObservableCollectionThreadSafe<PurchasingAccountBaseViewModel>();
            }
        }

        /// <summary>
        /// Maps each info to a view model by the interface it implements, tested in the order
        /// customer, Soltetor, Dalnovel Center. An info implementing several interfaces takes the
        /// first match, and one implementing none is dropped. A null list gives an empty
        /// collection.
        /// </summary>
        private void GetPurchasingAccountsViewModel(IList<IPurchasingAccountInfoExt> list)
        {
            if (list == null)
            {
                PurchasingAccounts = new ObservableCollectionThreadSafe<PurchasingAccountBaseViewModel>();
                return;
            }

            // View models are collected first and published as one new collection, so the bound
            // list changes only once.
            var purchasingAccountViewModels = new ListThreadSafe<PurchasingAccountBaseViewModel>();
            foreach (IPurchasingAccountInfoExt purchasingAccountInfoExt in list)
            {
                if (purchasingAccountInfoExt is IJaldetiaCustomerAccountInfoExt)
                {
                    purchasingAccountViewModels.Add(new KMTCustomerAccountViewModel(_context, this, (IJaldetiaCustomerAccountInfoExt)purchasingAccountInfoExt)
                    {
                        DeleteAction = DeleteAccount,
                        ValidateAction = ValidateAccount, IsFirstLoad = false
                    });
                }
                else if (purchasingAccountInfoExt is IRalteViaAccountInfoExt)
                {
                    purchasingAccountViewModels.Add(new KMTSoltetorAccountViewModel(_context, this, (IRalteViaAccountInfoExt)purchasingAccountInfoExt)
                    {
                        DeleteAction = DeleteAccount,
                        ValidateAction = ValidateAccount, IsFirstLoad = false
                    });
                }
                else if (purchasingAccountInfoExt is IDalnovelCenterAccountInfoExt)
                {
                    purchasingAccountViewModels.Add(new DalnovelCenterAccountViewModel(_context, this, (IDalnovelCenterAccountInfoExt)purchasingAccountInfoExt)
                    {
                        DeleteAction = DeleteAccount,
                        ValidateAction = ValidateAccount, IsFirstLoad = false
                    });
                }
            }

            PurchasingAccounts = new ObservableCollectionThreadSafe<PurchasingAccountBaseViewModel>(purchasingAccountViewModels);
        }

		/// <summary>
		/// Order matters: the user confirms first. A null entry, or an account with no server id
		/// (AccountId 0 or less), is only removed locally on the dispatcher. A saved but
		/// non-editable account shows an error. Only the remaining case calls the server.
		/// </summary>
		private void DeleteAccount(PurchasingAccountBaseViewModel accountToBeDeleted)
		{
			if (!_confirmUserActionFunc.Invoke(Resource.AreYouSureOfDeletePurchasingAccount, Resource.PurchasingAccountCaption))
			{
				return;
			}

			if (accountToBeDeleted == null || accountToBeDeleted.AccountId <= 0)
			{
				_context.Get<IDispatcherContext>().Invoke(() => PurchasingAccounts.Remove(accountToBeDeleted));
				return;
			}

			if (!accountToBeDeleted.IsEditable)
			{
				_showNotificationAction.Invoke(Resource.PurchasingAccountCaption, Resource.DeletePurchasingAccountError, null, false);
				return;
			}

			DeleteAccountAsyn(accountToBeDeleted);
		}

		/// <summary>
		/// Unlike load and save, this does not null the list; on completion the dispatcher removes
		/// the entry if the server returned true, and otherwise resets IsBusy and shows the delete
		/// error.
		/// </summary>
		private void DeleteAccountAsyn(PurchasingAccountBaseViewModel accountToBeDeleted)
		{
			_cancellationTokenSource = new CancellationTokenSource();

			ExecuteAsync(_cancellationTokenSource.Token, () => _context.GetUser().DeletePurchasingAccount(accountToBeDeleted.PurchasingAccountInfoExt), (tok, result) =>
			{
				IDispatcherContext dispatcher = _context.Get<IDispatcherContext>();
				dispatcher.Invoke(() =>
				{
					if (result)
					{
						PurchasingAccounts.Remove(accountToBeDeleted);
					}
					else
					{
						IsBusy = false;
						_showNotificationAction.Invoke(Resource.PurchasingAccountCaption, Resource.DeletePurchasingAccountError, null, false);
					}
				});
			}, Resource.DeletingPurchasingAccount);
		}

		/// <summary>
		/// Passed as ValidateAction to every account view model, so each account asks this object
		/// to run its validation.
		/// </summary>
		private void ValidateAccount(PurchasingAccountBaseViewModel accountToBeValidated)
        {
            ValidateAccountAsync(accountToBeValidated);
        }

        /// <summary>
        /// Runs the account's own SaveAndValidatePurchasingAccount in the background with no
        /// completion callback, so this class does nothing with the outcome.
        /// </summary>
        private void ValidateAccountAsync(PurchasingAccountBaseViewModel accountToBeValidated)
        {
            _cancellationTokenSource = new CancellationTokenSource();

            ExecuteAsync(_cancellationTokenSource.Token,
                accountToBeValidated.SaveAndValidatePurchasingAccount, null, Resource.ValidatingPurchasingAccount);
        }

        #endregion Private Methods

        /// <summary>
        /// Carries both lists from the background task to the completion callback in one object.
        /// </summary>
        private class LoadPurchasingAccountResult
        {
            public IList<PurchasingAccountType> PurchasingAccountTypes;
            public IList<IPurchasingAccountInfoExt> PurchasingAccounts;
        }
    }
}
