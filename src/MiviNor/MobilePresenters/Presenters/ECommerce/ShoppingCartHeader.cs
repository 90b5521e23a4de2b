/*
 * Builds the shopping-cart step bar: five image buttons, one per ShoppingCartMode, are set up in
 * order, and those whose mode is not within the current mode are disabled and lose their image.
 * Only the Cart button has an action. That action opens the shopping cart through the activity
 * header's command on a long-running task while the workflow shows a loading message.
 */
using System.Collections.Generic;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.CommonMobile.Presenters.Jobs;
using MiviNor.Common;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.CommonMobile.Helpers;
using MiviNor.Enumerations.Constants;

namespace MiviNor.MobilePresenters.Presenters.ECommerce
{
    public class ShoppingCartHeader
    {
        private readonly IWorkflowAggregator _workflowAggregator;

        public ShoppingCartMode CurrentMode { get; private set; }
      
        public IList<ButtonWithImageModel<ShoppingCartMode>> Items { get; set; }

        public string Header { get { return Resource.ShoppingCart; } }

        public ShoppingCartHeader(
            IWorkflowAggregator workflowAggregator,
            ShoppingCartMode currentMode)
        {
            _workflowAggregator = workflowAggregator;
            CurrentMode = currentMode;

            // The header view model is captured once and used both for the initial Enabled value
            // and inside the Cart action.
            var activityHeaderViewModel = _workflowAggregator.PresentationController.__activityHeaderViewModel;

            Items = new List<ButtonWithImageModel<ShoppingCartMode>>
            {
                new ButtonWithImageModel<ShoppingCartMode>("/Icons/FromDesktop/shoppingcart.png", Resource.ShoppingCart,null)
                {
                    Model = ShoppingCartMode.Cart, 
                    Enabled = activityHeaderViewModel.ShowShoppingCartCommand.CanExecute(null), 
                    Action = () => {
                        // Checked again at tap time because the command's state may have changed
                        // since Enabled was computed.
                        if (!activityHeaderViewModel.ShowShoppingCartCommand.CanExecute(null))
                        {
                            return TaskHelper.CompletedTask; 
                        }
                        // The command runs on a long-running background task, and StartLoading
                        // shows the loading message while that task runs.
                        var task = TaskHelper.StartNewLongRunning(() =>
                        {
                            activityHeaderViewModel.ShowShoppingCartCommand.Execute(null);
                        });
                        _workflowAggregator.StartLoading(task, Resource.LoadingShoppingCart);
                        return task;
                    }
                },
                new ButtonWithImageModel<ShoppingCartMode>("/Icons/FromDesktop/shipping_account.png", Resource.AccountSelection,null)
                    {Model = ShoppingCartMode.AccountSelection},
                new ButtonWithImageModel<ShoppingCartMode>("/Icons/FromDesktop/edit.png", Resource.EditCart,null)
                    {Model = ShoppingCartMode.Edit},
                new ButtonWithImageModel<ShoppingCartMode>("/Icons/FromDesktop/shoppingcartreview.png", Resource.ReviewOrder,null)
                    {Model = ShoppingCartMode.Review},
                new ButtonWithImageModel<ShoppingCartMode>("/Icons/FromDesktop/shoppingcart.png", Resource.Confirmation,null)
                    {Model = ShoppingCartMode.Confirmation}
            };

            SetCurrentMode(currentMode);
        }

        /// <summary>
        /// Disables and clears the image of each item whose Model bits are not all present in mode.
        /// For example, with mode Cart combined with Edit, the Cart and Edit items keep their state
        /// and the other three are disabled. Items already disabled are never re-enabled here.
        /// </summary>
        public void SetCurrentMode(ShoppingCartMode mode)
        {
            foreach (var item in Items)
            {
                var containsShoppingCartMode = (item.Model & mode) == item.Model;

                if (!containsShoppingCartMode)
                {
                    item.Enabled = false;
                    item.Image = string.Empty;
                }
            }
        }
    }
}
