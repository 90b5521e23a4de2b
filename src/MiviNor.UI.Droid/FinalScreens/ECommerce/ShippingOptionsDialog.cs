/*
 * Shows an order's shipping options, editable or read-only, bound with MvvmCross to an
 * OrderDetailsViewModel. The fragment owns its binding context: OnCreateDialog creates it, sets
 * the model as DataContext and binds the purchase order number, carrier account number and voucher
 * code. ShoppingCartMode decides between a bound carrier spinner and a fixed label. OnShow makes
 * OK clear focus before dismissing so the last edit reaches the model. Dismissing runs the
 * caller's callback, and OnDestroy drops the binding context.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using MiviNor.AndroidViews;
using MiviNor.Client.Infrastructure.View_Models.Order;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Enumerations.Constants;
using MiviNor.MobilePresenters.Presenters.ECommerce;
using MiviNor.UI.Droid.Infrastructure;
using MvvmCross.Binding;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using ClientLocalizableResources = MiviNor.Common.ClientLocalizableResources;

namespace MiviNor.UI.Droid.FinalScreens.ECommerce
{
    internal class ShippingOptionsDialog : DialogFragmentBase, IDialogInterfaceOnShowListener, IMvxBindingContextOwner
    {
        private readonly OrderDetailsViewModel _model;
        /// <summary>
        /// Optional callback, run on every dismissal before the base handling.
        /// </summary>
        private readonly Action _onDismiss;
        private View _view;

        public ShippingOptionsDialog(OrderDetailsViewModel model, Action onDismiss = null)
        {
            _model = model;
            _onDismiss = onDismiss;
            RetainInstance = true;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            var builder = new AlertDialog.Builder(Activity);
            var inflator = new MvvmCross.Platforms.Android.Views.MvxSimpleLayoutInflaterHolder(Activity.LayoutInflater);
            // The context must exist before DataContext is set below, because that property writes
            // through it.
            this.BindingContext = new MvxAndroidBindingContext(Activity, inflator);
            _view = ((MvxAndroidBindingContext)this.BindingContext).BindingInflate(Resource.Layout.ShippingOptionsDialog, null);
            DataContext = _model;
            var bindingSet = this.CreateBindingSet<ShippingOptionsDialog, OrderDetailsViewModel>();


            _view.FindViewById<TextView>(Resource.Id.endCustomerPurchaseOrderNumberLabel).Text = ClientLocalizableResources.Resource.EndCustomerPurchaseOrderNumber;
            _view.FindViewById<TextView>(Resource.Id.carrierShippingOptionsLabel).Text = ClientLocalizableResources.Resource.CarrierShippingOptions;
            _view.FindViewById<TextView>(Resource.Id.carrierAccountNumberLabel).Text = ClientLocalizableResources.Resource.CarrierAccountNumber;
            _view.FindViewById<TextView>(Resource.Id.voucherCodeLabel).Text = ClientLocalizableResources.Resource.VoucherCode;

            var poEditText = _view.FindViewById<EditText>(Resource.Id.endCustomerPurchaseOrderNumberEditText);
            var displayCarrierShippingOptionTextView = _view.FindViewById<TextView>(Resource.Id.displayCarrierShippingOptionTextView);
            var carrierShippingOptionSpinner = _view.FindViewById<MvvmCross.Platforms.Android.Binding.Views.MvxSpinner>(Resource.Id.carrierShippingOptionSpinner);
            var carrierAccountNumberEditText = _view.FindViewById<EditText>(Resource.Id.carrierAccountNumberEditText);
            var voucherCodeEditText = _view.FindViewById<EditText>(Resource.Id.voucherCodeEditText);


            bindingSet.Bind(poEditText).To(m => m.EndCustomerPurchaseOrderNumber);
            bindingSet.Bind(carrierAccountNumberEditText).To(m => m.CarrierAccountNumber);
            bindingSet.Bind(voucherCodeEditText).To(m => m.VoucherCode);

            // Only purchase-order mode lets the user pick a carrier option. In every other mode
            // the edit fields are styled to look like plain text, and the chosen option's name is
            // shown in a label instead of the spinner.
            if (_model.ShoppingCartMode == ShoppingCartMode.PurchaseOrder)
            {
                bindingSet.Bind(carrierShippingOptionSpinner).For(v => v.ItemsSource).To(m => m.CarrierShippingOptions);
                bindingSet.Bind(carrierShippingOptionSpinner).For(v => v.SelectedItem).To(m => m.SelectedCarrierShippingOption);
                displayCarrierShippingOptionTextView.Visibility = ViewStates.Gone;
            }
            else
            {
                ViewHelper.StyleViewToMimicTextView(poEditText);
                displayCarrierShippingOptionTextView.Text = _model.SelectedCarrierShippingOption.Name;
                carrierShippingOptionSpinner.Visibility = ViewStates.Gone;
                ViewHelper.StyleViewToMimicTextView(carrierAccountNumberEditText);
                ViewHelper.StyleViewToMimicTextView(voucherCodeEditText);
            }

            // The empty handler only makes the builder create the button; OnShow attaches its
            // action.
            builder.SetView(_view)
                .SetPositiveButton(ClientLocalizableResources.Resource.OK, (s, e) => { }) //dummy handler
                .SetTitle(ClientLocalizableResources.Resource.ShippingOptions);
            var dialog = builder.Create();
            dialog.SetOnShowListener(this);

            // Applied once all bindings for the chosen branch are declared.
            bindingSet.Apply();
            return dialog;
        }

        public override void OnDismiss(IDialogInterface dialog)
        {
            _onDismiss?.Invoke();
            base.OnDismiss(dialog);              
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            // Releases the context created in OnCreateDialog; DataContext can no longer be read or
            // written after this.
            this.BindingContext = null;
        }

        public void OnShow(IDialogInterface dialog)
        {
            // Attaching Click replaces the default close behaviour, so the dialog is dismissed
            // explicitly, and only after focus has been cleared.
            var positiveButton = (dialog as AlertDialog).GetButton((int)DialogButtonType.Positive);
            positiveButton.Click += (s, e) =>
            {
                //Trigger focus exit for binding updates
                var focus = _view.FindFocus();
                focus?.ClearFocus();

                //Dismiss the dialog
                Dismiss();
            };
        }

        /// <summary>
        /// Reads and writes the model through the binding context, so BindingContext must be
        /// non-null.
        /// </summary>
        public OrderDetailsViewModel DataContext
        {
            get { return (OrderDetailsViewModel) this.BindingContext.DataContext; }
            set { this.BindingContext.DataContext = value; }
        }

        /// <summary>
        /// Set in OnCreateDialog and cleared in OnDestroy; owning it lets CreateBindingSet bind
        /// against this fragment.
        /// </summary>
        public IMvxBindingContext BindingContext { get; set; }
    }
}
