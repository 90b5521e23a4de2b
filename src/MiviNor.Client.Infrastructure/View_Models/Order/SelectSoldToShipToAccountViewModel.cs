/*
 * Lets the user pick a sold-to recipient and one of its ship-to addresses in a dialog, then closes
 * it, with IsCancelled telling the caller whether Continue was used. For non-internal accounts the
 * constructor starts a background load of the recipients and the first recipient's addresses.
 * Internal accounts start empty and use FindCommand to pick a customer through the dialog service.
 * Changing SelectedRecipient reloads addresses through LoadShippingAddressesAsync, and both loads
 * share GetShippingAddresses, which fills the backing fields and leaves the notifications to the
 * completion callbacks. ContinueCommand stays disabled until both a recipient and an address are
 * selected.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Enumerations.Enum;
using MiviNor.Interface;
using MiviNor.Interface.ApiManagers;
using MiviNor.Interface.eCommerce;
using MiviNor.Interface.Provider;
using MiviNor.Interface.PurchasingAccount;

namespace MiviNor.Client.Infrastructure.View_Models.Order
{
    public class SelectSoldToShipToAccountViewModel : AsyncEnabledViewModel
    {

        private ObservableCollection<RecipientInfoViewModel> _recipients;
        private ObservableCollection<ShippingAddressViewModel> _shippingAddresses;

        private SimpleCommand _continueCommand;
        private RecipientInfoViewModel _selectedRecipient;
        private ShippingAddressViewModel _selectedShippingAddress;

        private SimpleCommand _findCommand;
        /// <summary>
        /// Starts true and only OnContinue clears it, so closing the dialog any other way reads as
        /// cancelled.
        /// </summary>
        private bool _isCancelled;

        private readonly IContext _context;
		private readonly List<Brand> _brands;
        private readonly IOrderItemManager _orderItemManager;
        private readonly ISecuredCredentialsBase _credentials;
        private string _errorMessage;
        private readonly IPurchasingAccountInfoExt _purchasingAccountInfo;

        public bool IsCancelled
        {
            get { return _isCancelled; }
        }

        public ObservableCollection<RecipientInfoViewModel> Recipients
        {
            get { return _recipients; }
            set { SetProperty(ref _recipients, value, () => Recipients); }
        }

        public ObservableCollection<ShippingAddressViewModel> ShippingAddresses
        {
            get { return _shippingAddresses; }
            set { SetProperty(ref _shippingAddresses, value, () => ShippingAddresses); }
        }

        public RecipientInfoViewModel SelectedRecipient
        {
            get { return _selectedRecipient; }
            set
            {
                // Addresses reload only when the selection actually changes to a recipient.
                if (SetProperty(ref _selectedRecipient, value, () => SelectedRecipient) && SelectedRecipient != null)
                    LoadShippingAddressesAsync(SelectedRecipient);
            }
        }

        public ShippingAddressViewModel SelectedShippingAddress
        {
            get { return _selectedShippingAddress; }
            set { SetProperty(ref _selectedShippingAddress, value, () => SelectedShippingAddress); }
        }

        public SimpleCommand ContinueCommand
        {
            get
            {
                // Created lazily on first read; CanContinue is checked again whenever the load
                // callbacks call RaiseCanExecuteChanged.
                return _continueCommand ?? (_continueCommand = new SimpleCommand(OnContinue,
                                                                                CanContinue));
            }
        }

        public SimpleCommand FindCommand
        {
            get
            {
                return _findCommand ?? (_findCommand = new SimpleCommand(OnFind));
            }
        }

        public bool IsInternalAccount
        {
            get { return _credentials.IsInternalAccount; }
        }

        public string ErrorMessage
        {
            get { return _errorMessage; }
            set { SetProperty(ref _errorMessage, value, () => ErrorMessage); }
        }

        public SelectSoldToShipToAccountViewModel(IContext context, ISecuredCredentialsBase credentials, IPurchasingAccountInfoExt purchasingAccountInfo, List<Brand> brands)
        {
            _context = context;
            _isCancelled = true;
            _brands = brands;
            _purchasingAccountInfo = purchasingAccountInfo;
            _credentials = credentials;
            _orderItemManager = _context.Get<IOrderItemManager>();

            // Internal accounts get no automatic load, so their recipient list stays null until
            // FindCommand supplies one.
            if (!IsInternalAccount)
                LoadDataAsync();
        }

        private void LoadShippingAddressesAsync(RecipientInfoViewModel recipientInfo)
        {
            // Clears any earlier error before the reload; the last argument sets the ship-to error
            // text if the background work fails.
            ErrorMessage = string.Empty;
            ExecuteAsync(CancellationToken.None, 
                         () => { 
                             GetShippingAddresses(recipientInfo); 
                             return true; },
                          (tok, result) =>
                             {
                                 if (result)
                                 {
                                     // GetShippingAddresses set _shippingAddresses and
                                     // _selectedShippingAddress directly, so listeners learn of
                                     // them only through these notifications, and Continue is
                                     // re-evaluated for the new address.
                                     RaisePropertyChanged(() => ShippingAddresses);
                                     RaisePropertyChanged(() => SelectedShippingAddress);
                                     ContinueCommand.RaiseCanExecuteChanged();
                                 }

                             }, Resource.LoadingShipToAccountsDetails, () => { ErrorMessage = Resource.ErrorInGettingShipToAccounts;}
                             );
        }

        private void LoadDataAsync()
        {
            ErrorMessage = string.Empty;
            ExecuteAsync(CancellationToken.None,
                         () =>
                         {
                             // The provider is always resolved for Brand.MiviNor01, and the brand
                             // list is passed to the call itself.
                             var provider = _context.GetProvider<IECommerceDataProvider>(Brand.MiviNor01);
							 var recipients = provider.GetRecipients(_credentials, _brands, true, 0L);
                             // A null result counts as failure: it sets the sold-to error and
                             // returns false, so the completion callback raises nothing.
                             if (recipients != null)
                             {
                                 _recipients = new ObservableCollection<RecipientInfoViewModel>(
                                     recipients.Select(p => new RecipientInfoViewModel(p)));

								 // The default recipient wins, otherwise the first one. The
								 // backing field is written instead of the property so that the
								 // SelectedRecipient setter does not start a second address load;
								 // the addresses are fetched inline on the next line.
								 _selectedRecipient = _recipients.FirstOrDefault(ri => ri.Model.IsDefault) ?? _recipients[0];
                                 GetShippingAddresses(_selectedRecipient);
                             
                                    return true;
                             }

                             ErrorMessage = Resource.ErrorInGettingSoldToAccounts;
                             return false;
                         },
                         (tok, result) =>
                         {
                             if (result)
                             {
                                 // All four properties are announced together once both lists are
                                 // in place.
                                 RaisePropertyChanged(() => Recipients);
                                 RaisePropertyChanged(() => SelectedRecipient);
                                 RaisePropertyChanged(() => ShippingAddresses);
                                 RaisePropertyChanged(() => SelectedShippingAddress);
                                 ContinueCommand.RaiseCanExecuteChanged();
                             }

                         }, Resource.LoadingDispatchDetails, () => { ErrorMessage = Resource.ErrorInGettingSoldToAccounts; }
                            );
        }

        /// <summary>
        /// Called from the background work of both loaders. It clears the current addresses and
        /// selection through their properties, then fills the backing fields without notifying.
        /// </summary>
        private void GetShippingAddresses(RecipientInfoViewModel recipientInfo)
        {
            var provider = _context.GetProvider<IECommerceDataProvider>(Brand.MiviNor01);
            ShippingAddresses = null;
            SelectedShippingAddress = null;
			var addr = provider.GetShippingAddresses(_credentials, recipientInfo.Model, _brands, true);
            if (addr != null)
            {
                _shippingAddresses = new ObservableCollection<ShippingAddressViewModel>(
                    addr.Select(p => new ShippingAddressViewModel(p)));
            }
            else
            {
                // On a null result the address list stays null and the ship-to error is shown, so
                // no address gets selected.
                ErrorMessage = Resource.ErrorInGettingShipToAccounts;
            }
            // Prefers the address whose ShippingAddressId matches the recipient's RecipientId,
            // otherwise the first one. For example, recipient 42 with addresses 17 and 42 selects
            // 42, while addresses 17 and 30 select 17.
            if(_selectedRecipient != null && _shippingAddresses != null && _shippingAddresses.Count > 0)
                _selectedShippingAddress = _shippingAddresses.FirstOrDefault(
                shipAdd => shipAdd.Model.ShippingAddressId == recipientInfo.Model.RecipientId) ??
                _shippingAddresses[0];
        }

        private void OnFind(object obj)
        {
            // A null recipient from the search dialog leaves the current list and selection
            // untouched.
            var service = _context.GetExportedService<IECommerceDialogService>();
            var recipient = service.SelectCustomer(_context, _brands, _purchasingAccountInfo);
            if (recipient != null)
            {
                // After clearing, the single found recipient is set through the property, so the
                // SelectedRecipient setter starts LoadShippingAddressesAsync for it.
                Recipients = null;
                SelectedRecipient = null;
                var list = new List<RecipientInfoViewModel> { new RecipientInfoViewModel(recipient) };
                Recipients = new ObservableCollection<RecipientInfoViewModel>(list);
                SelectedRecipient = list.First();
            }
        }

        private bool CanContinue(object obj)
        {
            // Both are needed; for example, a recipient whose address load failed leaves
            // SelectedShippingAddress null and Continue disabled.
            return SelectedShippingAddress != null && SelectedRecipient != null;
        }

        private void OnContinue(object obj)
        {
            // Marked as not cancelled before the dialog closes, so a caller reading IsCancelled
            // after the close sees the confirmed choice.
            _isCancelled = false;
            CloseWindow();
            
        }

        private void CloseWindow()
        {
            // Closes this view model's dialog through the window popup service taken from the
            // context.
            var _popupService = _context.Get<IWindowPopupService>();
            _popupService.CloseDialog(this);
        }
    }
}
