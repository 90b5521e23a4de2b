/*
 * Builds the mobile checkout screen on top of a checkout DAL view model whose Content switches
 * between an account selection step and a checkout method step. Initialize sets up two return
 * buttons, subscribes to the DAL model and starts its data load on a long-running task.
 * DalPropertyChanged then routes each change to the matching update: a new Content re-points the
 * subscription to that child, rebuilds Items and toggles the buttons, and list changes rebuild
 * Items. Each item or button click runs its DAL command off the UI thread, and LoadingMessage and
 * LoadingTask report progress to the view.
 */
namespace MiviNor.CommonMobile.Presenters.ECommerce
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using MiviNor.Client.Infrastructure.View_Models.Order;
    using MiviNor.CommonMobile.Events;
    using MiviNor.CommonMobile.Helpers;
    using MiviNor.CommonMobile.Interfaces;
    using MiviNor.CommonMobile.Models;
    using MiviNor.CommonMobile.Presenters.Jobs;
    using MiviNor.CommonMobile.Presenters.ProductView;
    using MiviNor.CommonMobile.Presenters.TreeView;
    using MiviNor.Common.ClientLocalizableResources;
    using MiviNor._Stubs;
    using MiviNor.CommonMobile;
    using MiviNor.MobilePresenters.Models.UiModelsBase;
    using MiviNor.Mobile.CommonPCL;

    public class ProceedToCheckoutMobileViewModel : ModelBase, IModelWithDalViewModel, IModel
    {
        /// <summary>
        /// Property names are kept as strings so they can be compared with
        /// PropertyChangedEventArgs.PropertyName in DalPropertyChanged.
        /// </summary>
        private static readonly string ContentPropertyName = nameof(ProceedToCheckoutViewModel.Content);

        private static readonly string AccountTypesPropertyName = nameof(AccountSelectionViewModel.AccountTypes);

        private static readonly string CheckoutMethodsPropertyName = nameof(CheckoutMethodCollectionViewModel.CheckoutMethods);

        private readonly INavigationBarModelProducer2 _navigationBarModelProducer2;

        private readonly IWorkflowAggregator _workflowAggregator;

        /// <summary>
        /// Holds the delegate returned when subscribing to the current Content's PropertyChanged;
        /// UpdateContent invokes it before subscribing to a new Content, so a replaced child stops
        /// driving Items and Title.
        /// </summary>
        private Action _unsubscribeFromPropertyChangedOnContent;

        public ProceedToCheckoutMobileViewModel(
            INavigationBarModelProducer2 navigationBarModelProducer2,
            IWorkflowAggregator workflowAggregator)
        {
            this._navigationBarModelProducer2 = navigationBarModelProducer2;

            this._workflowAggregator = workflowAggregator;
        }

        /// <summary>
        /// Holds the two return buttons, shopping cart first, in the order they are built in
        /// Initialize.
        /// </summary>
        public IList<ButtonWithImageModel> Menu
        {
            get;
            internal set;
        }

        /// <summary>
        /// Rebuilt as a new list by CreateItems whenever the account types or checkout methods
        /// change, followed by a manual change notification.
        /// </summary>
        public IList<ImageCellModel> Items
        {
            get;
            internal set;
        }

        public ProceedToCheckoutViewModel DalViewModel
        {
            get;
            set;
        }

        IAsyncEnabledViewModel IModelWithDalViewModel.DalViewModel => this.DalViewModel;

        public NavigationBarModel NavigationBarModel
        {
            get;
            internal set;
        }

        public ButtonWithImageModel ReturnToAccountSelectionButton
        {
            get;
            set;
        }

        public ButtonWithImageModel ReturnToShoppingCartButton
        {
            get;
            set;
        }

        public string Title
        {
            get;
            internal set;
        }

        /// <summary>
        /// The order of steps matters: DalViewModel is assigned and subscribed before Enter runs,
        /// so any property changes raised by Enter or by the load already reach DalPropertyChanged
        /// with DalViewModel set.
        /// </summary>
        public void Initialize(ProceedToCheckoutViewModel dalViewModel)
        {
            this._workflowAggregator.ShowLoadingsFromDal = true;
            this.Title = Resource.SelectYourCheckoutMethod;
            // This button is meant to be shown only while Content is an AccountSelectionViewModel
            // (see UpdateButtons); the cast inside would throw an InvalidCastException for any
            // other Content. The click returns a completed task at once, and the real work is
            // reported through LoadingTask instead.
            this.ReturnToShoppingCartButton = new ButtonWithImageModel(
                "/Icons/FromDesktop/shoppingcartreturn.png",
                Resource.ReturnToShoppingCart,
                () =>
                    {
                        this.LoadingMessage = Resource.LoadingData;
                        this.LoadingTask = TaskHelper.StartNewLongRunning(
                            () =>
                                {
                                    ((AccountSelectionViewModel)this.DalViewModel.Content).ReturnToShoppingCartCommand.Execute(null);
                                    return;
                                });
                        return TaskHelper.CompletedTask;
                    })
                               {
                                   Enabled = true,
                                   Visible = true,
                                   VerticalBarVisible = false
                               };
            // Starts hidden and is shown by UpdateButtons only while Content is a
            // CheckoutMethodCollectionViewModel, which is the only type the cast inside accepts.
            // Its click returns the long-running task itself and sets no LoadingMessage.
            this.ReturnToAccountSelectionButton = new ButtonWithImageModel(
                "/Icons/FromDesktop/shippingaccountreturn.png",
                Resource.ReturnToAccountSelection,
                () =>
                    {
                        return
                            TaskHelper.StartNewLongRunning(
                                () =>
                                {
                                    ((CheckoutMethodCollectionViewModel)this.DalViewModel.Content).ReturnToAccountSelectionCommand.Execute(null);
                                    return;
                                });
                    })
                                         {
                                             Enabled = true,
                                             Visible = false,
                                             VerticalBarVisible = false
                                         };
            this.Menu = new List<ButtonWithImageModel> { this.ReturnToShoppingCartButton, this.ReturnToAccountSelectionButton };
            this.DalViewModel = dalViewModel;
            this.SubscribeToDalModelPropertyChanged(dalViewModel);
            dalViewModel.Enter(null);
            this.LoadingMessage = dalViewModel.WaitMessage;
            // UpdateData reports failure through its out parameter instead of throwing, so the
            // exception is turned into a notification screen here rather than faulting
            // LoadingTask.
            this.LoadingTask = TaskHelper.StartNewLongRunning(
                () =>
                    {
                        object exception;
                        this.DalViewModel.UpdateData(out exception, null);
                        if (exception != null)
                        {
                            this.ExceptionMessage = Bootstrapper.CreateNotificationScreenViewModel(exception);
                        }
                    });

            // Published right after the load is started, without waiting for it, so the screen
            // counts as computed while its data is still loading.
            EventAggregator.Hub.Publish(new NewScreenModelCalculationCompleteEvent(this, this));
        }

        /// <summary>
        /// Also receives changes from the current Content, because UpdateContent routes the child's
        /// PropertyChanged here. That is how an AccountTypes or CheckoutMethods change on the child
        /// rebuilds Items.
        /// </summary>
        protected override void DalPropertyChanged(object o, System.ComponentModel.PropertyChangedEventArgs args)
        {
            if (args.PropertyName == ContentPropertyName)
            {
                this.UpdateContent();
            }
            else if (args.PropertyName == CheckoutMethodsPropertyName)
            {
                this.UpdateCheckoutMethods();
            }
            else if (args.PropertyName == AccountTypesPropertyName)
            {
                this.UpdateAccountTypes();
            }
            else if (args.PropertyName == nameof(this.DalViewModel.ExecuteAsyncTask))
            {
                this.LoadingMessage = this.DalViewModel.WaitMessage;
                this.LoadingTask = this.DalViewModel.ExecuteAsyncTask;
            }            
        }

        /// <summary>
        /// Does nothing unless Content is currently an account selection step, so a late
        /// AccountTypes change from a replaced child cannot overwrite the items of the current
        /// step.
        /// </summary>
        private void UpdateAccountTypes()
        {
            if (!(this.DalViewModel.Content is AccountSelectionViewModel accountSelection))
            {
                return;
            }

            this.CreateItems(accountSelection.AccountTypes);
        }

        private void UpdateCheckoutMethods()
        {
            if (!(this.DalViewModel.Content is CheckoutMethodCollectionViewModel checkoutMethodSelection))
            {
                return;
            }

            this.CreateItems(checkoutMethodSelection.CheckoutMethods);
        }

        /// <summary>
        /// Both account types and checkout methods are shown through the same IAccountTypeViewModel
        /// shape. For example, two entries produce two ImageCellModels, each using the entry's
        /// image URL, with MainCaption as Value and SubCaption as Tooltip.
        /// </summary>
        private void CreateItems(
            IEnumerable<MiviNor.Client.Infrastructure.View_Interfaces.Order.IAccountTypeViewModel> items)
        {
            this.Items = items.Select(
                x => new ImageCellModel(
                         x.Image.Url,
                         () =>
                             {
                                 this.LoadingMessage = Resource.LoadingData;
                                 // The entry's ClickCommand runs on a long-running task so the UI
                                 // thread stays free; the loading message is set first so the view
                                 // shows it together with the task.
                                 this.LoadingTask = TaskHelper.StartNewLongRunning(
                                     () =>
                                         {
                                             x.ClickCommand.Execute(null);                                             
                                             return;
                                         });                                
                             })
                         {
                             Tooltip = x.SubCaption, Value = x.MainCaption
                         }).ToList();

            this.OnPropertyChanged(nameof(this.Items));
        }

        private void UpdateContent()
        {
            var newContent = this.DalViewModel.Content;

            // The old child is detached before anything else, even when the new Content is null.
            this._unsubscribeFromPropertyChangedOnContent?.Invoke();

            if (newContent != null)
            {
                var accountSelection = newContent as AccountSelectionViewModel;

                var checkoutMethodSelection = newContent as CheckoutMethodCollectionViewModel;

                // Both steps use the same title; they differ only in which child is watched and
                // which list fills Items.
                if (accountSelection != null)
                {
                    this.Title = Resource.SelectYourCheckoutMethod;

                    this._unsubscribeFromPropertyChangedOnContent =
                        WeakEventManager.SetPropertyChangedHandler(
                            this,
                            e => accountSelection.PropertyChanged += e,
                            e => accountSelection.PropertyChanged -= e,
                            (host, s, e) => host.DalPropertyChanged(s, e));

                    // Items are filled right away from the new child, because its list may already
                    // be loaded before any change event arrives.
                    this.UpdateAccountTypes();
                }
                else if (checkoutMethodSelection != null)
                {
                    this.Title = Resource.SelectYourCheckoutMethod;

                    this._unsubscribeFromPropertyChangedOnContent =
                        WeakEventManager.SetPropertyChangedHandler(
                            this,
                            e => checkoutMethodSelection.PropertyChanged += e,
                            e => checkoutMethodSelection.PropertyChanged -= e,
                            (host, s, e) => host.DalPropertyChanged(s, e));

                    this.UpdateCheckoutMethods();
                }
            }         

            // Runs for every Content change, including null, so the button visibility always
            // follows the current step.
            this.UpdateButtons();
        }

        /// <summary>
        /// At most one button is visible: for example, a CheckoutMethodCollectionViewModel shows
        /// the return-to-account button and hides the cart button. Any other Content, or null,
        /// hides both.
        /// </summary>
        private void UpdateButtons()
        {
            this.ReturnToAccountSelectionButton.Visible = this.DalViewModel?.Content is CheckoutMethodCollectionViewModel;
            this.ReturnToShoppingCartButton.Visible = this.DalViewModel?.Content is AccountSelectionViewModel;            
        }
    }
}
