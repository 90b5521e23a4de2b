/*
 * Drives the shopping-cart screens and order actions for the current user. It swaps the activity
 * area's view model between a no-order placeholder, the cart manager and the order details, based
 * on the order pointer it is notified about. Sending, exporting and quoting orders are passed to
 * the user's e-commerce object, and send outcomes are turned into user-facing messages. Custom
 * tool requests get purchasing-account credentials from a per-session cache keyed by job id, or
 * else from the account and sold-to/ship-to dialogs, before the custom tool window opens.
 */
namespace MiviNor.Client.Infrastructure.Controllers
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.ComponentModel.Composition.Hosting;
    using Activities;
    using Analytics;
    using Commands;
    using DataContractsInterface;
    using DataContractsInterface.eCommerce;
    using DataContracts;
    using Data;
    using MiviNor.Data;
    using MiviNor.Data.eCommerce;
    using Enumerations.Constants;
    using Enumerations.Mcd;
    using Interface;
    using Interface.eCommerce;
    using Interface.Provider;
    using Interface.PurchasingAccount;
    using Managers;
    using MiviNor.Client.Services.Tasks;
    using ViewModels;
    using View;
    using View_Models.Generic;
    using View_Models.Message;
    using View_Models.Order;
    using View_Models.Search;
    using View_Models.User;
    using Services;
    using Common.ClientLocalizableResources;
    using Common.Core;
    using Common.Core.Serialization;
    using Enum = Enumerations.Enum;

    public class OrderController : ControllerBase, IOrderActions, IOrderNotification, IDataChangeNotification
    {
        /// <summary>
        /// Order details view model currently shown; EditOrder unhooks its events before replacing
        /// it so only one instance stays wired up.
        /// </summary>
        public OrderDetailsViewModel _orderDetailsViewModel;
        /// <summary>
        /// Created on first use by ShowCartManager and reused afterwards, so the cart manager keeps
        /// its state between visits.
        /// </summary>
        private OrdersManagementViewModel _ordersManagementViewModel;
        private readonly IDispatcherContext _dispatcherContext;
        private readonly IActivity _activity;
        private readonly IApplicationContext _context;
        private readonly CompositionContainer _container;

        public OrderController(IApplicationContext context, CompositionContainer container)
        {
            _activity = context.GetControllerActivity();
            _context = context;
            _dispatcherContext = _context.Get<IDispatcherContext>();
            _container = container;
        }

        public override void Initialize(Action<Exception> exceptionHandler)
        {
        }

        public SimpleCommand ShoppingCartCommand { get; set; }

        /// <summary>
        /// A null order shows the placeholder screen directly; a real order is handed to the
        /// e-commerce object, which is then expected to raise the pointer notification that leads
        /// to EditOrder.
        /// </summary>
        public void ShowShoppingCart(IOrder order)
        {
            if (order == null)
            {
                var noOrderShoppingCartViewModel = new NoOrderShoppingCartViewModel();
                _activity.ApplicationActions.UpdateActivityHeaderText(Resource.ShoppingCart);
                _activity.ApplicationActions.ChangeActivityAreaViewModel(noOrderShoppingCartViewModel, false);
                _activity.ControllerView.UpdateNavigation(null);
            }
            else
            {
                _context.GetUserECommerce().StartEditingOrder(order);
            }
        }

        /// <summary>
        /// Resets the order to the Init cart mode and the Pelrito checkout method before showing
        /// it. A null order skips the reset and goes straight to the placeholder.
        /// </summary>
        public void ShowShoppingCartInInitStatus(IOrder order)
        {
            if (order != null)
            {
                order.ShoppingCartStatus = ShoppingCartMode.Init;
                order.CheckoutMethod = CheckoutMethod.Pelrito;
                _activity.ApplicationActions.ResetShoppingCartMode(ShoppingCartMode.Init);
            }

            ShowShoppingCart(order);
        }

        public void ShowCartManagement()
        {
            _context.GetUserECommerce().ShowCartManagement();
        }

        public void SendOrders(List<IOrder> ordersToSend)
        {
            // The send window is created through the dispatcher, so SendOrders can be called from
            // a non-UI thread.
            _dispatcherContext.Invoke(() =>
                {
                    var sendView = _container.GetExportedValue<ISendEntityView>();
                    // SendOrder is passed as the callback that runs when the user confirms, and
                    // the orders' Info objects are the entity it later receives.
                    var sendOrderVm = new SendEntityViewModel(_context, sendView, SendOrder, ordersToSend.Select(o => o.Info).ToList(), Resource.SendCartTo, false, false, null);
                    sendOrderVm.ShowWindow();
                });
        }

        public void CloseOrder(IOrder order)
        {
            if (order == null)
            {
                return;
            }

            // Shared orders are unlocked through the Mcm workgroup provider before the current
            // order is cleared. IsShared is compared to true, so a null value counts as not
            // shared.
            if (order.Info.IsShared == true)
            {
                var ordersWorkgroupDataProvider = _context.GetProvider<IWorkgroupDataProvider>(Enum.Brand.Mcm);
                ordersWorkgroupDataProvider.UnLockOrder(order.Info.OrderId);
            }

            _context.GetUserECommerce().CurrentOrder = null;
            _activity.TaskMenuBar.HideShoppingCartMenu();
        }

        /// <summary>
        /// Routes by the runtime type of the pointer: the e-commerce object itself means the cart
        /// manager, an order means its details, and any other value is ignored.
        /// </summary>
        public void OrderPointerChangedNotification(object pointer)
        {
            if (pointer is IUserECommerce)
            {
                ShowCartManager();
            }
            else
            {
                if (pointer is IOrder)
                {
                    EditOrder((IOrder)pointer);
                }
            }
        }

        private void ShowCartManager()
        {
            if (_ordersManagementViewModel == null)
            {
                _ordersManagementViewModel = new OrdersManagementViewModel(_context);
            }

            _activity.ApplicationActions.UpdateActivityHeaderText(Resource.ShoppingCartManagementTitle);
            _activity.ApplicationActions.ChangeActivityAreaViewModel(_ordersManagementViewModel, false);
            _activity.ControllerView.UpdateNavigation(null);
        }

        private void EditOrder(IOrder order)
        {
            if (_orderDetailsViewModel != null)
            {
                _orderDetailsViewModel.UnhookEvents();
            }

            _orderDetailsViewModel = new OrderDetailsViewModel(_context, order, null, false);
            _activity.ApplicationActions.UpdateActivityHeaderText(Resource.ShoppingCart);
            _activity.ApplicationActions.ChangeActivityAreaViewModel(_orderDetailsViewModel, false);
            _activity.ControllerView.UpdateNavigation(null);
            _activity.TaskMenuBar.SetActiveCartMenu();
        }

        public bool ShoppingCartMaximumReached(int numberOfItemsToBeAdded = 0)
        {
            var appConfig = _context.GetApplicationConfiguration();
            var currentNumberOfItems = GetCurrentOrderItemsCount();
            var maxAllowedItems = appConfig.MaxAllowedECommerceItems;

            // Uses >=, so the cart counts as full once the total reaches the limit, not only when
            // it exceeds it; with a limit of 100, 98 current items plus 2 new gives 100 and
            // triggers the warning. Returns true after showing the blocking message box.
            if (currentNumberOfItems + numberOfItemsToBeAdded >= maxAllowedItems)
            {
                var messageBox = _context.GetExportedService<IMessageBox>();
                var message = string.Format(Resource.CannotAddMoreItemsToShoppingCart, maxAllowedItems);

                messageBox.Show(message, Resource.Warning, MessageBoxButton.OK);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Shows a non-blocking notification instead of a message box and returns false.
        /// </summary>
        public bool NotifyMaximumOrderItemsInCartExceeded()
        {
            var appConfig = _context.GetApplicationConfiguration();
            var maxAllowedItems = appConfig.MaxAllowedECommerceItems;
            var msg = string.Format(Resource.CannotAddMoreItemsToShoppingCart, maxAllowedItems);
            MessageHelper.ShowNotification(Resource.ShoppingCart, msg, false);
            return false;
        }

        public TaskBase ExportShoppingCartOrder(List<IOrder> ordersToExport, string filePath)
        {
            // A null, empty or whitespace path returns null without creating a task.
            if (filePath.IsNullOrEmptyOrWhiteSpace())
            {
                return null;
            }

            var downloadFileInfo = new DownloadFileInfo { FilePath = filePath };

            // The callback writes the exported stream to the chosen path; the task is registered
            // with the task manager before Run so it shows up while it works.
            var exportTask = new TaskExportOrder(
                                                ApplicationObjectsProvider.Instance,
                                                _context.GetApplicationSettings(),
                                                stream => FileUtil.WriteStreamToFile(stream, filePath),
                                                null,
                                                null,
                                                null,
                                                downloadFileInfo);

            _activity.TaskManagerActions.AddTask(exportTask, true);
            exportTask.Run(_context.GetUserECommerce(), ordersToExport.Select(order => order.Info.OrderId).ToList());

            return exportTask;
        }

        public IOperationResult<IOrderInfo> RequestQuote(IOrder order, string emailAddress)
        {
            return _context.GetUserECommerce().RequestQuoteForOrder(order, emailAddress, order.Info.Brands);
        }

        public bool SendQuoteFile(IOrder order, string emailAddress)
        {
            // A blank address returns false without contacting the e-commerce object.
            if (string.IsNullOrWhiteSpace(emailAddress))
            {
                return false;
            }

            return _context.GetUserECommerce().SendQuoteFileForOrder(order, emailAddress, order.Info.Brands);
        }

        public int GetCurrentOrderItemsCount()
        {
            // Returns 0 when there is no current order.
            return _context.GetCurrentOrder() == null ? 0 : _context.GetCurrentOrder().ItemsCount;
        }

        public void CreateCustomToolRequest(ICatalogCustomToolRequest customToolRequest, Enum.Brand brand)
        {
            var windowPopupManager = _context.Get<IWindowPopupService>();
            var session = _context.GetSession();

            // Without a session there is nowhere to cache credentials, so the request is dropped.
            if (session == null)
            {
                return;
            }

            ICachedPurchasingAccountInfo cachedPurchasingAccountInfo = null;
            // FirstOrDefault yields 0 when the job id is not a key, and the > 0 check below then
            // skips the lookup. For example, with job 42 cached, keyTask is 42 and its cached
            // account is reused. A job id of 0 or less never reaches the cache lookup.
            var keyTask = session.CustomToolJobToPurchasingAccountDictionary.Keys.FirstOrDefault(key => key == customToolRequest.Job.Info.Id);

            if (keyTask > 0)
            {
                session.CustomToolJobToPurchasingAccountDictionary.TryGetValue(keyTask, out cachedPurchasingAccountInfo);
            }

            if (cachedPurchasingAccountInfo == null)
            {
                var viewModel = new SelectPurchasingAccountTypeViewModel(_context, _activity, brand, null, true);
                AppAnalyticsSession.Instance.AnalyticsManager.TrackPageView(AnalyticsActivityName.CustomTool, null, null);
                // Modal dialog; IsLoginSuccess is read only after it closes.
                windowPopupManager.ShowDialog(viewModel);

                if (viewModel.IsLoginSuccess)
                {
                    string userName;
                    string password;
                    bool isInternal;
                    IJaldetiaCustomerAccountInfoExt customerAccountInfoExt;
                    // Fails when the selected account is none of the four types GetCredentials
                    // handles, in which case nothing is cached or opened.
                    var getCredentialSuccessful = GetCredentials(viewModel, out userName, out password, out isInternal, out customerAccountInfoExt);

                    if (getCredentialSuccessful)
                    {
                        var secureCredentials = new SecuredCredentials(password, userName) { IsInternalAccount = isInternal };

                        // Account types other than the customer account carry no sold-to/ship-to
                        // data, so the user must pick them in a dialog. Cancelling that dialog
                        // ends the request without caching anything.
                        if (customerAccountInfoExt == null)
                        {
                            var sharedPurchasingCredentialsVm = ShowSoldToShipToDialog(secureCredentials, new List<Enum.Brand> { brand }, viewModel.SelectedPurchasingAccount.PurchasingAccountInfoExt);

                            if (sharedPurchasingCredentialsVm == null)
                            {
                                return;
                            }

                            customToolRequest.RecipientInfo = sharedPurchasingCredentialsVm.SelectedRecipient.Model;
                            customToolRequest.ShippingAddress = sharedPurchasingCredentialsVm.SelectedShippingAddress.Model;
                        }
                        else
                        {
                            // Customer accounts already hold sold-to and ship-to values, so the
                            // recipient and shipping address are built from them without a dialog.
                            customToolRequest.RecipientInfo = new RecipientInfo(new RecipientInfoBase(customerAccountInfoExt.SoldToName, customerAccountInfoExt.SoldTo, customerAccountInfoExt.SalesOrg, false));
                            customToolRequest.ShippingAddress = new DataContracts.eCommerce.ShippingAddress { ShippingAddressId = customerAccountInfoExt.ShipTo, Name = customerAccountInfoExt.ShipToName };
                        }

                        customToolRequest.UserName = userName;
                        customToolRequest.Password = password;
                        customToolRequest.CustomerAccountInfoExt = customerAccountInfoExt;
                        // Caches everything under the job id so later requests for the same job
                        // skip the dialogs; TryAdd keeps any entry already present for that id.
                        session.CustomToolJobToPurchasingAccountDictionary.TryAdd(customToolRequest.Job.Info.Id, new CachedPurchasingAccountInfo(userName, password, isInternal, customToolRequest.RecipientInfo, customToolRequest.ShippingAddress, customerAccountInfoExt));
                        NavigateToCustomToolWebUI(customToolRequest);
                    }
                }
            }
            else
            {
                // Cached path: the stored credentials and addresses are copied onto the request
                // and no dialog is shown.
                customToolRequest.UserName = cachedPurchasingAccountInfo.UserName;
                customToolRequest.Password = cachedPurchasingAccountInfo.Password;
                customToolRequest.RecipientInfo = cachedPurchasingAccountInfo.RecipientInfo;
                customToolRequest.ShippingAddress = cachedPurchasingAccountInfo.ShippingAddress;
                customToolRequest.CustomerAccountInfoExt = cachedPurchasingAccountInfo.CustomerAccountInfoExt;
                NavigateToCustomToolWebUI(customToolRequest);
            }
        }

        public void ShowCheckoutPurchasingAccounts(IOrder order)
        {
            var viewModel = new ProceedToCheckoutViewModel(_context, order);
            // Navigation is hidden while the checkout account selection is shown.
            _activity.ApplicationActions.SetNavigationVisibility(false);
            _activity.ApplicationActions.UpdateActivityHeaderText(Resource.ShoppingCart);
            _activity.TaskMenuBar.SetActiveCartMenu();
            _activity.ApplicationActions.ChangeActivityAreaViewModel(viewModel, false);
        }

        public void RequestQuoteFromDistributor(IOrder order)
        {
            var viewModel = new RequestQuoteWithoutSoltetorViewModel(_context, order, _context.GetUser().Info);
            _activity.ApplicationActions.ChangeActivityAreaViewModel(viewModel, false);
        }

        /// <summary>
        /// Callback for the send window. entityToSend must be a List&lt;IOrderInfoExtended&gt;, or
        /// the cast throws. SingleOrDefault yields null for an empty list and throws for more than
        /// one address; both happen before the try block.
        /// </summary>
        public ISendOperationResults SendOrder(List<string> emailAddressesList, string emailMessage, bool includeJobThread, object entityToSend)
        {
            var sendOrderRequest = new SendOrderRequest
                {
                    EmailAddress = emailAddressesList.SingleOrDefault(),
                    EmailUserMessage = emailMessage,
                    OrderInfoList = (List<IOrderInfoExtended>)entityToSend,
                    SendOrderMode = SendOrderMode.McmTab
                };

            ISendOperationResults retValue;

            try
            {
                var sendOrderResultList = _context.GetUserECommerce().SendOrders(sendOrderRequest);
                retValue = ConvertToOperationResults(sendOrderResultList, sendOrderRequest.EmailAddress, sendOrderRequest.OrderInfoList);
            }
            catch (Exception ex)
            {
                OrderOperationResult orderOperationResult;
                // A failure whose message is the name of an OrderOperationResult value keeps that
                // value; any other message maps to FailUnknownException. The chosen value is then
                // applied to every order in the request.
                if (!System.Enum.TryParse(ex.Message, out orderOperationResult))
                {
                    orderOperationResult = OrderOperationResult.FailUnknownException;
                }

                var orderResultList = sendOrderRequest.OrderInfoList.Select(order => (ISendOrderResult)new SendOrderResult { OrderOperationResult = orderOperationResult, SentOrderId = order.OrderId }).ToList();

                retValue = ConvertToOperationResults(orderResultList, sendOrderRequest.EmailAddress, sendOrderRequest.OrderInfoList);
            }
            finally
            {
                // Runs on success and failure alike: the current order is closed and the view
                // returns to cart management.
                CloseOrder(_context.GetCurrentOrder());
                _activity.OrderActions.ShowCartManagement();
            }

            return retValue;
        }

        /// <summary>
        /// Sorts each result into user-not-found, error or success lists, matching it to its order
        /// by id for the title. Results without a matching order are skipped, and null results give
        /// an empty result object.
        /// </summary>
        private static ISendOperationResults ConvertToOperationResults(List<ISendOrderResult> results, string sendToEmailAddress, IReadOnlyCollection<IOrderInfoExtended> orderInfoExtendedList)
        {
            ISendOperationResults ret = new SendOperationResult();

            if (results == null)
            {
                return ret;
            }

            results.ForEach(result =>
                {
                    var order = orderInfoExtendedList.FirstOrDefault(x => x.OrderId == result.SentOrderId);
                    if (order == null)
                    {
                        return;
                    }

                    if (result.OrderOperationResult == OrderOperationResult.UserNotFound)
                    {
                        // The address is added at most once, compared case-insensitively, even
                        // when several orders report UserNotFound.
                        if (!ret.UserNotFoundEmailList.Select(item => item.EmailAddress).ContainsIgnoreCaseOpt(sendToEmailAddress))
                        {
                            ret.UserNotFoundEmailList.Add(new UserNotFoundInfoViewModel(sendToEmailAddress));
                        }
                    }
                    else
                    {
                        if (result.OrderOperationResult != OrderOperationResult.Success)
                        {
                            var errorMessage = DataHelper.GetSendOrderError(result.OrderOperationResult);
                            var message = string.Format(Resource.FailToSendCartToEmail, order.Title, sendToEmailAddress) + Environment.NewLine + errorMessage;
                            ret.SendErrorList.Add(new RequestResultMessageViewModel(RequestResultMessageType.Error, message));
                        }
                        else
                        {
                            var message = string.Format(Resource.OrderSentSuccessful, order.Title);
                            ret.SuccessfulSendList.Add(new RequestResultMessageViewModel(RequestResultMessageType.Info, message));
                        }
                    }
                });

            // The address is added to the contact list once if any order succeeded, even when
            // others failed.
            if (results.Any(res => res.OrderOperationResult == OrderOperationResult.Success))
            {
                ret.EmailAddressesToAddToContactList.Add(sendToEmailAddress);
            }

            return ret;
        }

        private void NavigateToCustomToolWebUI(ICatalogCustomToolRequest customToolRequest)
        {
            var windowPopupManager = _context.Get<IWindowPopupService>();
            CustomToolsViewModel viewModel = new CustomToolsViewModel(_context, customToolRequest);
            windowPopupManager.ShowDialog(viewModel);
        }

        /// <summary>
        /// Tries the selected account against four view model types in order, and the first match
        /// supplies the outputs. Customer accounts yield only the account info, leaving user name
        /// and password empty. Returns false when none match, with every out value left at its
        /// default.
        /// </summary>
        private bool GetCredentials(SelectPurchasingAccountTypeViewModel viewModel, out string userName, out string password, out bool isInternal, out IJaldetiaCustomerAccountInfoExt customerAccountInfoExt)
        {
            var result = false;
            userName = string.Empty;
            password = string.Empty;
            isInternal = false;
            customerAccountInfoExt = null;
            var knmAccountVM = viewModel.SelectedPurchasingAccount as PELRITOSoltetorAccountViewModel;
            var dalnovelCenterAccountVM = viewModel.SelectedPurchasingAccount as DalnovelCenterAccountViewModel;
            var consumerSalesAccountVM = viewModel.SelectedPurchasingAccount as GuestPurchasingAccountViewModel;
            var customerAccountVM = viewModel.SelectedPurchasingAccount as PELRITOCustomerAccountViewModel;

            if (knmAccountVM != null)
            {
                userName = knmAccountVM.AccountName;
                password = knmAccountVM.Password;
                isInternal = knmAccountVM.RalteViaAccountInfoExt.IsInternal;
                result = true;
            }
            else if (dalnovelCenterAccountVM != null)
            {
                userName = dalnovelCenterAccountVM.AccountName;
                password = dalnovelCenterAccountVM.Password;
                isInternal = dalnovelCenterAccountVM.DalnovelCenterAccountInfoExt.IsInternal;
                result = true;
            }
            else if (consumerSalesAccountVM != null)
            {
                userName = consumerSalesAccountVM.AccountName;
                password = consumerSalesAccountVM.Password;
                isInternal = consumerSalesAccountVM.IsInternal;
                result = true;
            }
            else if (customerAccountVM != null)
            {
                customerAccountInfoExt = customerAccountVM.JaldetiaCustomerAccountInfoExt;
                result = true;
            }

            return result;
        }

        private SelectSoldToShipToAccountViewModel ShowSoldToShipToDialog(ISecuredCredentialsBase credentials, List<Enum.Brand> brands, IPurchasingAccountInfoExt purchasingAccountInfo)
        {
            AppAnalyticsSession.Instance.AnalyticsManager.TrackPageView(AnalyticsActivityName.SoldTo, null, null);

            var windowPopupManager = _context.Get<IWindowPopupService>();
            var viewModelSoldTo = new SelectSoldToShipToAccountViewModel(_context, credentials, purchasingAccountInfo, brands);
            windowPopupManager.ShowDialog(viewModelSoldTo);

            // Returns null when the user cancels, so callers treat null as abandoning the request.
            if (viewModelSoldTo.IsCancelled)
            {
                return null;
            }

            return viewModelSoldTo;
        }
    }
}
