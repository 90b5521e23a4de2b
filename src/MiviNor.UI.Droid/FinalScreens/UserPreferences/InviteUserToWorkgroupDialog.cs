using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.CommonMobile;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.UI.Droid.Extensions;
using MiviNor.UI.Droid.Infrastructure;
using MiviNor.UI.Droid.Infrastructure.Bindings.Converters;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace MiviNor.UI.Droid.FinalScreens.UserPreferences
{
    /// <summary>
    /// Dialog for inviting an e-mail address into the user's workgroup; when the address is not
    /// registered the view model offers a sign-up invite instead. The dialog closes when the view
    /// model completes ClosePopupWindowTaskCompletionSource.
    /// </summary>
    internal class InviteUserToWorkgroupDialog : FragmentModelBase<InviteUserInWorkGroupViewModel>,
        IDialogInterfaceOnShowListener
    {
        private readonly IWorkflowAggregator _workflowAggregator = Bootstrapper.Container.Resolve<IWorkflowAggregator>();

        public InviteUserToWorkgroupDialog(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public InviteUserToWorkgroupDialog(InviteUserInWorkGroupViewModel model)
            : base(Task.FromResult(model), null)
        {
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            AlertDialog.Builder builder = new AlertDialog.Builder(Activity);

            InitBindingContext(Activity.LayoutInflater);
            DialogView = AndroidBindingContext.BindingInflate(Resource.Layout.InviteUserToWorkgroup, null);

            // The empty click handlers only make the buttons exist; their commands are bound in
            // OnShow.
            builder.SetView(DialogView)
                .SetPositiveButton(Common.ClientLocalizableResources.Resource.Invite, (o, e) => { })
                .SetNegativeButton(Common.ClientLocalizableResources.Resource.Cancel, (o, e) => { })
                .SetTitle(Common.ClientLocalizableResources.Resource.InviteNewContactToMyWorkGroup);

            Dialog dialog = builder.Create();
            dialog.SetOnShowListener(this);
            return dialog;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            //another attempt to tackle blank screen after tablet wakes up
            if (DialogView != null)
                return null;

            return base.OnCreateView(inflater, container, savedInstanceState);
        }

        public override void OnInitialViewSetup()
        {
            InviteToRegister.Text = Common.ClientLocalizableResources.Resource.InviteToRegister;
        }

        protected override void OnModelLoadedOnUiThread(InviteUserInWorkGroupViewModel model)
        {
            DataContext = model;
            // The continuation runs on the UI thread; Dialog may already be gone.
            DataContext.ClosePopupWindowTaskCompletionSource.Task.ContinueWith(t => { Dialog?.Dismiss(); }, TaskScheduler.FromCurrentSynchronizationContext());

            var bindingSet = this.CreateBindingSet<InviteUserToWorkgroupDialog, InviteUserInWorkGroupViewModel>();
            bindingSet.Bind(Email).To(m => m.Email);
            bindingSet.Bind(Error).To(m => m.ErrorMessage);
            bindingSet.Bind(InviteToRegister).To(m => m.SendInviteToRegisterUserCommand);
            bindingSet.Bind(InviteToRegister).For(v => v.Visibility).To(m => m.CanShowInviteRegister).WithConversion(new MvxBoolToVisibilityConverter());
            bindingSet.Bind().For(v => v.BindingContacts).To(m => m.ContactsSource);
            bindingSet.Bind().For(v => v.BindingLoadingTask).To(m => m.LoadingTask);
            bindingSet.Apply();
        }

        public void OnShow(IDialogInterface dialog)
        {
            var bindingSet = this.CreateBindingSet<InviteUserToWorkgroupDialog, InviteUserInWorkGroupViewModel>();

            // Binding the commands replaces the no-op handlers given to the builder, so the dialog
            // stays open until the view model closes it.
            var invite = ((AlertDialog)dialog).GetButton((int)DialogButtonType.Positive);
            bindingSet.Bind(invite).To(m => m.SendInviteToJoinWorkgroupCommand);

            var cancel = ((AlertDialog)dialog).GetButton((int)DialogButtonType.Negative);
            bindingSet.Bind(cancel).To(m => m.CancelCommand);

            bindingSet.Apply();
        }

        /// <summary>
        /// Back and touching outside close the dialog through the view model too, so a running
        /// invite is dropped.
        /// </summary>
        public override void OnCancel(IDialogInterface dialog)
        {
            base.OnCancel(dialog);
            DataContext?.Close();
        }

        protected override void OnLoadingTaskStateChanged(bool isRunning, bool justStopped)
        {
            if (isRunning)
                _workflowAggregator.StartLoading(DataContext.LoadingTask, DataContext.WaitMessage);
        }

        /// <summary>
        /// Write-only binding target: every new contact list rebuilds the suggestion adapter.
        /// </summary>
        public List<string> BindingContacts
        {
            get { return null; }
            set
            {
                Email.Adapter = new ArrayAdapter<string>(Activity,
                    Android.Resource.Layout.SimpleDropDownItem1Line,
                    Android.Resource.Id.Text1,
                    value ?? new List<string>());
            }
        }

        #region Computed Fields

        private AutoCompleteTextView _email;
        public AutoCompleteTextView Email
        {
            get { return _email ?? (_email = this.FindViewById<AutoCompleteTextView>(Resource.Id.email)); }
        }

        private TextView _error;
        public TextView Error
        {
            get { return _error ?? (_error = this.FindViewById<TextView>(Resource.Id.error)); }
        }

        private Button _inviteToRegister;
        public Button InviteToRegister
        {
            get { return _inviteToRegister ?? (_inviteToRegister = this.FindViewById<Button>(Resource.Id.InviteUserToWorkgroup_InviteToRegister)); }
        }

        #endregion

        public override void OnDestroyView()
        {
            _email = null;
            _error = null;
            _inviteToRegister = null;
            base.OnDestroyView();
        }
    }
}
