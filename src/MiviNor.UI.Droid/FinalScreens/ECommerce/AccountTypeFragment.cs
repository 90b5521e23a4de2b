/*
 * Shows a login dialog for a purchasing account and drives it from an AccountTypeViewModel through
 * MvvmCross bindings. OnCreateDialog inflates the bound layout into DialogView and builds the
 * alert dialog. OnShow binds the OK button, and OnModelLoadedOnUiThread binds the busy indicator
 * and sets up either a multi-select user list or a password field. The model's
 * ClosePopupWindowTaskCompletionSource links the two sides: completing it closes the dialog, and
 * dismissing the dialog completes it with false.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using MiviNor.AndroidViews;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.View_Models.Order;
using LocalizableResource = MiviNor.Common.ClientLocalizableResources.Resource;
using MiviNor.Interface.PurchasingAccount;
using MiviNor.MobilePresenters.Models.UiModelsBase;
using MiviNor.UI.Droid.Infrastructure;
using MiviNor.UI.Droid.Extensions;
using MvvmCross.Binding.BindingContext;
using System.Linq;

namespace MiviNor.UI.Droid.FinalScreens.ECommerce
{
    public class AccountTypeFragment : FragmentModelBase<AccountTypeViewModel>,
        IDialogInterfaceOnShowListener
    {
        #region generated code

        /// <summary>
        /// Each control is looked up on first access and then cached; OnDestroyView clears these
        /// caches so a later view gets fresh lookups.
        /// </summary>
        private PasswordEditText _passwordEdit;
        /// <summary>
        /// Cached reference to get to our native control from designer file: PasswordEdit
        /// </summary>
        public PasswordEditText PasswordEdit => _passwordEdit ?? (_passwordEdit = AndroidDesignerExtensions.FindViewById<PasswordEditText>(this, Resource.Id.PasswordEdit));

        private DropDownList _soltetorIds;
        /// <summary>
        /// Cached reference to get to our native control from designer file: SoltetorIds
        /// </summary>
        public DropDownList SoltetorIds => _soltetorIds ?? (_soltetorIds = AndroidDesignerExtensions.FindViewById<DropDownList>(this, Resource.Id.SoltetorIds));

        private FrameLayout _progressBar;
        /// <summary>
        /// Cached reference to get to our native control from designer file: progress_bar
        /// </summary>
        public FrameLayout ProgressBar => _progressBar ?? (_progressBar = AndroidDesignerExtensions.FindViewById<FrameLayout>(this, Resource.Id.progress_bar));

        private TextView _loadingMessage;
        /// <summary>
        /// Cached reference to get to our native control from designer file: loading_message
        /// </summary>
        public TextView LoadingMessage => _loadingMessage ?? (_loadingMessage = AndroidDesignerExtensions.FindViewById<TextView>(this, Resource.Id.loading_message));


        public override void OnDestroyView()
        {
            // The OnDestroyViewSpecific hook runs before the cached controls are cleared, so it
            // can still reach them.
            OnDestroyViewSpecific();

            _passwordEdit = null;
            _soltetorIds = null;
            _progressBar = null;
            _loadingMessage = null;

            base.OnDestroyView();
        }
        #endregion
        #region UI callbacks
        public AccountTypeFragment(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {}

        /// <summary>
        /// The ready model is wrapped in a completed task, so the base class receives it as already
        /// loaded.
        /// </summary>
        public AccountTypeFragment(AccountTypeViewModel model, ModelBase parentModel = null)
            : base(System.Threading.Tasks.Task.FromResult(model), parentModel)
        {}

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            var builder = new AlertDialog.Builder(Activity);

            // The layout is inflated through the binding context so the bindings in its XML attach
            // to the model; because DialogView is set, OnCreateView returns no second view.
            DialogView = AndroidBindingContext.BindingInflate(Resource.Layout.LoginTypeDialog, null);
            builder
                .SetView(DialogView)
                .SetPositiveButton(LocalizableResource.OK, (s, e) => {})
                .SetNegativeButton(LocalizableResource.Cancel, (s, e) => {})
                .SetTitle(LocalizableResource.Login);

            PasswordEdit.EditorAction += delegate (object s, TextView.EditorActionEventArgs e)
            {
                // An IME action arrives with a null Event, while a hardware Enter key gives a down
                // event and an up event; only the down event passes, so login runs once per press.
                if (e.Event != null && e.Event.Action != KeyEventActions.Down)
                {
                    return;
                }

                PasswordEdit.ClearFocus();

                var imm = (InputMethodManager)MainActivity.Instance.GetSystemService(Context.InputMethodService);
                imm?.HideSoftInputFromWindow(PasswordEdit.WindowToken, 0);

                // DataContext is null until the model has loaded, so an action pressed before that
                // does nothing.
                DataContext?.OnLoginCommand.Execute(null);
            };

            var dialog = builder.Create();
            dialog.SetOnShowListener(this);
            dialog.SetOnDismissListener(this);
            return dialog;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            if (DialogView != null)
            {
                return null;
            }

            return base.OnCreateView(inflater, container, savedInstanceState);
        }

        public void OnShow(IDialogInterface dialog)
        {
            // The dialog's buttons exist only after it is shown, so they are bound here and not in
            // OnCreateDialog.
            var btnOk = ((AlertDialog)dialog).GetButton((int)DialogButtonType.Positive);
            var set = this.CreateBindingSet<AccountTypeFragment, AccountTypeViewModel>();

            set.Bind(btnOk)
                .To(m => m.OnLoginCommand);

            // The Not converter inverts IsBusy, so OK is disabled while a login is running.
            set.Bind(btnOk)
                .For(v => v.Enabled)
                .To(m => m.IsBusy)
                .WithConversion("Not", null);
            set.Apply();
        }

        public override void OnInitialViewSetup()
        {
        }

        protected override void OnModelLoadedOnUiThread(AccountTypeViewModel model)
        {
            DataContext = model;
            var set = this.CreateBindingSet<AccountTypeFragment, AccountTypeViewModel>();

            set.Bind(LoadingMessage).To(m => m.WaitMessage);
            set.Bind(ProgressBar).For("Visible").To(m => m.IsBusy);

            // Whatever result the model sets on the close task, the dialog is dismissed if it is
            // still showing, and any exception from the dismissal is ignored.
            DataContext.ClosePopupWindowTaskCompletionSource.Task.ContinueWith(t =>
            {
                try
                {
                    if (Dialog != null && Dialog.IsShowing)
                    {
                        Dialog.Dismiss();
                    }
                }
                catch (System.Exception)
                {
                }
            });

            // Here the user is picked from a multi-select list of the account's users instead of
            // typing a password; the cast throws if the extended account info is not an
            // IJaldetiaCustomerAccountInfoExt.
            if (DataContext.IsPELRITOCustomerAccount)
            {
                SoltetorIds.DropDownAdapter = new DropDownListJaldetiaUserAdapter
                {
                    AllValues = ((IJaldetiaCustomerAccountInfoExt)model.SourcePurchasingAccount.PurchasingAccountInfoExt).JaldetiaUserInfos.ToList(),
                    SupportsMultiselect = true
                };
            }
            else
            {
                set.Bind(PasswordEdit).To("SourcePurchasingAccount.Password");
            }

            // A single Apply covers the bindings made in both branches, so it must come after
            // them.
            set.Apply();
        }

        public override void OnDismiss(IDialogInterface dialog)
        {
            // TrySetResult leaves a result that is already set in place, so a close requested by
            // the model keeps its result, while Cancel or back yields false.
            DataContext?.ClosePopupWindowTaskCompletionSource.TrySetResult(false);
            base.OnDismiss(dialog);
        }

        private void OnDestroyViewSpecific()
        {
        }
        #endregion
    }
}
