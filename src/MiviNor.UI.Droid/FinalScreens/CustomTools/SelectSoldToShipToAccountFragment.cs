/*
 * Shows a modal dialog in which the user picks a recipient and a shipping address from two
 * drop-down lists, bound to the view model's DalViewModel. OnCreateDialog builds the dialog and
 * registers OnShow, which binds the Continue button, the busy indicator and the BindingIsBusy
 * sink. When IsBusy first turns false, BindingIsBusy binds the lists and selections through
 * write-only Binding* properties that rebuild adapters or move the spinners. User picks come back
 * through OnItemSelected into the view model, and the dialog closes when the view model's
 * ClosePopupWindowTaskCompletionSource completes.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MiviNor.UI.Droid.Infrastructure;
using MiviNor.CommonMobile.Presenters.CustomTools;
using MvvmCross.Binding.BindingContext;

using System.Collections.ObjectModel;
using MiviNor.Client.Infrastructure.View_Models.Order;
using MiviNor.UI.Droid.Extensions;
using LocalizedText = MiviNor.Common.ClientLocalizableResources.Resource;

namespace MiviNor.UI.Droid.FinalScreens.CustomTools
{
    public class SelectSoldToShipToAccountFragment
        :
        FragmentModelBase<SelectSoldToShipToAccountMobileViewModel>,
        IDialogInterfaceOnShowListener,
        AdapterView.IOnItemSelectedListener
    {
        /// <summary>
        /// Set the first time IsBusy is pushed as false, so the list and selection bindings are
        /// created once per fragment instance.
        /// </summary>
        private bool _loaded;

        /// <summary>
        /// Each view field is looked up lazily on first use and cached until OnDestroyView clears
        /// it.
        /// </summary>
        private DropDownList _recipientSpinner;
        public DropDownList RecipientSpinner
        {
            get { return _recipientSpinner ?? (_recipientSpinner = this.FindViewById<DropDownList>(Resource.Id.RecipientSpinner)); }
        }
        private DropDownList _shippingSpinner;
        public DropDownList ShippingSpinner
        {
            get { return _shippingSpinner ?? (_shippingSpinner = this.FindViewById<DropDownList>(Resource.Id.ShippingSpinner)); }
        }

        private FrameLayout _progressBar;
        public FrameLayout ProgressBar
        {
            get { return _progressBar ?? (_progressBar = this.FindViewById<FrameLayout>(Resource.Id.ProgressBar)); }
        }

        private TextView _loadingMessage;
        public TextView LoadingMessage
        {
            get { return _loadingMessage ?? (_loadingMessage = this.FindViewById<TextView>(Resource.Id.LoadingMessage)); }
        }

        public SelectSoldToShipToAccountFragment(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }
        public SelectSoldToShipToAccountFragment(SelectSoldToShipToAccountMobileViewModel model)
            : base(Task.FromResult(model))
        {
        }

        public override Android.App.Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            AlertDialog.Builder builder = new AlertDialog.Builder(Activity);
            // The inflated view is kept in DialogView, which makes OnCreateView return null so the
            // fragment doesn't also create its own content view.
            DialogView = AndroidBindingContext.BindingInflate(Resource.Layout.SelectSoldToShipToAccount, null);

            builder
                .SetView(DialogView)
                .SetPositiveButton(LocalizedText.Continue, (s, e) => { })
                .SetNegativeButton(LocalizedText.Cancel, (s, e) => { })
                .SetTitle(LocalizedText.SelectSoldToShipTo);

            Dialog dialog = builder.Create();
            dialog.SetOnShowListener(this);

            return dialog;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Returns null when the dialog already supplies the content, so the layout is not
            // inflated twice.
            if (DialogView != null) return null;
            else return base.OnCreateView(inflater, container, savedInstanceState);
        }

        public override void OnInitialViewSetup()
        {
        }

        protected override void OnModelLoadedOnUiThread(SelectSoldToShipToAccountMobileViewModel model)
        {
            DataContext = model;

            // Whoever completes the task closes the dialog; the IsShowing check skips Dismiss when
            // the dialog is already gone.
            DataContext.DalViewModel.ClosePopupWindowTaskCompletionSource.Task.ContinueWith(t =>
            {
                if (this.Dialog != null && this.Dialog.IsShowing) this.Dismiss();
            });

            // Both spinners share this fragment as listener, and OnItemSelected tells them apart
            // by the parent argument.
            ShippingSpinner.OnItemSelectedListener = this;
            RecipientSpinner.OnItemSelectedListener = this;
        }

        public void OnShow(IDialogInterface dialog)
        {
            // The AlertDialog's buttons are fetched here rather than in OnCreateDialog because
            // GetButton gives them only once the dialog is shown.
            var positiveButton = (dialog as AlertDialog).GetButton((int)DialogButtonType.Positive);

            var bindSet = this.CreateBindingSet<SelectSoldToShipToAccountFragment, SelectSoldToShipToAccountMobileViewModel>();
            bindSet.Bind(positiveButton).To(x => x.DalViewModel.ContinueCommand);
            bindSet.Bind(ProgressBar).For("Visible").To(m => m.DalViewModel.IsBusy);
            bindSet.Bind(LoadingMessage).To(m => m.DalViewModel.WaitMessage);

            // Binding to a fragment property lets the setter react to IsBusy changes and start the
            // data bindings when loading ends.
            bindSet.Bind().For(v => v.BindingIsBusy).To(m => m.DalViewModel.IsBusy);
            bindSet.Apply();
        }

        public bool BindingIsBusy
        {
            // Write-only binding sinks like this one return a dummy value from the getter; only
            // the setter does work.
            get { return false; }
            set
            {
                if (!value && !_loaded)
                {
                    _loaded = true;
                    var bindSet = this.CreateBindingSet<SelectSoldToShipToAccountFragment, SelectSoldToShipToAccountMobileViewModel>();
                    // These bindings are created only after loading, so the adapters are built
                    // from loaded lists instead of being rebuilt while data arrives.
                    bindSet.Bind().For(v => v.BindingRecipients).To(m => m.DalViewModel.Recipients);
                    bindSet.Bind().For(v => v.BindingSelectedRecipient).To(m => m.DalViewModel.SelectedRecipient);
                    bindSet.Bind().For(v => v.BindingAddresses).To(m => m.DalViewModel.ShippingAddresses);
                    bindSet.Bind().For(v => v.BindingSelectedShippingAddress).To(m => m.DalViewModel.SelectedShippingAddress);
                    bindSet.Apply();
                }
            }
        }
        public ObservableCollection<RecipientInfoViewModel> BindingRecipients
        {
            get { return null; }
            set
            {
                // A null list clears the spinner with an empty adapter instead of leaving stale
                // entries.
                if (value == null) { RecipientSpinner.DropDownAdapter = new DropDownListSimpleAdapter(null); return; }
                RecipientSpinner.DropDownAdapter = new DropDownListSimpleAdapter(value.Select(x => x.ToString()).ToList())
                {
                    // Items are shown by their ToString text, and the marked index is the current
                    // selection's place in the new list, or -1 when it is not in it.
                    SelectedIndex = value.IndexOf(DataContext.DalViewModel.SelectedRecipient)
                };
            }
        }

        public RecipientInfoViewModel BindingSelectedRecipient
        {
            get { return null; }
            set
            {
                // A null selection leaves the spinner as it is.
                if (value == null) return;

                var source = DataContext.DalViewModel.Recipients;
                if (source == null) return;

                var adapter = RecipientSpinner.DropDownAdapter as DropDownListSimpleAdapter;
                var index = source.IndexOf(value);
                // The spinner position and the adapter's marked index are changed only when they
                // differ, so a selection that came from the spinner itself causes no second
                // SetSelection and no loop back into OnItemSelected.
                if (RecipientSpinner.SelectedItemPosition != index)
                {
                    RecipientSpinner.SetSelection(index);
                }
                if (adapter != null && adapter.SelectedIndex != index)
                {
                    adapter.SelectedIndex = index;
                }
            }
        }

        public ObservableCollection<ShippingAddressViewModel> BindingAddresses
        {
            get { return null; }
            set
            {
                // Same pattern as BindingRecipients, for the shipping address list.
                if (value == null) { ShippingSpinner.DropDownAdapter = new DropDownListSimpleAdapter(null); return; }
                ShippingSpinner.DropDownAdapter = new DropDownListSimpleAdapter(value.Select(x => x.ToString()).ToList())
                {
                    SelectedIndex = value.IndexOf(DataContext.DalViewModel.SelectedShippingAddress)
                };
            }
        }

        public ShippingAddressViewModel BindingSelectedShippingAddress
        {
            get { return null; }
            set
            {
                // Mirrors BindingSelectedRecipient for the shipping spinner.
                if (value == null) return;

                var source = DataContext.DalViewModel.ShippingAddresses;
                if (source == null) return;

                var adapter = ShippingSpinner.DropDownAdapter as DropDownListSimpleAdapter;
                var index = source.IndexOf(value);
                if (ShippingSpinner.SelectedItemPosition != index)
                {
                    ShippingSpinner.SetSelection(index);
                }
                if (adapter != null && adapter.SelectedIndex != index)
                {
                    adapter.SelectedIndex = index;
                }
            }
        }

        public void OnItemSelected (AdapterView parent, View view, int position, long id)
        {
            // The view model update is collected as an action and run once at the end; it stays a
            // no-op when the picked item already matches.
            Action triggerBindingAction = () => { };
            if (parent == ShippingSpinner && position >= 0)
            {
                // Returns early when the list isn't loaded yet, because the position can't be
                // mapped to an item.
                if (DataContext.DalViewModel.ShippingAddresses == null) return;

                // Position maps straight to the list index, as the adapter was built from that
                // list. Example: picking position 2 reads ShippingAddresses[2]; if it differs from
                // SelectedShippingAddress it becomes the selection, the binding calls
                // BindingSelectedShippingAddress, IndexOf returns 2, and as the spinner is already
                // at 2 nothing more happens.
                var selectedAddress = DataContext.DalViewModel.ShippingAddresses[position];
                if (DataContext.DalViewModel.SelectedShippingAddress != selectedAddress)
                {
                    triggerBindingAction = () => { DataContext.DalViewModel.SelectedShippingAddress = selectedAddress; };
                }
            }
            if (parent == RecipientSpinner && position >= 0)
            {
                // Same mapping for the recipient spinner.
                if (DataContext.DalViewModel.Recipients == null) return;

                var selectedRecipient = DataContext.DalViewModel.Recipients[position];
                if (DataContext.DalViewModel.SelectedRecipient != selectedRecipient)
                {
                    triggerBindingAction = () => { DataContext.DalViewModel.SelectedRecipient = selectedRecipient; };
                }
            }
            triggerBindingAction();
        }

        public override void OnDismiss(IDialogInterface dialog)
        {
            if (DataContext != null)
            {
                // TrySetResult is used because the task may already be complete, for example when
                // it was completed elsewhere and that caused this dismiss; the false result marks
                // a close without continuing.
                DataContext.DalViewModel.ClosePopupWindowTaskCompletionSource.TrySetResult(false);
            }

            base.OnDismiss(dialog);
        }

        private void OnDestroyViewSpecific()
        {
        }

        public void OnNothingSelected(AdapterView parent)
        {
        }

        public override void OnDestroyView()
        {
            OnDestroyViewSpecific();

            // Clearing the cached views makes the lazy getters look them up again in the next view
            // rather than holding on to the destroyed ones.
            _recipientSpinner = null;
            _shippingSpinner = null;
            _progressBar = null;
            _loadingMessage = null;

            base.OnDestroyView();
        }
    }
}
