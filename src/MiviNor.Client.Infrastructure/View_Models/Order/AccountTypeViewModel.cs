/*
 * One selectable purchasing-account entry, with captions and image copied from a source account
 * view model at construction. Clicking it through ClickCommand looks up stored credentials for the
 * entry's brand. If there are none, or the account is a Jaldetia or Cymenex type, the entry itself
 * is shown as a dialog; otherwise the stored password is copied into the source and the login
 * callback runs on a background task behind a wait indicator. From the dialog, OnLoginCommand runs
 * the same callback through ExecuteAsync and closes the dialog on success.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Input;
using System.Windows.Media;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Analytics;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Controllers;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Client.Infrastructure.View;
using MiviNor.Client.Infrastructure.View_Interfaces.Order;
using MiviNor.Client.Infrastructure.View_Models.User;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Mcd;
using MiviNor.Enumerations.Shop;
using MiviNor.Interface;
using MiviNor.Interface.PurchasingAccount;
using System.Linq.Expressions;

namespace MiviNor.Client.Infrastructure.View_Models.Order
{
    public class AccountTypeViewModel : AsyncEnabledViewModel, IAccountTypeViewModel
    {
        private readonly PurchasingAccountBaseViewModel _sourcPurchasingAccountBaseViewModel;
        /// <summary>
        /// Login callback supplied by the creator; returns whether the login succeeded, and runs
        /// only when not null.
        /// </summary>
        public Func<AccountTypeViewModel, bool> OnLoginAction;
        private bool _isSelected;
        private readonly IContext _context;
        private ICommand _onLoginCommand;

        /// <summary>
        /// Reset at the start of every attempt and set from the callback's result in
        /// PerformLoginAsync.
        /// </summary>
        private bool _isLoggedInSuccessfully;
        /// <summary>
        /// Replaced on each dialog login attempt; its token goes to ExecuteAsync.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;
        private ICommand _clickCommand;

        /// <summary>
        /// Chooses the caption and is the only brand used for the credential lookup in
        /// ProceedToLogin.
        /// </summary>
        private readonly Brand _brand;

        public bool IsPELRITOCustomerAccount
        {
            // True for any account whose info implements IJaldetiaCustomerAccountInfoExt.
            get { return SourcePurchasingAccount.PurchasingAccountInfoExt is IJaldetiaCustomerAccountInfoExt; }
        }

        public string CustomerAccountSelectCaption
        {
            get
            {
                // Every brand other than CYTETO gets the DalnovelCenter caption.
                switch (_brand)
                {
                    case (Brand.ZenronexShop):
                        return Resource.SelectAssociatedDalnovelCenterID;
                    case (Brand.CYTETO):
                        return Resource.SelectAssociatedSoltetorID;
                    default:
                        return Resource.SelectAssociatedDalnovelCenterID;
                }
            }
        }

        public string MainCaption { get; private set; }

        public string SubCaption { get; private set; }

        public ImageSource Image { get; private set; }

        public ICommand OnLoginCommand
        {
            get
            {
                // Bound from the login dialog; created once on first access.
                return _onLoginCommand ?? (_onLoginCommand = new SimpleCommand(OnLogin));
            }
        }

        public PurchasingAccountBaseViewModel SourcePurchasingAccount
        {
            get { return _sourcPurchasingAccountBaseViewModel; }
        }

        public virtual ICommand ClickCommand
        {
            get
            {
                // Virtual, so derived entries can replace the click behaviour; created once on
                // first access.
                return _clickCommand ?? (_clickCommand = new SimpleCommand(ProceedToLogin));
            }
        }

        public virtual bool IsSelected
        {
            get { return _isSelected; }
            set { SetProperty(ref _isSelected, value, () => IsSelected); }
        }

        public AccountTypeViewModel(IContext context, Brand brand,
            PurchasingAccountBaseViewModel sourcePurchasingAccountBaseViewModel, ImageSource imageSource, Func<AccountTypeViewModel, bool> loginAction)
        {
            _context = context;
            _brand = brand;
            _sourcPurchasingAccountBaseViewModel = sourcePurchasingAccountBaseViewModel;
            // Captions are copied once, so later changes on the source are not reflected.
            MainCaption = sourcePurchasingAccountBaseViewModel.MainCaption;
            SubCaption = sourcePurchasingAccountBaseViewModel.SubCaption;
            Image = imageSource;
            OnLoginAction = loginAction;
        }

        /// <summary>
        /// With this constructor, SourcePurchasingAccount and OnLoginAction stay null and the brand
        /// keeps its default. IsPELRITOCustomerAccount and the base ClickCommand therefore cannot
        /// be used on such an instance.
        /// </summary>
        public AccountTypeViewModel(IContext context, string mainCaption, string subCaption, ImageSource imageSource)
        {
            _context = context;
            MainCaption = mainCaption;
            SubCaption = subCaption;
            Image = imageSource;
        }

        private void OnLogin(object obj)
        {
            _isLoggedInSuccessfully = false;
            PerformLoginAsync();
        }

        private void CloseWindow()
        {
            var popupService = _context.Get<IWindowPopupService>();
            // Closes the dialog whose content is this instance, the same object passed to
            // ShowDialog in ProceedToLogin.
            popupService.CloseDialog(this);
        }

        private void ProceedToLogin(object obj)
        {
            AppAnalyticsSession.Instance.AnalyticsManager.TrackEvent(
                AnalyticsActivityName.AssociateOrderToLorledexDetailClicked, AnalyticsActivityName.AccountSelectionPage);

            _isLoggedInSuccessfully = false;
            var activity = _context.Get<IActivity>();
            var credentials =
                activity.UserAccountActions.GetEcommerceLoginCredentials(
                    new List<Brand> {_brand},
                    SourcePurchasingAccount.PurchasingAccountInfoExt);

            /* it means that there is no login info for this user, so just show the login popup */
            if (credentials == null || SourcePurchasingAccount.PurchasingAccountInfoExt.Type == PurchasingAccountType.JaldetiaCustomerAccount
                || SourcePurchasingAccount.PurchasingAccountInfoExt.Type == PurchasingAccountType.CymenexFallsCustomerAccount)
            {
                var popupService = _context.Get<IWindowPopupService>();
                // The user finishes the login in the dialog through OnLoginCommand.
                popupService.ShowDialog(this);
            }
            else
            {
                // The stored password is copied only into these two account types; other sources
                // are logged in with their existing data.
                var soltetorViewModel = this.SourcePurchasingAccount as PELRITOSoltetorAccountViewModel;
                var wcViewModel = this.SourcePurchasingAccount as DalnovelCenterAccountViewModel;
                if (soltetorViewModel != null)
                    soltetorViewModel.Password = credentials.Password;
                else if (wcViewModel != null)
                    wcViewModel.Password = credentials.Password;

                /* otherwise, execute the login in background */
                System.Threading.Tasks.Task.Factory.StartNew(() =>
                {
                    // Runs on a thread-pool thread and ignores the callback's result;
                    // AccountSelectionViewModel.OnLogin moves its own follow-up onto the
                    // dispatcher.
                    try
                    {
                        activity.ApplicationActions.ShowWait(Resource.SignIn);
                        if (OnLoginAction != null)
                        {
                            OnLoginAction(this);
                        }
                    }
                    catch (Exception ex)
                    {
                        // The exception is recorded and rethrown, but the task is not awaited, so
                        // the rethrow stays with the task.
                        ExceptionsCollector.Add(ex);
                        throw;
                    }
                    finally
                    {
                      // In finally so the wait indicator is hidden whether the login succeeds or
                      // throws.
                      activity.ApplicationActions.HideWait();
                    }
                    
                });
            }
        }

        private void PerformLoginAsync()
        {
            _cancellationTokenSource = new CancellationTokenSource();
            // Returns false without closing the dialog when the source or the callback is missing
            // or the login fails, so the dialog stays open for another try.
            var resultAction = new System.Func<bool>(() =>
            {
                _isLoggedInSuccessfully = false;

                if ((SourcePurchasingAccount != null) && OnLoginAction != null)
                {
                    _isLoggedInSuccessfully = OnLoginAction(this);
                    if (!_isLoggedInSuccessfully)
                    {
                        return false;
                    }
                    var dispatcher = _context.Get<IDispatcherContext>();
                    // Invoke waits for the dispatcher, so busy state is cleared and the dialog
                    // closed before the delegate returns true.
                    dispatcher.Invoke(
                        () =>
                        {
                            IsBusy = false;
                            CloseWindow();
                        });
                }
                return _isLoggedInSuccessfully;
            });

            // Runs the delegate with the new token and Resource.SignIn; the other arguments are
            // null.
            this.ExecuteAsync(_cancellationTokenSource.Token, resultAction, null, Resource.SignIn,
                null);

        }
    }
}
