/*
 * Lists the checkout methods offered for a chosen purchasing account and lets the user go back to
 * account selection. The constructor decides whether the account is internal, then fills
 * CheckoutMethods: Request Quote is always offered, and Submit Order is added only for accounts
 * that are not internal. Every method view model receives the same callback, which is invoked with
 * the chosen method and a cart mode. The return command sends the current order back to the
 * purchasing-account step.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Client.Infrastructure.View;
using MiviNor.Client.ImageResources;
using MiviNor.Common.Core;
using MiviNor.Enumerations.Constants;
using MiviNor.Interface;
using static MiviNor.Common.ClientLocalizableResources.Resource;
using CheckoutMethod = MiviNor.Enumerations.Constants.CheckoutMethod;

namespace MiviNor.Client.Infrastructure.View_Models.Order
{
    public class CheckoutMethodCollectionViewModel : ViewModelBase
    {
        private ObservableCollection<CheckoutMethodViewModel> _checkoutMethods;
        private CheckoutMethodViewModel _selectedMethod;
        /// <summary>
        /// Shared by every CheckoutMethodViewModel built here, so a single handler receives
        /// whichever method is picked.
        /// </summary>
        private readonly Func<CheckoutMethod, ShoppingCartMode , bool> _checkoutMethodSelected;
        private ICommand _returnToAccountSelection;
        private readonly IContext _context;
        private readonly bool _isInternal;


        public ICommand ReturnToAccountSelectionCommand => _returnToAccountSelection ?? (_returnToAccountSelection = new SimpleCommand(OnReturnToAccountSelection));

        public ObservableCollection<CheckoutMethodViewModel> CheckoutMethods
        {
            get => _checkoutMethods;
            set => SetProperty(ref _checkoutMethods, value, () => CheckoutMethods);
        }

        public CheckoutMethodViewModel SelectedMethod
        {
            get => _selectedMethod;
            set => SetProperty(ref _selectedMethod, value, () => SelectedMethod);
        }

        public CheckoutMethodCollectionViewModel(IContext context, Func<CheckoutMethod, ShoppingCartMode , bool> checkoutMethodFunc, AccountTypeViewModel selectedAccount)
        {
            _context = context;
            _checkoutMethodSelected = checkoutMethodFunc;

            // selectedAccount and its SourcePurchasingAccount are dereferenced here, so neither
            // may be null when this view model is created.
            _isInternal = selectedAccount.SourcePurchasingAccount.IsAccountInternal();

            // Runs after _isInternal is set because the list depends on it: an internal account
            // ends with one entry, any other with two.
            GetCheckoutMethods();
        }

        private void GetCheckoutMethods()
        {
            // The whole collection is replaced through the setter, which raises the change
            // notification for CheckoutMethods.
            CheckoutMethods = new ObservableCollection<CheckoutMethodViewModel>
            {
                new CheckoutMethodViewModel(_context, PlaceQuote, null, StaticImageResource.PlaceQuoteIcon, _checkoutMethodSelected, CheckoutMethod.RequestQuote)
            };

            if (!_isInternal)
            {
                CheckoutMethods.Add(new CheckoutMethodViewModel(_context, SubmitTheOrder, null, StaticImageResource.PlaceOrderIcon, _checkoutMethodSelected, CheckoutMethod.SubmitOrder));
            }
        }

        private void OnReturnToAccountSelection(object obj)
        {
            var activity = _context.Get<IActivity>();
            // If the context has no IActivity, the command does nothing instead of navigating.
            if (activity != null)
            {
                activity.OrderActions.ShowCheckoutPurchasingAccounts(_context.GetCurrentOrder());
            }
        }
    }
}
