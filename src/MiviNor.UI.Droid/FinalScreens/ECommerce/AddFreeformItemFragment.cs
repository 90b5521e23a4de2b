/*
 * Shows a dialog for adding a freeform order item, backed by an AddFreeformItemViewModel.
 * OnCreateDialog builds the dialog around the bound layout, and OnShow captures the OK button and
 * binds it to OkCommand. A property-changed handler keeps that button enabled only while the
 * model's CanOk holds. Completing the model's close task dismisses the dialog, and dismissing the
 * dialog completes that task with false and detaches the handler.
 */
using System;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MiviNor.UI.Droid.Infrastructure;
using LocalizableResource = MiviNor.Common.ClientLocalizableResources.Resource;
using MiviNor.Client.Infrastructure.View_Models.Order;
using MiviNor.MobilePresenters.Models.UiModelsBase;
using MvvmCross.Binding.BindingContext;
using System.Threading.Tasks;
using MiviNor.CommonMobile.Helpers;

namespace MiviNor.UI.Droid.FinalScreens.ECommerce
{
	public class AddFreeformItemFragment :
		FragmentModelBase<AddFreeformItemViewModel>,
		IDialogInterfaceOnShowListener
	{
#region UI callbacks

        public AddFreeformItemFragment(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {}

        public AddFreeformItemFragment(Task<AddFreeformItemViewModel> model, ModelBase parentModel = null)
			: base(model, parentModel)
		{
        }

		public override Dialog OnCreateDialog(Bundle savedInstanceState)
		{
			var builder = new AlertDialog.Builder(Activity);

			this.DialogView = this.AndroidBindingContext.BindingInflate(Resource.Layout.AddFreeformItemDialog, null);
            builder
				.SetView(this.DialogView)
                .SetPositiveButton(LocalizableResource.OK, (s, e) => {})
                .SetNegativeButton(LocalizableResource.Cancel, (s, e) => {})
                .SetTitle(" ");

			var dialog = builder.Create();
			dialog.SetOnShowListener(this);
			dialog.SetOnDismissListener(this);
			return dialog;
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			if (this.DialogView != null)
			{
				return null;
			}

            return base.OnCreateView(inflater, container, savedInstanceState);
		}

		/// <summary>
		/// This is null until the dialog is shown and again after dismissal, so the property
		/// handler checks it before use.
		/// </summary>
		Button m_okButton;
		public void OnShow(IDialogInterface dialog)
		{
			var adlgBuilder = (AlertDialog)dialog;
            m_okButton = adlgBuilder.GetButton((int)DialogButtonType.Positive);
			var set = this.CreateBindingSet<AddFreeformItemFragment, AddFreeformItemViewModel>();
            set.Bind(this.m_okButton).To(m => m.OkCommand);
            set.Apply();
		}
#endregion

		public override void OnInitialViewSetup()
		{
            // This reads DialogView, so it relies on OnCreateDialog having inflated it; the
            // layout's standard Text1 and Text2 views get the Brand and Quantity labels.
            var brandLocation = this.DialogView.FindViewById<TextView>(Android.Resource.Id.Text1);
            brandLocation.Text = LocalizableResource.Brand;
            var quantity = this.DialogView.FindViewById<TextView>(Android.Resource.Id.Text2);
            quantity.Text = LocalizableResource.Quantity;
		}

		/// <summary>
		/// Holds the Action returned by SetPropertyChangedHandler, which was given the removal
		/// lambda; OnDismiss invokes it to detach the handler.
		/// </summary>
		Action m_subscriptions;
		protected override void OnModelLoadedOnUiThread(AddFreeformItemViewModel model)
		{
            this.DataContext = model;

            m_subscriptions = this.SetPropertyChangedHandler(
                e => model.PropertyChanged += e,
                e => model.PropertyChanged -= e,
                (host, s, e) =>
                {
                    if (host.m_okButton != null)
                    {
                        // CanOk is checked again on every model property change, so OK follows the
                        // input as it is edited.
                        host.m_okButton.Enabled = ((AddFreeformItemViewModel)s).CanOk(null);
                    }
                }
            );

            this.Dialog.SetTitle(DataContext.OrderNumberHeader);

            // Any completion of the close task dismisses the dialog, whatever its result.
            model.ClosePopupWindowTaskCompletionSource.Task.ContinueWith(t =>
            {
                Dialog?.Dismiss();
            });
        }

		public override void OnDismiss (IDialogInterface dialog)
		{
			// A null DataContext counts as complete, so nothing is set when no model has loaded;
			// otherwise a dismissal the model did not request reports false.
			if (!(this.DataContext?.ClosePopupWindowTaskCompletionSource.Task.IsCompleted ?? true))
			{
                this.DataContext.ClosePopupWindowTaskCompletionSource.TrySetResult(false);
			}

            this.m_okButton = null;

            this.m_subscriptions?.Invoke();

            base.OnDismiss(dialog);
		}
	}
}
