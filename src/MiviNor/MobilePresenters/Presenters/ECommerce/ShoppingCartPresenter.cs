/*
 * Builds the presentation model behind the mobile shopping cart screen on top of an
 * OrderDetailsViewModel. The outer presenter runs the view model setup inside a TaskHelper task
 * and chooses it by popup flag and cart mode. Failures become a message box or go to Bootstrapper,
 * and the caller then gets a null Model. The nested Model creates every button once, then reacts
 * to OrderDetails property changes by refreshing button states, messages and headers. It rebuilds
 * its two spreadsheets, an origin tree and a flat item list, using checkbox selectors that are
 * created once and reset on every rebuild.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows;
using MiviNor.CommonMobile;
using MiviNor.CommonMobile.Helpers;
using MiviNor.CommonMobile.Interfaces;
using static MiviNor.CommonMobile.Logger;
using MiviNor.CommonMobile.Models;
using MiviNor.CommonMobile.Presenters.AssemblyView;
using MiviNor.CommonMobile.Presenters.Jobs;
using MiviNor.CommonMobile.Presenters.ProductView;
using MiviNor.CommonMobile.Presenters.User;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Common.Core;
using MiviNor.Client.Infrastructure;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Client.Infrastructure.View_Models.Order;
using MiviNor.Client.Infrastructure.View_Models;
using MiviNor.Client.Infrastructure.View_Models.Core;
using MiviNor.DataContractsInterface.eCommerce;
using MiviNor.Enumerations.Constants;
using MiviNor.Interface;
using MiviNor.Interface.eCommerce;
using MiviNor.MobilePresenters.Models;
using MiviNor.MobilePresenters.Models.UiModelsBase;
using TinyIoC;
using MiviNor.MobilePresenters.Helpers;
using MiviNor._Stubs;

namespace MiviNor.MobilePresenters.Presenters.ECommerce
{
	/// <summary>
	/// Entry point for shopping cart screens; holds only the workflow aggregator and IoC container
	/// that every Model it creates needs.
	/// </summary>
	public class ShoppingCartPresenter
	{
		/// <summary>
		/// Handed on to each Model for navigation; also used here for the popup view model's
		/// application context and for the navigation bar callbacks.
		/// </summary>
		private readonly IWorkflowAggregator _workflowAggregator;
		/// <summary>
		/// Resolves the current Activity, whose OrderActions supply the non-popup view model, and
		/// the IMessageBox used for popup errors.
		/// </summary>
		private readonly IIocContainer _container;

		/// <summary>
		/// Stores both dependencies as given; nothing is checked for null here, so a missing one
		/// fails later, inside CreateModel.
		/// </summary>
		public ShoppingCartPresenter(IWorkflowAggregator workflowAggregator, IIocContainer container)
		{
			_workflowAggregator = workflowAggregator;
			_container = container;
		}

		/// <summary>
		/// Wraps the private order-based CreateModel in TaskHelper.StartNewFromCreateModel, so view
		/// model selection and any exception happen inside that task rather than in the caller.
		/// </summary>
		public Task<Model> CreateModelAsync(IOrder order, ShoppingCartMode mode, bool isPopup = false)
		{
			return TaskHelper.StartNewFromCreateModel(() => CreateModel(order, mode, isPopup));
		}

		/// <summary>
		/// Reuses an existing view model; Enter(null) is deferred into the factory so its
		/// exceptions reach CreateModel's catch block like any other setup failure.
		/// </summary>
		public Task<Model> CreateModelAsync(OrderDetailsViewModel dalViewModel, bool isPopup = false)
		{
			return TaskHelper.StartNewFromCreateModel(() => CreateModel(() =>
			{
				// initialized here to do all the logic in task!
				dalViewModel.Enter(null);
				return dalViewModel;
			}, isPopup));
		}

		/// <summary>
		/// Chooses the OrderDetailsViewModel for an order. A popup gets a fresh
		/// ShoppingCartPopupViewModel built on the order owner's current job. Otherwise the view
		/// model comes from the resolved Activity's order controller and is prepared differently
		/// per mode. Every exception raised here, including the mode check, is caught by the
		/// overload below.
		/// </summary>
		private Model CreateModel(IOrder order, ShoppingCartMode mode, bool isPopup)
		{
			return CreateModel(() =>
			{
				OrderDetailsViewModel viewModel;
				if (isPopup)
				{
					Log.Info("POPUP: Shooping cart, OrderId: {0}, Mode:{1}", order.Info.OrderId, mode);
					viewModel = new ShoppingCartPopupViewModel(_workflowAggregator.ApplicationContext, order.Info.Owner.CurrentJob, order).OrderDetailsViewModel;
				}
				else
				{
					NavigationBarModel navigationBarModel;
					// A direct cast: if OrderActions is another type, the InvalidCastException is
					// handled by the outer CreateModel like any other setup error.
					var orderControllerMobile = (OrderControllerMobile) _container.Resolve<Activity>().OrderActions;
					switch (mode)
					{
						case ShoppingCartMode.Shopping:
							navigationBarModel = new NavigationBarModel(() => _workflowAggregator.ShowShoppingCart(order));
							// The controller is asked to show the cart first, and only then is its
							// _orderDetailsViewModel read and entered.
							orderControllerMobile.ShowShoppingCartMobile(order);
							viewModel = orderControllerMobile._orderDetailsViewModel;
							viewModel.Enter(null);
							break;

						case ShoppingCartMode.Review:
							navigationBarModel = new NavigationBarModel(() => _workflowAggregator.ShowReviewOrder(order));
							// Review and Confirmation read the same controller view model without
							// calling ShowShoppingCartMobile; Review also switches it to the
							// review page.
							viewModel = orderControllerMobile._orderDetailsViewModel;
							viewModel.DisplayOrderReviewPage();
							break;

						case ShoppingCartMode.Confirmation:
							navigationBarModel = new NavigationBarModel(() => _workflowAggregator.ShowConfirmOrder(order));
							viewModel = orderControllerMobile._orderDetailsViewModel;
							break;

						default:
							// Unknown modes end up in the catch block below, so the caller
							// receives null rather than an exception.
							throw new ArgumentOutOfRangeException("mode");
					}
					// The navigation bar model is built for every non-popup mode and written only
					// to the debug log here.
					Log.Debug("NavBar: {0}", navigationBarModel);
					Log.Info("Shooping cart, OrderId: {0}, Mode:{1}", order.Info.OrderId, mode);
				}
				return viewModel;
			}, isPopup);
		}

		/// <summary>
		/// Runs the factory and wraps its result in a Model. On an exception it derives a
		/// user-facing message from the error view model Bootstrapper builds. A popup then shows
		/// that message in a message box; a full screen passes the exception to
		/// Bootstrapper.HandleException. Either way it returns null, so callers of CreateModelAsync
		/// must handle a null result.
		/// </summary>
		private Model CreateModel(Func<OrderDetailsViewModel> orderDetailsViewModelFunc, bool isPopup)
		{
			OrderDetailsViewModel viewModel = null;
			object exceptionMessage = null;
			try
			{
				viewModel = orderDetailsViewModelFunc();
			}
			catch (Exception ex)
			{
				var createErrorViewModel = Bootstrapper.CreateErrorViewModel(ex);

				var customViewModel = createErrorViewModel as ExceptionMessageViewModel;
				var notificationViewModel = createErrorViewModel as NotificationScreenViewModel;
				// Fallback text when the error view model is neither of the two types checked
				// below: the full exception string, stack trace included.
				string errorMessage = ex.ToString();
				if (customViewModel != null)
				{
					errorMessage = customViewModel.Message;
				}
				else if (notificationViewModel != null)
				{
					errorMessage = notificationViewModel.NotificationViewModel.Message;
				}

				// viewModel is only assigned when the factory returns, so after a throw it is
				// still null here.
				if (viewModel == null)
				{
					if (isPopup)
					{
						// Marshalled to the UI thread because this code runs inside the task
						// started by CreateModelAsync.
						TaskHelper.InvokeOnUIThread(() => _container.Resolve<IMessageBox>().ShowMessageBox(string.Empty, errorMessage, MessageBoxButton.OK));
					}
					else
					{
						Bootstrapper.HandleException(ex);
					}
					return null;
				}
				else
				{
					TaskHelper.InvokeOnUIThread(() => _container.Resolve<IMessageBox>().ShowMessageBox(string.Empty, errorMessage, MessageBoxButton.OK));
				}
			}

			var model = new Model(viewModel, _workflowAggregator);
			if (exceptionMessage != null)
				model.ExceptionMessage = exceptionMessage;
			return model;
		}

		/// <summary>
		/// Screen model over one OrderDetailsViewModel. It exposes button models grouped into three
		/// menus, plus two spreadsheets of cart nodes and derived texts for the view. It also
		/// raises change notifications when the underlying view model's properties change.
		/// </summary>
		public class Model : ModelBase, IModel, IClosingAwareModel, IModelWithDalViewModel
		{
			/// <summary>
			/// Every button below is created once in the constructor; RefreshMenu later sets their
			/// Enabled and Visible flags from the view model.
			/// </summary>
			public ButtonWithImageModel AddAdditionalItems { get; private set; }
			public ButtonWithImageModel EditOrderMenuItem { get; private set; }
			public ButtonWithImageModel StartNewOrderMenuItem { get; private set; }
			public ButtonWithImageModel PlaceQuoteButton { get; private set; }
			public ButtonWithImageModel EmailQuoteToDistributor { get; private set; }
			public ButtonWithImageModel PlaceOrderButton { get; private set; }
			public ButtonWithImageModel ReturnToCartMgrButton { get; private set; }
			public ButtonWithImageModel DeleteItemsMenuItem { get; private set; }
			public ButtonWithImageModel UpdatePriceMenuItem { get; private set; }
			public ButtonWithImageModel SplitCartsMenuItem { get; private set; }
			public ButtonWithImageModel ReviewOrderMenuItem { get; private set; }
			public ButtonWithImageModel SendShoppingCartMenuItem { get; private set; }
			public ButtonWithImageModel ProceedToCheckoutButton { get; private set; }
			public ButtonWithImageModel DetailsButton { get; private set; }
			public ButtonWithImageModel ReturnToCartButton { get; private set; }

			/// <summary>
			/// Lets a view find a specific button by Id; only ReviewOrderMenuItem is tagged, with
			/// value 1.
			/// </summary>
			public enum ButtonIds
			{
				ReviewButton = 1
			}

			private readonly IWorkflowAggregator _workflowAggregator;
			private readonly OrderDetailsViewModel _viewModel;
			private SpreadSheetModel _spreadSheet;
			private SpreadSheetModel _spreadSheetItems;
			private ShoppingCartHeader _header;
			private List<MessageItemViewModel> _messages;
			/// <summary>
			/// True while a quote request is running; RefreshMenu honours it so a refresh cannot
			/// re-enable PlaceQuoteButton mid-request.
			/// </summary>
			private bool _forceRequestQuoteDisabled;
			private bool _isPopup;
			/// <summary>
			/// Selection helper for the origin spreadsheet, created once in CreateSpreadsheet
			/// around OrderDetails.SelectedItems and reset on each rebuild.
			/// </summary>
			private CheckboxCellTemplateSelector<ShoppingCartNodeViewModel> _checkboxTemplate;
			/// <summary>
			/// Same as _checkboxTemplate, but for the flat items spreadsheet and
			/// OrderDetails.SelectedItemsInItemsView.
			/// </summary>
			private CheckboxCellTemplateSelector<ShoppingCartNodeViewModel> _checkboxTemplateForItems;
			/// <summary>
			/// Last IsOrderPriced value acted on; starts false, so the first change to true
			/// triggers a rebuild and repeated notifications with the same value do not.
			/// </summary>
			private bool _isOrderPriced;
			/// <summary>
			/// TotalQuantityVisible as it was when the origin columns were last built; it decides
			/// whether a later change needs a rebuild.
			/// </summary>
			private bool _totalQuantityHeaderVisible;
			private SpreadsheetFromDalModelCreator<ShoppingCartNodeViewModel> _spreadsheetItemsGenerator;
			private SpreadsheetFromDalModelCreator<ShoppingCartNodeViewModel> _spreadsheetOriginGenerator;
			private bool _closed;

			/// <summary>
			/// Setting a new list raises both Messages and HasMessages, because HasMessages is
			/// computed from it. Equals compares list references, so a freshly built list always
			/// notifies.
			/// </summary>
			public List<MessageItemViewModel> Messages
			{
				get { return _messages; }
				set
				{
					if (Equals(_messages, value))
						return;

					_messages = value;
					OnPropertyChanged(nameof(Messages));
					OnPropertyChanged(nameof(HasMessages));
				}
			}

			public bool HasMessages
			{
				get { return Messages.AnyOpt(); }
			}

			public string WindowTitle
			{
				// Derived from the order's current status on each read; no change notification is
				// raised for it.
				get { return Order.Info.Status.ToOrderStatusTitle(); }
			}

			/// <summary>
			/// Null while the purchase order is valid, which lets ErrorMessage fall through to its
			/// later checks.
			/// </summary>
			public string PurchaseOrderError
			{
				get { return OrderDetails.IsPurchaseOrderInvalid ? Resource.PurchaseOrderCannotBeEmpty : null; }
			}

			public IOrder Order
			{
				get { return OrderDetails.Order; }
			}

			public OrderDetailsViewModel OrderDetails
			{
				get { return _viewModel; }
			}

			/// <summary>
			/// Checks run in a fixed order. An account for which IsPELRITOCustomerAccount is true
			/// always gets an empty string, even in confirm mode. Confirm mode gets two lines: the
			/// receipt text, then the document number and payee order id. The remaining Soltetor or
			/// center-user case gets an empty string, and every other case gets the price and
			/// availability caption.
			/// </summary>
			public string OrderInformation
			{
				get
				{
					if (OrderDetails.IsPELRITOCustomerAccount)
					{
						return "";
					}

					if (OrderDetails.IsConfirmMode)
						return Resource.ConfirmationOfReceipt + Environment.NewLine +
						       Resource.DocumentNumber + "  " + OrderDetails.PayeeOrderId;

					if (OrderDetails.OnlyForSoltetorUserOrCenterUserNotInConfirmMode)
					{
						return "";
					}

					return Resource.PriceAndAvailability;
				}
			}

			public string OfficePhoneNumber
			{
				get { return this.Order.Info.SalesRepInfo.SalesOfficePhoneNumber; }
			}

			/// <summary>
			/// The setter refreshes the menu but raises no property change for IsPopup.
			/// </summary>
			public bool IsPopup { get { return _isPopup; } set { _isPopup = value;
																RefreshMenu(); } }

			public NavigationBarModel NavigationBarModel { get; private set; }

			/// <summary>
			/// True only when the view model can neither add new tool items nor prompt for an
			/// e-commerce login; changes to either input re-raise it.
			/// </summary>
			public bool AddressesBlockVisible
			{
				get { return !OrderDetails.CanAddNewToolItems && !OrderDetails.CanPromptUserToLogToECommerce; }
			}

			public ShoppingCartHeader Header
			{
				get { return _header; }
				set
				{
					if (Equals(_header, value))
						return;

					_header = value;
					OnPropertyChanged(nameof(Header));
				}
			}

			/// <summary>
			/// Returns the first failing check in priority order: purchase order, then sold-to
			/// account, then ship-to address. For example, with both the purchase order and the
			/// ship-to address invalid, only the purchase order message is shown.
			/// </summary>
			public string ErrorMessage
			{
				get
				{
					if (!string.IsNullOrEmpty(PurchaseOrderError))
						return PurchaseOrderError;

					if (OrderDetails.IsSoldToAccountInvalid)
					{
						return Resource.SoldToAccountCannotBeEmpty;
					}

					if (OrderDetails.IsShipToAddressInvalid)
					{
						return Resource.ShipToAddressCannotBeEmpty;
					}

					return null;
				}
			}

			/// <summary>
			/// Tree of origin nodes; CreateOriginSpreadsheet replaces the whole model rather than
			/// editing rows.
			/// </summary>
			public SpreadSheetModel SpreadSheet
			{
				get { return _spreadSheet; }
				set
				{
					if (Equals(_spreadSheet, value))
						return;

					_spreadSheet = value;
					OnPropertyChanged(nameof(SpreadSheet));
				}
			}

			/// <summary>
			/// Flat list of cart items built by CreateItemsSpreadsheet; like SpreadSheet, it is
			/// replaced as a whole on every rebuild.
			/// </summary>
			public SpreadSheetModel SpreadSheetItems
			{
				get { return _spreadSheetItems; }
				set
				{
					if (Equals(_spreadSheetItems, value))
						return;

					_spreadSheetItems = value;
					OnPropertyChanged(nameof(SpreadSheetItems));
				}
			}

			/// <summary>
			/// Clears all five invalid flags first, so flags left by an earlier run do not survive.
			/// OrderDetails.IsValidInput then gives the result.
			/// </summary>
			private bool ValidateInput()
			{
				OrderDetails.IsToolCountInvalid = false;
				OrderDetails.IsPurchaseOrderInvalid = false;
				OrderDetails.IsSoldToAccountInvalid = false;
				OrderDetails.IsConfirmationEmailInvalid = false;
				OrderDetails.IsShipToAddressInvalid = false;

				var valid = OrderDetails.IsValidInput();

				return valid;
			}

			/// <summary>
			/// Bottom menu: edit and return-to-cart. StartNewOrderMenuItem is in none of these
			/// three lists and is reachable only through its own property.
			/// </summary>
			public IList<ButtonWithImageModel> Menu { get; private set; }

			public IList<ButtonWithImageModel> RightMenu { get; private set; }
			public IList<ButtonWithImageModel> LeftTopMenu { get; private set; }

			/// <summary>
			/// The setter updates PlaceQuoteButton directly, so it relies on that button having
			/// been created; it is only set from inside that button's own action.
			/// </summary>
			private bool ForceRequestQuoteDisabled
			{
				get { return _forceRequestQuoteDisabled; }
				set
				{
					_forceRequestQuoteDisabled = value;
					PlaceQuoteButton.Enabled = !value;
				}
			}

			/// <summary>
			/// Order matters. The buttons must exist before the menus are built and before
			/// RefreshMenu runs. The property change subscription comes next. CreateSpreadsheet
			/// runs last, and its default argument also updates the order fields and totals once.
			/// </summary>
			public Model(OrderDetailsViewModel viewModel, IWorkflowAggregator workflowAggregator)
			{
				_viewModel = viewModel;
				_workflowAggregator = workflowAggregator;
				// Empty placeholder until CreateSpreadsheet at the end of this constructor builds
				// the real one.
				_spreadSheet = new SpreadSheetModel(new List<SpreadSheetRow>());
				Header = new ShoppingCartHeader(_workflowAggregator, _viewModel.ShoppingCartMode);
				Messages = OrderDetails.ErrorAndWarningMessages.Select(MessageItemViewModel.FromDesktop).ToList();

				// Creates the order on a long-running task and sets WaitMessage and
				// ExecuteAsyncTask, so the view model can show progress for it. If no order is
				// returned, nothing is opened.
				StartNewOrderMenuItem = new ButtonWithImageModel("/Icons/FromDesktop/newshoppingcart.png", Resource.StartANewOrder, async () =>
				{
					var orderAsync = TaskHelper.StartNewLongRunning(() => OrderManagementHelper.CreateNewOrder(this.Order.Info.Owner));
					this.OrderDetails.WaitMessage = Resource.StartingNewOrder;
					OrderDetails.ExecuteAsyncTask = orderAsync;
					var order = await orderAsync;
					if(order!=null)
						_workflowAggregator.ShowShoppingCart(order);
				});

				EditOrderMenuItem = new ButtonWithImageModel("/Icons/FromDesktop/edit.png", Resource.EditShopingCart,
					() =>
						TaskHelper.StartNewLongRunning(() =>
						{
							OrderDetails.ReturnToEditingCommand.Execute(null);
						}));
				// Returns a completed task at once, so the button does not wait; the real work is
				// kept in AddFreeFormItemTask for anyone who needs to await it.
				AddAdditionalItems = new ButtonWithImageModel("/Icons/FromDesktop/plus.png", Resource.AddOrderItem, () =>
				{
					LoadingMessage = Resource.LoadingData;
					AddFreeFormItemTask = TaskHelper.StartNewLongRunning(() => viewModel.AddFreeformItemCommand.Execute(null), true, false, true,
						default(TaskHelper.StartTaskParameters).DoNotWaitForTasksInTests());
					return TaskHelper.CompletedTask;
				});
				// Deletes whatever node is selected when the button is pressed; the selection is
				// set by the checkbox template callbacks in CreateSpreadsheet.
				DeleteItemsMenuItem = new ButtonWithImageModel("/Icons/FromDesktop/delete.png", Resource.Delete, () =>
				{
					LoadingMessage = Resource.DeletingItem;
					LoadingTask =
						TaskHelper.StartNewLongRunning(() => OrderDetails.DeleteToolCommand.Execute(OrderDetails.SelectedNode));
					return TaskHelper.CompletedTask;
				});
				// Unlike its neighbours, this runs the command on the calling thread.
				UpdatePriceMenuItem = new ButtonWithImageModel("/Icons/FromDesktop/refresh.png", Resource.UpdatePAndA,
					() =>
					{
						OrderDetails.UpdatePriceAndAvailabilityCommand.Execute(OrderDetails.SelectedNode);
						return TaskHelper.CompletedTask;
					});
				// Returns the started task itself, not a completed one.
				SplitCartsMenuItem = new ButtonWithImageModel("/Icons/FromDesktop/split.png", Resource.SplitCarts, () => TaskHelper.StartNew(() => OrderDetails.SplitCartsCommand.Execute(null))) { VerticalBarVisible = false };
				DetailsButton = new ButtonWithImageModel("/Icons/FromDesktop/details.png", Resource.Details,
					() =>
					{
						viewModel.WaitMessage = Resource.LoadingData;
						LoadingTask = TaskHelper.StartNewLongRunning(() => viewModel.ShowToolDetailsCommand.Execute(null));
						return TaskHelper.CompletedTask;
					});
				ProceedToCheckoutButton = new ButtonWithImageModel("/Icons/FromDesktop/proceedtocheckout.png",
					Resource.ProceedToCheckout,
					() => TaskHelper.StartNewLongRunning(() => OrderDetails.ProceedToCheckoutCommand.Execute(null)));
				SendShoppingCartMenuItem = new ButtonWithImageModel("/Icons/FromDesktop/placeorder.png", Resource.SendShopingCart,
					() => TaskHelper.StartNewLongRunning(() => OrderDetails.ExportShoppingCart.Execute(null)));
				// Returns LoadingTask, so the button's task completes only when the review command
				// has run.
				ReviewOrderMenuItem = new ButtonWithImageModel("/Icons/FromDesktop/shoppingcartreview.png", Resource.ReviewShopingCart,
					() =>
					{
						LoadingMessage = Resource.ReviewingTheOrder;
						return
							LoadingTask =
								TaskHelper.StartNewLongRunning(() => OrderDetails.ReviewTheOrderCommand.Execute(null));
					}) { Id = (int)Model.ButtonIds.ReviewButton };
				ReturnToCartButton = new ButtonWithImageModel("/Icons/FromDesktop/shoppingcartreturn.png",
					Resource.ReturnToShoppingCart, () =>
					{
						viewModel.WaitMessage = Resource.LoadingData;
						LoadingTask = TaskHelper.StartNewLongRunning(() => viewModel.ReturnToShoppingCartCommand.Execute(null));
						return TaskHelper.CompletedTask;
					});
				PlaceOrderButton = new ButtonWithImageModel("/Icons/FromDesktop/placeorder.png", Resource.SubmitTheOrder,
					() =>
					{
						LoadingMessage = Resource.SubmittingTheOrder;
						return LoadingTask = TaskHelper.StartNewLongRunning(() => OrderDetails.SubmitCommand.Execute(null));
					});
				// Disables the button, then runs the request on a long-running task. A
				// continuation waits for any ExecuteAsyncTask the view model has registered, so
				// the button stays disabled until that follow-up work ends too. After re-enabling
				// it, in confirm mode the continuation opens the confirmation screen on the UI
				// thread.
				PlaceQuoteButton = new ButtonWithImageModel("/Icons/FromDesktop/placequote.png", OrderDetails.QuoteCommandText,
					() =>
					{
						ForceRequestQuoteDisabled = true;
						var task = LoadingTask = TaskHelper.StartNewLongRunning(() => viewModel.RequestQuoteCommand.Execute(null));
						RequestQuoteTask = TaskHelper.ContinueWithSynchronously(task, x =>
						{
							// A blocking wait inside the continuation; ExecuteAsyncTask may be the
							// distributor quote continuation set in
							// SubscribeToRequestQuoteFromDistributorFinish.
							if (OrderDetails.ExecuteAsyncTask != null)
								OrderDetails.ExecuteAsyncTask.Wait();
							ForceRequestQuoteDisabled = false;


							if (OrderDetails.IsConfirmMode)
							{
								TaskHelper.InvokeOnUIThread(() => _workflowAggregator.ShowConfirmOrder(this.Order));
							}
						});
						return TaskHelper.CompletedTask;
					});
				ReturnToCartMgrButton = new ButtonWithImageModel("/Icons/FromDesktop/shoppingcart.png",
					Resource.ReturnToCartManager, () => LoadingTask = TaskHelper.StartNewLongRunning(() => OrderDetails.ReturnToCartManagerCommand.Execute(null)));

				EditOrderMenuItem.VerticalBarVisible = false;

				Menu = new List<ButtonWithImageModel> { EditOrderMenuItem, ReturnToCartButton };
				LeftTopMenu = new List<ButtonWithImageModel> { AddAdditionalItems, DeleteItemsMenuItem, DetailsButton, UpdatePriceMenuItem, SplitCartsMenuItem };

				ProceedToCheckoutButton.VerticalBarVisible = false;
				SendShoppingCartMenuItem.VerticalBarVisible = false;
				ReviewOrderMenuItem.VerticalBarVisible = false;
				PlaceOrderButton.VerticalBarVisible = false;
				PlaceQuoteButton.VerticalBarVisible = false;
				ReturnToCartMgrButton.VerticalBarVisible = false;

				RightMenu = new List<ButtonWithImageModel>
				{
					ProceedToCheckoutButton,
					SendShoppingCartMenuItem,
					ReviewOrderMenuItem,
					PlaceOrderButton,
					PlaceQuoteButton,
					ReturnToCartMgrButton
                };

				// First full pass over button states, now that every button and menu exists.
				RefreshMenu();

				// The handler receives the host as a parameter instead of capturing this, and the
				// remove delegate lets the helper detach from OrderDetails.PropertyChanged.
				WeakEventManager.SetPropertyChangedHandler
								<Model>(this, subscriber => OrderDetails.PropertyChanged += subscriber,
								subscriber => OrderDetails.PropertyChanged -= subscriber,
								(host, o, e) => host.OrderDetailsOnPropertyChanged(o, e));
				CreateSpreadsheet();
			}

			/// <summary>
			/// Exposes the background add-item task started by AddAdditionalItems so it can be
			/// observed or awaited.
			/// </summary>
			public Task AddFreeFormItemTask { get; set; }

			/// <summary>
			/// Continuation of the latest quote request, including the re-enable and confirm-mode
			/// navigation steps.
			/// </summary>
			public Task RequestQuoteTask { get; set; }

			/// <summary>
			/// True while the view model is busy or input is disabled; a change to either property
			/// re-raises it.
			/// </summary>
			public bool SpreadSheetIsBusy
			{
				get { return OrderDetails.IsBusy || !OrderDetails.IsInputEnabled; }
			}

			/// <summary>
			/// Maps view model property names to local refreshes. Node lists rebuild only the
			/// matching spreadsheet. Pricing and total-quantity changes rebuild only when the
			/// cached value differs. Login, read-only and mode changes refresh the menu, and the
			/// quote-task property hooks its completion.
			/// </summary>
			private void OrderDetailsOnPropertyChanged(object sender, PropertyChangedEventArgs e)
			{
				switch (e.PropertyName)
				{
					case "IsBusy":
					case "IsInputEnabled":
						OnPropertyChanged(nameof(SpreadSheetIsBusy));
						break;

					case "ErrorAndWarningMessages":
						Messages = OrderDetails.ErrorAndWarningMessages.Select(MessageItemViewModel.FromDesktop).ToList();
						break;

					case "ShoppingCartNodes":
						// A new node list rebuilds only the origin tree; cart item changes are
						// handled separately under CartItems.
						CreateOriginSpreadsheet();
						break;

					case "IsOrderPriced":
						if (_isOrderPriced != OrderDetails.IsOrderPriced)
						{
							_isOrderPriced = OrderDetails.IsOrderPriced;
							// false skips UpdateOrderFieldsAndTotals; only the columns and rows
							// are rebuilt.
							CreateSpreadsheet(false);
						}
						break;

					case "IsUserLoggedToECommerce":
					case "IsReadOnly":
					case "IsDisplayingSubmittedOrder":
					case "CanAddNewToolItems":
						RefreshMenu();
						OnPropertyChanged(nameof(AddressesBlockVisible));
						break;

					case "IsPurchaseOrderInvalid":
						OnPropertyChanged(nameof(PurchaseOrderError));
						break;

					case "ShoppingCartMode":
						Header.SetCurrentMode(OrderDetails.ShoppingCartMode);
						RefreshMenu();
						break;

					case "ViewType":
						// IsViewTypeItems depends on ViewType, so it is re-raised on the view
						// model itself.
						OrderDetails.RaisePropertyChanged(nameof(OrderDetails.IsViewTypeItems));
						RefreshMenu();
						break;
					case "CartItems":
						CreateItemsSpreadsheet();
						break;
					case "TotalQuantityVisible":
						// Only the origin tree has the optional total quantity column; the items
						// view always shows one, so it is not rebuilt here.
						if (_totalQuantityHeaderVisible != OrderDetails.TotalQuantityVisible)
						{
							CreateOriginSpreadsheet();
						}
						break;
				}

				if (e.PropertyName == "CanAddNewToolItems" || e.PropertyName == "CanPromptUserToLogToECommerce")
				{
					OnPropertyChanged(nameof(AddressesBlockVisible));
				}

				if (e.PropertyName == "RequestQuoteFromDistributorTask")
				{
					// Runs each time the task property changes, so every new distributor quote
					// request gets its own continuation.
					SubscribeToRequestQuoteFromDistributorFinish();
				}
			}

			/// <summary>
			/// Nothing happens without a task. Otherwise ExecuteAsyncTask is replaced by a
			/// continuation of it, so anything that waits on ExecuteAsyncTask also waits for this
			/// step. When the request ends and the last entry in the job's navigation history is an
			/// order collection, the job edit screen opens on its Orders view, on the UI thread.
			/// </summary>
			private void SubscribeToRequestQuoteFromDistributorFinish()
			{
				if (OrderDetails == null || OrderDetails.RequestQuoteFromDistributorTask == null)
					return;

				OrderDetails.ExecuteAsyncTask = TaskHelper.ContinueWithSynchronously(OrderDetails.RequestQuoteFromDistributorTask, x =>
				{
					if (OrderDetails.Job.CurrentNavigationHistory.Book.Last() is IOrderCollection)
					{
						TaskHelper.InvokeOnUIThread(() =>
						{
							UnitTestsLoadingTask = _workflowAggregator.ShowJobEditScreen(OrderDetails.Job, EditJobSubviewType.Orders);
						});
					}
				});
			}

			/// <summary>
			/// Holds the task returned when the job edit screen is opened after a distributor
			/// quote.
			/// </summary>
			public Task UnitTestsLoadingTask { get; set; }

			/// <summary>
			/// Enabled mostly comes from each command's CanExecute(null), and Visible from view
			/// model flags. Most right-menu buttons are hidden while new tool items can be added.
			/// CheckoutMethod shows at most one of PlaceOrderButton and PlaceQuoteButton. The null
			/// guard makes calls before the constructor has built the buttons do nothing.
			/// </summary>
			private void RefreshMenu()
			{
				if (this.StartNewOrderMenuItem == null)
					return;

				this.StartNewOrderMenuItem.Enabled = true;
				this.StartNewOrderMenuItem.Visible = !OrderDetails.IsReadOnly;

				this.EditOrderMenuItem.Enabled = OrderDetails.IsUserLoggedToECommerce;
				this.EditOrderMenuItem.Visible = OrderDetails.ShoppingCartMode == ShoppingCartMode.Review;

				this.AddAdditionalItems.Enabled = OrderDetails.AddFreeformItemCommand.CanExecute(null);
				this.AddAdditionalItems.Visible = OrderDetails.CanAddAdditionalItems;

				this.DeleteItemsMenuItem.Enabled = OrderDetails.DeleteToolCommand.CanExecute(null);
				this.DeleteItemsMenuItem.Visible = OrderDetails.CanAddAdditionalItems;

				this.UpdatePriceMenuItem.Enabled = OrderDetails.UpdatePriceAndAvailabilityCommand.CanExecute(null);
				this.UpdatePriceMenuItem.Visible = OrderDetails.IsUpdatePriceAndAvailabilityVisible;

				// Split carts uses one value for both flags, so it is hidden whenever it cannot
				// run.
				this.SplitCartsMenuItem.Enabled = SplitCartsMenuItem.Visible = OrderDetails.SplitCartsCommand.CanExecute(null);

				this.DetailsButton.Enabled = OrderDetails.ShowToolDetailsCommand.CanExecute(null);
				this.DetailsButton.Visible = OrderDetails.IsEditable;

				this.ProceedToCheckoutButton.Enabled = OrderDetails.ProceedToCheckoutCommand.CanExecute(null);
				this.ProceedToCheckoutButton.Visible = !OrderDetails.CanAddNewToolItems && OrderDetails.ShoppingCartMode == ShoppingCartMode.Editing;

				this.SendShoppingCartMenuItem.Enabled = OrderDetails.ExportShoppingCart.CanExecute(null);
				this.SendShoppingCartMenuItem.Visible = !OrderDetails.CanAddNewToolItems && OrderDetails.IsExportShoppingCartVisible;

				this.ReviewOrderMenuItem.Enabled = this.OrderDetails.IsUserLoggedToECommerce && OrderDetails.ReviewTheOrderCommand.CanExecute(null);
				this.ReviewOrderMenuItem.Visible = !OrderDetails.CanAddNewToolItems && OrderDetails.IsReviewShoppingCartVisible;

				this.ReturnToCartButton.Enabled = OrderDetails.IsUserLoggedToECommerce && OrderDetails.ReturnToShoppingCartCommand.CanExecute(null);
				this.ReturnToCartButton.Visible = !OrderDetails.CanAddNewToolItems && OrderDetails.IsReturnToShoppingCartVisible;

				this.PlaceOrderButton.Enabled = OrderDetails.IsUserLoggedToECommerce && OrderDetails.SubmitCommand.CanExecute(null);
				this.PlaceOrderButton.Visible = !OrderDetails.CanAddNewToolItems && OrderDetails.CheckoutMethod == CheckoutMethod.SubmitOrder;


				// The quote title is re-read on every refresh because QuoteCommandText can differ
				// between refreshes.
				this.PlaceQuoteButton.Title = OrderDetails.QuoteCommandText;
				this.PlaceQuoteButton.Enabled = !ForceRequestQuoteDisabled && OrderDetails.RequestQuoteCommand.CanExecute(null);
				this.PlaceQuoteButton.Visible = !OrderDetails.CanAddNewToolItems && OrderDetails.CheckoutMethod == CheckoutMethod.RequestQuote;


				this.ReturnToCartMgrButton.Enabled = OrderDetails.ReturnToCartManagerCommand.CanExecute(null);
				this.ReturnToCartMgrButton.Visible = OrderDetails.IsReturnToCartMgmtVisible;
			}

			/// <summary>
			/// Returns false if the sign-in popup is declined; otherwise reopens the shopping cart
			/// for the same order and returns true.
			/// </summary>
			public async Task<bool> AccessToPaymentAccount()
			{
				var ok = await _workflowAggregator.ShowPaymentAccountSignInPopup(this.Order);
				if (!ok)
				{
					return false;
				}

				_workflowAggregator.ShowShoppingCart(this.Order);
				return true;
			}

			/// <summary>
			/// Column order for the origin tree: checkbox if editable, origin, warnings if any node
			/// in the tree has one, part number, description, catalog, grade and order number.
			/// After those come quantity, then optional total quantity, price, availability and
			/// manufacturer columns. Warning presence is sampled at build time, so a later warning
			/// appears only after a rebuild.
			/// </summary>
			protected virtual List<SpreadsheetColumnDefinition<ShoppingCartNodeViewModel>> GetOriginColumnDefinitions()
			{
				var columnDefinitions = new List<SpreadsheetColumnDefinition<ShoppingCartNodeViewModel>>();

				var hasAnyWarning = HasAnyWarning(this._viewModel.ShoppingCartNodes);

				if (DisplayCheckboxColumn)
				{
					columnDefinitions.Add(
						new SpreadsheetColumnDefinition<ShoppingCartNodeViewModel>(string.Empty)
						{
							Header = String.Empty,
							IsVisible = true,
							CellTemplateSelector = _checkboxTemplate,
						});
				}

				columnDefinitions.Add(
					new SpreadsheetColumnDefinition<ShoppingCartNodeViewModel>(string.Empty)
					{
						Header = Resource.Origin,
						IsVisible = true,
						IsSortable = true,
						CellTemplateSelector = new GenericCellTemplateSelector(p =>
						{
							// Parent rows show expanded or collapsed by node.IsExpanded; child
							// rows get ChildRow, and DeepLevel sets the indent.
							var node = (ShoppingCartNodeViewModel)p.DalRowModel;
							var cell = new FirstCellModel(node.OriginName ?? string.Empty,
								node.IsParentNode
									? node.IsExpanded
										? DropDownState.Expanded
										: DropDownState.Collapsed
									: DropDownState.ChildRow,
								p.DeepLevel)
							{
								IsBold = true
							};

							// Changes flow one way only, from cell to node: toggling the drop-down
							// updates IsExpanded.
							WeakEventManager.SetPropertyChangedHandler(node, cell, (s, e) =>
							{
								if (e.PropertyName == "DropDownState")
									node.IsExpanded = cell.DropDownState == DropDownState.Expanded;
							});

							return cell;
						})
					});


				if (hasAnyWarning)
				{
					columnDefinitions.Add(CreateWarningsColumn());
				}

				columnDefinitions.Add(CreatePartNumberColumn());
				columnDefinitions.Add(
					new SpreadsheetColumnDefinition<ShoppingCartNodeViewModel>(string.Empty)
					{
						HeaderSource = new PropertyChangedDefinition(OrderDetails,
							() => OrderDetails.DescriptionHeader),
						IsVisible = true,
						IsSortable = true,
						CellTemplateSelector = new GenericCellTemplateSelector(p =>
						{
							var node = (ShoppingCartNodeViewModel)p.DalRowModel;
							var cell = new FirstCellModel(node.ToolName ?? string.Empty, DropDownState.Hidden, 0)
							{
								IsBold = node.IsParentNode
							};
							// If the image path cannot be converted, the cell falls back to an
							// empty image and the row still renders.
							try
							{
								cell.Image = node.ImageName.UriToMobileImagePath();
							}
							catch (Exception)
							{
								cell.Image = string.Empty;
							}
							return cell;
						})
					});
				columnDefinitions.Add(
					new SpreadsheetColumnDefinition<ShoppingCartNodeViewModel>(x => x.CatalogNumber)
					{
						HeaderSource = new PropertyChangedDefinition(OrderDetails,
							() => OrderDetails.CatalogNumberHeader),
						IsVisible = true,
						IsSortable = true,
						CellTemplateSelector = new StringCellTemplateSelector()
					});
				columnDefinitions.Add(
					new SpreadsheetColumnDefinition<ShoppingCartNodeViewModel>(x => x.Grade)
					{
						HeaderSource = new PropertyChangedDefinition(OrderDetails,
							() => OrderDetails.GradeHeader),
						IsVisible = true,
						IsSortable = true,
						CellTemplateSelector = new StringCellTemplateSelector()
					});
				columnDefinitions.Add(
					new SpreadsheetColumnDefinition<ShoppingCartNodeViewModel>(x => x.OrderNumber)
					{
						HeaderSource = new PropertyChangedDefinition(OrderDetails,
							() => OrderDetails.OrderNumberHeader),
						IsVisible = true,
						IsSortable = true,
						CellTemplateSelector = new StringCellTemplateSelector()
					});
				columnDefinitions.Add(
					new SpreadsheetColumnDefinition<ShoppingCartNodeViewModel>(string.Empty)
					{
						Header = Resource.Quantity,
						IsVisible = true,
						IsSortable = true,
						CellTemplateSelector = new GenericCellTemplateSelector(p =>
						{
							// Parent rows carry no quantity. Read-only orders show the number in
							// the current culture. Otherwise the cell edits node.Quantity and,
							// once the view model's ExecuteAsyncTask ends, rebuilds both
							// spreadsheets without a totals update. If no such task is set, there
							// is no rebuild.
							var node = (ShoppingCartNodeViewModel)p.DalRowModel;
							if (node.IsParentNode)
							{
								return new StringCellModel(string.Empty);
							}

							if (OrderDetails.IsReadOnly)
							{
								return new StringCellModel(node.Quantity.ToString(CultureInfo.CurrentCulture));
							}
							else
								return new EditableCellModel<int>(() => node.Quantity,
									value =>
									{
										node.Quantity = value;

										var task = OrderDetails.ExecuteAsyncTask;
										if (task == null)
											return;
										TaskHelper.ContinueWithSynchronously(task, _ =>
										{
											CreateSpreadsheet(false);
										});
									})
								{
									// Accessory values are taken when the cell is built. A changed
									// quantity shows a refresh icon that reprices the node. A zero
									// total shows a red warning with no command. For example,
									// unchanged and total 0 gives warningred.png and a null
									// command.
									AccessoryType = node.IsOrderItemQuantityChanged || node.TotalQuantity == 0
										? CellAccessoryType.Image
										: CellAccessoryType.None,
									AccessoryImage = node.IsOrderItemQuantityChanged
										? Consts.GetDesktopIconPath("refresh.png")
										: Consts.GetDesktopIconPath("warningred.png"),
									AccessoryImageCommand =
										node.IsOrderItemQuantityChanged ? () => node.UpdatePriceAndAvailabilityCommand.Execute(node) : (Action)null,
									AccessoryImageTooltip = node.QuantityErrorToolTip
								};
						})
					});
				// Whether this column is built is recorded in _totalQuantityHeaderVisible by
				// CreateOriginSpreadsheet.
				if (OrderDetails.TotalQuantityVisible)
				{
					columnDefinitions.Add(
						new SpreadsheetColumnDefinition<ShoppingCartNodeViewModel>(string.Empty)
						{
							HeaderSource =
								new PropertyChangedDefinition(OrderDetails,
							() => OrderDetails.TotalQuantityHeader),
							IsVisible = true,
							IsSortable = true,
							CellTemplateSelector = new GenericCellTemplateSelector(p =>
							{
								var node = (ShoppingCartNodeViewModel)p.DalRowModel;
								return new StringCellModel(node.IsTotalQuantityVisible ? node.TotalQuantity.ToString() : string.Empty);
							})
						});
				}
				if (OrderDetails.IsSoltetorUserOrCenterUserGotPrice)
				{
					columnDefinitions.Add(
						new SpreadsheetColumnDefinition<ShoppingCartNodeViewModel>(x => x.NetPrice)
						{
							Header = Resource.NetPrice,
							IsVisible = true,
							IsSortable = true,
							CellTemplateSelector = new StringCellTemplateSelector()
						});
					columnDefinitions.Add(
						new SpreadsheetColumnDefinition<ShoppingCartNodeViewModel>(x => x.TotalNetPrice)
						{
							Header = Resource.TotalPrice,
							IsVisible = true,
							IsSortable = true,
							CellTemplateSelector = new StringCellTemplateSelector()
						});
				}

				if (OrderDetails.OnlyForSoltetorUserOrCenterUser)
				{
					columnDefinitions.Add(
						new SpreadsheetColumnDefinition<ShoppingCartNodeViewModel>(string.Empty)
						{
							Header = Resource.AvailableOn,
							IsVisible = true,
							IsSortable = true,
							CellTemplateSelector = new GenericCellTemplateSelector(p =>
							{
								return new StringCellModel(ShoppingCartHelper.GetDescription(((ShoppingCartNodeViewModel)p.DalRowModel).Availabilities));
							})
						});
				}

				if (OrderDetails.IsBrandColumnVisible)
				{
					columnDefinitions.Add(
						new SpreadsheetColumnDefinition<ShoppingCartNodeViewModel>(string.Empty)
						{
							Header = Resource.Manufacturer,
							IsVisible = true,
							IsFilterable = false,
							IsSortable = true,
							CellTemplateSelector = new GenericCellTemplateSelector(p =>
							{
								ShoppingCartNodeViewModel shoppingCartNodeViewModel = ((ShoppingCartNodeViewModel)p.DalRowModel);
								// Shows the brand logo when a URL is present; otherwise the
								// brand's text description.
								if (shoppingCartNodeViewModel.BrandImageUrl?.Url == null)
								{
									return new StringCellModel(shoppingCartNodeViewModel.BrandDescription);
								}
								return new ImageCellModel(shoppingCartNodeViewModel.BrandImageUrl.Url, null, true);
							})
						});
				}
				return columnDefinitions;
			}

			/// <summary>
			/// Flat counterpart of the origin columns. There is no origin column. Warnings are
			/// checked over the same cachedCartItems the spreadsheet is built from. The quantity
			/// cell edits TotalQuantity rather than Quantity, and only the total price column is
			/// offered.
			/// </summary>
			protected virtual List<SpreadsheetColumnDefinition<ShoppingCartNodeViewModel>> GetItemsColumnDefinitions(ObservableCollection<ShoppingCartNodeViewModel> cachedCartItems)
			{
				var columnDefinitions = new List<SpreadsheetColumnDefinition<ShoppingCartNodeViewModel>>();

				var hasAnyWarning = HasAnyWarning(cachedCartItems);

				if (DisplayCheckboxColumn)
				{
					columnDefinitions.Add(
						new SpreadsheetColumnDefinition<ShoppingCartNodeViewModel>(string.Empty)
						{
							Header = String.Empty,
							IsVisible = true,
							CellTemplateSelector = _checkboxTemplateForItems,
						});
				}

				if (hasAnyWarning)
				{
					columnDefinitions.Add(CreateWarningsColumn());
				}

				columnDefinitions.Add(CreatePartNumberColumn());
				columnDefinitions.Add(
					new SpreadsheetColumnDefinition<ShoppingCartNodeViewModel>(nameof(ShoppingCartNodeViewModel.ToolName))
					{
						HeaderSource = new PropertyChangedDefinition(OrderDetails,
							() => OrderDetails.DescriptionHeader),
						IsVisible = true,
						CellTemplateSelector = new GenericCellTemplateSelector((model, value) =>
						{
							var dalModel = (ShoppingCartNodeViewModel)model;
							// Every item row is drawn as a child row at depth 0, so no drop-down
							// appears.
							return new FirstCellModel(value?.ToString() ?? string.Empty, DropDownState.ChildRow, 0)
							{
								Image = dalModel.ImageName.UriToMobileImagePath()
							};
						}),
						IsSortable = true
					});

				columnDefinitions.Add(
					new SpreadsheetColumnDefinition<ShoppingCartNodeViewModel>(nameof(ShoppingCartNodeViewModel.CatalogNumber))
					{
						HeaderSource = new PropertyChangedDefinition(OrderDetails,
							() => OrderDetails.CatalogNumberHeader),
						IsVisible = true,
						CellTemplateSelector = new StringCellTemplateSelector(),
						IsSortable = true
					});
				columnDefinitions.Add(
					new SpreadsheetColumnDefinition<ShoppingCartNodeViewModel>(nameof(ShoppingCartNodeViewModel.Grade))
					{
						HeaderSource = new PropertyChangedDefinition(OrderDetails,
							() => OrderDetails.GradeHeader),
						IsVisible = true,
						CellTemplateSelector = new StringCellTemplateSelector(),
						IsSortable = true
					});
				columnDefinitions.Add(
					new SpreadsheetColumnDefinition<ShoppingCartNodeViewModel>(nameof(ShoppingCartNodeViewModel.OrderNumber))
					{
						HeaderSource = new PropertyChangedDefinition(OrderDetails,
							() => OrderDetails.OrderNumberHeader),
						IsVisible = true,
						CellTemplateSelector = new StringCellTemplateSelector(),
						IsSortable = true
					});
				// Numeric integer filtering applies to this column only; the other columns keep
				// the default filter type.
				columnDefinitions.Add(new SpreadsheetColumnDefinition<ShoppingCartNodeViewModel>(nameof(ShoppingCartNodeViewModel.TotalQuantity))
				{
					HeaderSource = new PropertyChangedDefinition(OrderDetails, () => OrderDetails.TotalQuantityHeader),
					IsVisible = true,
					IsSortable = true,
					FilterDataType = MobilePresenters.Components.Spreadsheet.Filter.ColumnDataType.NumericInteger,
					CellTemplateSelector = new GenericCellTemplateSelector(p =>
					{
						var node = (ShoppingCartNodeViewModel)p.DalRowModel;
						if (OrderDetails.IsReadOnly)
						{
							return new StringCellModel(node.TotalQuantity.ToString(CultureInfo.CurrentCulture));
						}
						else
							return new EditableCellModel<int>(() => node.TotalQuantity,
									 value =>
									 {
										 // Same edit-then-rebuild pattern as the origin quantity
										 // cell, but it writes TotalQuantity.
										 node.TotalQuantity = value;
										 var task = OrderDetails.ExecuteAsyncTask;
										 if (task == null)
											 return;
										 TaskHelper.ContinueWithSynchronously(task, _ =>
										 {
											 CreateSpreadsheet(false);
										 });
									 })
							{
								AccessoryType = node.IsOrderItemQuantityChanged || node.TotalQuantity == 0 ? CellAccessoryType.Image : CellAccessoryType.None,
								AccessoryImage = node.IsOrderItemQuantityChanged ? Consts.GetDesktopIconPath("refresh.png") : Consts.GetDesktopIconPath("warningred.png"),
								AccessoryImageCommand = node.IsOrderItemQuantityChanged ? () => node.UpdatePriceAndAvailabilityCommand.Execute(node) : (Action)null,
								AccessoryImageTooltip = node.QuantityErrorToolTip
							};
					})
				});


				if (OrderDetails.IsSoltetorUserOrCenterUserGotPrice)
				{
					columnDefinitions.Add(
						new SpreadsheetColumnDefinition<ShoppingCartNodeViewModel>(nameof(ShoppingCartNodeViewModel.TotalNetPrice))
						{
							Header = Resource.TotalPrice,
							IsVisible = true,
							CellTemplateSelector = new StringCellTemplateSelector(),
							IsSortable = true
						});
				}

				if (OrderDetails.OnlyForSoltetorUserOrCenterUser)
				{
					columnDefinitions.Add(
						new SpreadsheetColumnDefinition<ShoppingCartNodeViewModel>(string.Empty)
						{
							Header = Resource.AvailableOn,
							IsVisible = true,
							IsSortable = true,
							CellTemplateSelector = new GenericCellTemplateSelector(p =>
							{
								return new StringCellModel(ShoppingCartHelper.GetDescription(((ShoppingCartNodeViewModel)p.DalRowModel).Availabilities));
							})
						});
				}

				if (OrderDetails.IsBrandColumnVisible)
				{
					columnDefinitions.Add(
						new SpreadsheetColumnDefinition<ShoppingCartNodeViewModel>(string.Empty)
						{
							Header = Resource.Manufacturer,
							IsVisible = true,
							IsFilterable = false,
							IsSortable = true,
							CellTemplateSelector = new GenericCellTemplateSelector(p =>
							{
								ShoppingCartNodeViewModel shoppingCartNodeViewModel = ((ShoppingCartNodeViewModel)p.DalRowModel);
								if (shoppingCartNodeViewModel.BrandImageUrl?.Url == null)
								{
									return new StringCellModel(shoppingCartNodeViewModel.BrandDescription);
								}
								return new ImageCellModel(shoppingCartNodeViewModel.BrandImageUrl.Url, null, true);
							})
						});
				}
				return columnDefinitions;
			}

			/// <summary>
			/// Shared by both spreadsheets. Parent rows stay blank, and edits go to
			/// PartOrderNumber. As with quantities, a rebuild without a totals update follows only
			/// when ExecuteAsyncTask is set.
			/// </summary>
			private SpreadsheetColumnDefinition<ShoppingCartNodeViewModel> CreatePartNumberColumn()
			{
				return new SpreadsheetColumnDefinition<ShoppingCartNodeViewModel>(string.Empty)
				{
					Header = Resource.CustomerPartNumber,
					IsVisible = true,
					IsSortable = true,
					CellTemplateSelector = new GenericCellTemplateSelector(p =>
					{
						var node = (ShoppingCartNodeViewModel)p.DalRowModel;
						if (node.IsParentNode)
						{
							return new StringCellModel(string.Empty);
						}
						return new EditableCellModel<string>(() => node.PartOrderNumber, value =>
						{
							node.PartOrderNumber = value;

							var task = OrderDetails.ExecuteAsyncTask;
							if (task == null)
								return;
							TaskHelper.ContinueWithSynchronously(task, _ =>
							{
								CreateSpreadsheet(false);
							});
						});
					})
				};
			}

			/// <summary>
			/// Each row gets up to two icons: a warning icon whose tooltip joins all messages, one
			/// per line, and a red icon for an MOQ violation. A row with neither gets an empty
			/// image list.
			/// </summary>
			private SpreadsheetColumnDefinition<ShoppingCartNodeViewModel> CreateWarningsColumn()
			{
				return new SpreadsheetColumnDefinition<ShoppingCartNodeViewModel>(string.Empty)
				{
					Header = string.Empty,
					IsVisible = true,
					CellTemplateSelector = new GenericCellTemplateSelector((model, columnValue) =>
					{
						var dalModel = (ShoppingCartNodeViewModel)model;
						var images = new List<ImageCellModel>();
						if (dalModel.HasErrorsOrWarnings && dalModel.ErrorsAndWarnings != null)
						{
							images.Add(new ImageCellModel("/Icons/FromDesktop/messagewarning.png")
							{
								Tooltip = string.Join(Environment.NewLine, dalModel.ErrorsAndWarnings.Select(x => x.Message))
							});
						}

						if (dalModel.IsMoqViolated)
						{
							images.Add(new ImageCellModel("/Icons/FromDesktop/warningred.png")
							{
								Tooltip = dalModel.MoqErrorMessage
							});
						}

						return new MultiImageCellModel(images);
					})
				};
			}

			/// <summary>
			/// Builds the items spreadsheet from the current CartItems, routing row clicks to the
			/// items checkbox selector. When checkboxes are hidden, rows are still registered with
			/// the selector so clicking selects them. The first row, hidden ones included, is then
			/// selected.
			/// </summary>
			private void CreateItemsSpreadsheet()
			{
				var cartItems = this.OrderDetails.CartItems;
				var columnDefinitions = this.GetItemsColumnDefinitions(cartItems);
				_spreadsheetItemsGenerator = new SpreadsheetFromDalModelCreator<ShoppingCartNodeViewModel>(OrderDetails,
					columnDefinitions)
				{
					RowClickAction = row =>
					{
						_checkboxTemplateForItems.HandleSelectionOnRowClick(row);
						return TaskHelper.CompletedTask;
					}
				};
				SpreadSheetItems = _spreadsheetItemsGenerator.CreateSpreadsheetFromListOfKeyValueModels(cartItems);

				if (!DisplayCheckboxColumn)
				{
					foreach (var row in SpreadSheetItems.AllRowsIncludingHidden)
					{
						_checkboxTemplateForItems.AddRowWithoutCheckboxesIfNotExists(row, (NotifyObject)row.Model);
					}
				}

				if (SpreadSheetItems.AllRowsIncludingHidden.Any())
				{
					_checkboxTemplateForItems.SelectSingleNode(SpreadSheetItems.AllRowsIncludingHidden.First().Model as ShoppingCartNodeViewModel);
				}
			}

			private void CreateOriginSpreadsheet()
			{
				// Recorded before the columns are built, so the TotalQuantityVisible handler
				// compares against what this build actually used.
				_totalQuantityHeaderVisible = OrderDetails.TotalQuantityVisible;
				var columnDefinitions = this.GetOriginColumnDefinitions();
				_spreadsheetOriginGenerator = new SpreadsheetFromDalModelCreator<ShoppingCartNodeViewModel>(OrderDetails,
					columnDefinitions)
				{
					RowClickAction = row =>
					{
						_checkboxTemplate.HandleSelectionOnRowClick(row);
						return TaskHelper.CompletedTask;
					}
				};
				SpreadSheet = _spreadsheetOriginGenerator.CreateSpreadsheetFromListOfKeyValueModels(OrderDetails.ShoppingCartNodes);

				if (!DisplayCheckboxColumn)
				{
					foreach (var row in SpreadSheet.AllRowsIncludingHidden)
					{
						_checkboxTemplate.AddRowWithoutCheckboxesIfNotExists(row, (NotifyObject)row.Model);
					}
				}

				if (SpreadSheet.AllRowsIncludingHidden.Any())
				{
					_checkboxTemplate.SelectSingleNode(SpreadSheet.AllRowsIncludingHidden.First().Model as ShoppingCartNodeViewModel);
				}
			}

			/// <summary>
			/// Creates each checkbox selector only once, bound to the view model's selection
			/// collections. Their callback stores the selected node and refreshes the menu. Each
			/// selector is reset before the rows are rebuilt. Only the constructor uses the default
			/// true. Edit and pricing rebuilds pass false, which skips UpdateOrderFieldsAndTotals.
			/// </summary>
			private void CreateSpreadsheet(bool updateFieldsAndTotals = true)
			{
				_checkboxTemplate = _checkboxTemplate ?? new CheckboxCellTemplateSelector<ShoppingCartNodeViewModel>(this.OrderDetails.SelectedItems, row =>
						{
							OrderDetails.SelectedNode = row as ShoppingCartNodeViewModel;
							RefreshMenu();
						}) { AllowSelectionForNonCheckboxedItems = true };
				this._checkboxTemplate.Reset();

				this._checkboxTemplateForItems = this._checkboxTemplateForItems ?? new CheckboxCellTemplateSelector<ShoppingCartNodeViewModel>(this.OrderDetails.SelectedItemsInItemsView, row =>
						{
							OrderDetails.SelectedNodeItemView = row as ShoppingCartNodeViewModel;
							RefreshMenu();
						})
				{ AllowSelectionForNonCheckboxedItems = true };
				this._checkboxTemplateForItems.Reset();

				this.CreateItemsSpreadsheet();

				this.CreateOriginSpreadsheet();

				if (updateFieldsAndTotals)
				{
					OrderDetails.UpdateOrderFieldsAndTotals(OrderDetails.Order.Info);
				}
			}

			/// <summary>
			/// Same flag that controls DetailsButton visibility in RefreshMenu.
			/// </summary>
			private bool DisplayCheckboxColumn => this.OrderDetails.IsEditable;

			/// <summary>
			/// Depth-first search that stops at the first node with errors or warnings. A null list
			/// counts as none. For example, a root without warnings whose child has one returns
			/// true through the recursive call.
			/// </summary>
			private static bool HasAnyWarning(IList<ShoppingCartNodeViewModel> nodes)
			{
				if (nodes == null)
					return false;

				foreach (var node in nodes)
				{
					if (node.HasErrorsOrWarnings)
						return true;

					if (node?.Children?.Count > 0 && HasAnyWarning(node.Children))
						return true;
				}

				return false;
			}

			public Task BackgroundTask { get; set; }

			/// <summary>
			/// Clears the next automatic switch to job info, once, before adding tools, all on a
			/// long-running task. The task is not returned, so callers cannot await it.
			/// </summary>
			public void AddToolsToShoppingCart()
			{
				TaskHelper.StartNewLongRunning(() =>
				{
					_workflowAggregator.PresentationController.DisableScreenSwitchingToJobInfoOnce();
					OrderDetails.AddToolsCommand.Execute(null);
				});
			}

			/// <summary>
			/// Exposes the same view model through the interface as an IAsyncEnabledViewModel.
			/// </summary>
			IAsyncEnabledViewModel IModelWithDalViewModel.DalViewModel
			{
				get { return _viewModel; }
			}
		}
	}
}
