/*
 * Shows a dialog for picking a purchasing account and entering its password, bound with MvvmCross
 * to a SelectPurchasingAccountTypeViewModel. The model arrives as an already completed task and
 * becomes the DataContext once loaded. OnCreateDialog inflates the bound layout, and OnShow wires
 * the OK button and the first bindings. The account list and selection are bound only when IsBusy
 * first reports false; after that, the drop-down, the guest-account callback and the selection
 * setter keep view and model in step. The model's ClosePopupWindowTaskCompletionSource links both
 * ends: completing it dismisses the dialog, and dismissing completes it with false if it is still
 * pending.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using MiviNor.AndroidViews;
using MiviNor.Client.Infrastructure.View_Models.Order;
using MiviNor.Client.Infrastructure.View_Models.User;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.UI.Droid.Extensions;
using MiviNor.UI.Droid.Infrastructure;
using MvvmCross.Binding.BindingContext;
using ClientLocalizableResources = MiviNor.Common.ClientLocalizableResources;

namespace MiviNor.UI.Droid.FinalScreens.ECommerce
{
    public class SelectPurchasingAccountDialog : FragmentModelBase<SelectPurchasingAccountTypeViewModel>, IDialogInterfaceOnShowListener
    {
        /// <summary>
        /// Set the first time IsBusy reports false, so the account bindings in BindingIsBusy are
        /// created only once.
        /// </summary>
        private bool _loaded;

        /// <summary>
        /// Used by the Android runtime when it recreates the managed wrapper from a Java handle.
        /// </summary>
        public SelectPurchasingAccountDialog(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            RetainInstance = true;
        }

        /// <summary>
        /// Wraps the given model in a completed task, so the base class treats it as already
        /// loaded.
        /// </summary>
        public SelectPurchasingAccountDialog(SelectPurchasingAccountTypeViewModel model) : base(Task.FromResult(model), null)
        {
            RetainInstance = true;
        }

        #region Instantiation

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            var builder = new AlertDialog.Builder(Activity);
            var view = AndroidBindingContext.BindingInflate(Resource.Layout.PurchasingAccountSignInPopupDialog, null);
            
            builder.SetView(view)
                .SetTitle(ClientLocalizableResources.Resource.PleaseLogin)
                .SetPositiveButton(ClientLocalizableResources.Resource.OK, (s, e) => { }) //dummy handler
                .SetNegativeButton(ClientLocalizableResources.Resource.Cancel, (s, e) => { });//dummy handler 


            var dialog = builder.Create();
            dialog.SetOnShowListener(this);

            // Stored before PasswordEdit is first read below, and checked by OnCreateView.
            DialogView = view;

            // The keyboard action signs in directly: focus is dropped and the soft keyboard hidden
            // before the login command runs, and only a down press or an event-less action gets
            // through, so one press logs in once.
            PasswordEdit.EditorAction += (s, e) => 
            {
                if (e.Event != null && e.Event.Action != KeyEventActions.Down)
                    return;
                PasswordEdit.ClearFocus();
                var inputManager = (InputMethodManager)MainActivity.Instance.GetSystemService(Context.InputMethodService);
                inputManager.HideSoftInputFromWindow(PasswordEdit.WindowToken, HideSoftInputFlags.None);
                DataContext?.OnLoginCommand.Execute(null);
            };


            return dialog;
        }

        #region override OnCreateView

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // When the dialog already holds the inflated view, the fragment creates no view of its
            // own, so the layout is not shown twice.
            if (DialogView != null)
                return null;
            return base.OnCreateView(inflater, container, savedInstanceState);
        }

        public override void OnInitialViewSetup()
        {
            EnterCredentials.Text = ClientLocalizableResources.Resource.EnterCredentials;
            PasswordEdit.Hint = ClientLocalizableResources.Resource.Password;
            SelectSoltetorId.Text = ClientLocalizableResources.Resource.SelectAssociatedSoltetorID;
            AddAccount.Text = ClientLocalizableResources.Resource.ClickToAddPurchasingAccount;
            UpdateAccount.Text = ClientLocalizableResources.Resource.ClickToUpdatePurchasingAccount;
            // Each password edit is pushed into the selected account through
            // PasswordEditTextChanged.
            PasswordEdit.TextChanged += PasswordEditTextChanged;
        } 

        #endregion

        #endregion

        protected override void OnModelLoadedOnUiThread(SelectPurchasingAccountTypeViewModel model)
        {
            DataContext = model; // Reconnect the DataContext
        }

        #region IDialogInterfaceOnShowListener

        public void OnShow(IDialogInterface dialog)
        {
            var positiveButton = (Dialog as AlertDialog).GetButton((int)DialogButtonType.Positive);
            // This handler replaces the default that would close the dialog, so a failed login
            // leaves it open; closing goes through the model's completion source instead.
            positiveButton.Click += (sender, e) =>
            {
                DataContext?.OnLoginCommand.Execute(null);
            };

            var bindingSet = this.CreateBindingSet<SelectPurchasingAccountDialog, SelectPurchasingAccountTypeViewModel>();
            bindingSet.Bind().For(v => v.BindingIsBusy).To(m => m.IsBusy);
            // The "Not" conversion disables OK while the model is busy, e.g. IsBusy true gives
            // Enabled false.
            bindingSet.Bind(positiveButton).For(x => x.Enabled).To(m => m.IsBusy).WithConversion("Not");
            bindingSet.Apply();

            // For a dialog built from a model the base task is already complete, so Result does
            // not block; once the model completes the source, the dialog dismisses.
            ModelTask.Result.ClosePopupWindowTaskCompletionSource.Task.ContinueWith(t =>
            {
                Dismiss();
            });
        }
        #endregion

        public override void OnDismiss(IDialogInterface dialog)
        {
            base.OnDismiss(dialog);
            // TrySetResult does nothing if the source has already completed, e.g. after a
            // successful login; otherwise anything awaiting it sees false.
            DataContext?.ClosePopupWindowTaskCompletionSource.TrySetResult(false);
        }

        private void PasswordEditTextChanged(object sender, TextChangedEventArgs e)
        {
            // Looks up a property named Password on the runtime type of the selected account by
            // reflection; account types without a writable one are left alone.
            var passwordProperty = DataContext?.SelectedPurchasingAccount.GetType().GetProperty("Password");
            if (passwordProperty != null && passwordProperty.CanWrite)
            {
                var passwordObject = (string)passwordProperty.GetValue(DataContext.SelectedPurchasingAccount);
                // Writing only when the text differs avoids setting a value that already matches.
                if (passwordObject != PasswordEdit.Text)
                    passwordProperty.SetValue(DataContext.SelectedPurchasingAccount, PasswordEdit.Text);
            }
        }

        //IsBusy is the bool that tells you when to load the model
        public bool BindingIsBusy
        {
            // Only a change to not busy counts: with IsBusy going true, false, true, false, the
            // first false binds the account list and selection and every later value is ignored.
            set
            {
                if (value || _loaded) return;

                _loaded = true;
                var bindingSet = this.CreateBindingSet<SelectPurchasingAccountDialog, SelectPurchasingAccountTypeViewModel>();
                bindingSet.Bind().For(v => v.BindingSelectedAccount).To(m => m.SelectedPurchasingAccount);
                bindingSet.Bind().For(v => v.BindingAccounts).To(m => m.PurchasingAccounts);
                bindingSet.Apply();
            }
            // Write-only binding target; the getter always returns false.
            get { return false; }
        }

        /// <summary>
        /// Each view lookup runs once and stays cached until OnDestroyView clears it.
        /// </summary>
        public Combobox AccountDropDown => _accountDropDown ?? (_accountDropDown = this.FindViewById<Combobox>(Resource.Id.accountDropDown));
        private Combobox _accountDropDown;

        public TextView EnterCredentials => _enterCredentials ?? (_enterCredentials = this.FindViewById<TextView>(Resource.Id.enterCredentials));
        private TextView _enterCredentials;

        public PasswordEditText PasswordEdit => _passwordEdit ?? (_passwordEdit = this.FindViewById<PasswordEditText>(Resource.Id.passwordEdit));
        private PasswordEditText _passwordEdit;

        public TextView SelectSoltetorId => _selectSoltetorId ?? (_selectSoltetorId = this.FindViewById<TextView>(Resource.Id.selectSoltetorId));
        private TextView _selectSoltetorId;

        public DropDownList SoltetorDropDown => _soltetorDropDown ?? (_soltetorDropDown = this.FindViewById<DropDownList>(Resource.Id.soltetorDropDown));
        private DropDownList _soltetorDropDown;

        public Button AddAccount => _addAccount ?? (_addAccount = this.FindViewById<Button>(Resource.Id.addAccount));
        private Button _addAccount;

        public TextView Error => _error ?? (_error = this.FindViewById<TextView>(Resource.Id.error));
        private TextView _error;

        public Button UpdateAccount => _updateAccount ?? (_updateAccount = this.FindViewById<Button>(Resource.Id.updateAccount));
        private Button _updateAccount;

        public FrameLayout ProgressBar => _progressBar ?? (_progressBar = this.FindViewById<FrameLayout>(Resource.Id.progressBar));
        private FrameLayout _progressBar;

        public TextView LoadingMessage => _loadingMessage ?? (_loadingMessage = this.FindViewById<TextView>(Resource.Id.loadingMessage));
        private TextView _loadingMessage;

        public ObservableCollection<MiviNor.Client.Infrastructure.View_Models.User.PurchasingAccountBaseViewModel> BindingAccounts
        {
            set
            {
                // A null collection is ignored, leaving the drop-down as it was.
                if (value == null)
                    return;

                // Items show their AccountName, and picking one sets the model's selection;
                // SetGuestAccount is passed as the callback that receives a typed name.
                AccountDropDown.SetItemsSource(value, x => x.AccountName,
                    x =>
                    {
                        DataContext.SelectedPurchasingAccount = x;
                    },
                    SetGuestAccount);

                // Shows the current selection, if any, after the list is replaced.
                if (DataContext.SelectedPurchasingAccount != null)
                    AccountDropDown.Text = DataContext.SelectedPurchasingAccount.AccountName;
            }
            get { return null; }
        }

        /// <summary>
        /// Turns a typed name into a guest account: typing "abc" while a non-guest account is
        /// selected shows the password input and sets a guest account for "abc", and a later "abcd"
        /// finds the guest selected and only renames it. A blank name never creates a guest but
        /// does rename an existing one.
        /// </summary>
        private void SetGuestAccount(string username)
        {
            if (DataContext == null)
                return;
            if (!string.IsNullOrWhiteSpace(username) && !(DataContext.SelectedPurchasingAccount is GuestPurchasingAccountViewModel))
            {
                DataContext.ShowPasswordInput();
                DataContext.SetGuestPurchasingAccount(username);
            }
            else
            {
                var guestAccount = DataContext.SelectedPurchasingAccount as GuestPurchasingAccountViewModel;
                if (guestAccount != null)
                    guestAccount.AccountName = username;
            }
        }

        public PurchasingAccountBaseViewModel BindingSelectedAccount
        {
            set
            {
                // Sets the text only when it differs, so a drop-down already showing the name is
                // left untouched.
                if (value != null && AccountDropDown.Text != value.AccountName)
                    AccountDropDown.Text = value.AccountName;

                // Only this account type offers user values; it gets a multi-select adapter with
                // its selectable and already selected values.
                var pelritoAccount = value as PELRITOCustomerAccountViewModel;
                if (pelritoAccount != null)
                {
                    SoltetorDropDown.DropDownAdapter = new DropDownListJaldetiaUserAdapter
                    {
                        AllValues = pelritoAccount.JaldetiaCustomerAccountUserInfoViewModel.SelectableValues.ToList(),
                        InitialSelectedValues = pelritoAccount.JaldetiaCustomerAccountUserInfoViewModel.SelectedSelectableValues,
                        SupportsMultiselect = true
                    };
                }
                else
                {
                    // Any other account, or null, clears the second drop-down with an empty
                    // adapter.
                    SoltetorDropDown.DropDownAdapter = new DropDownListSimpleAdapter(new string[]{ });
                }

            }
            // Returns the model's selection directly, so DataContext must already be set.
            get { return DataContext.SelectedPurchasingAccount; }
        }

        #region Destroy view

        private void OnDestroyViewSpecific()
        {
        }
        #endregion

        public override void OnDestroyView()
        {
            OnDestroyViewSpecific();

            // These cached views belong to the destroyed view; clearing them makes the next
            // lookups run against the new one.
            _accountDropDown = null;
            _enterCredentials = null;
            _passwordEdit = null;
            _selectSoltetorId = null;
            _soltetorDropDown = null;
            _addAccount = null;
            _error = null;
            _updateAccount = null;
            _progressBar = null;
            _loadingMessage = null;

            base.OnDestroyView();
        }
    }
}
