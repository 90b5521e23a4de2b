/*
 * Shows a dialog for entering a new email address, driven by a ChangeEmailAddressViewModel.
 * OnCreateDialog inflates the bound layout into DialogView and builds an alert dialog around it.
 * Once the dialog is shown, OnShow binds the OK and Cancel buttons to the model's commands and
 * flags, and binds IsBusy to BindingIsBusy, which starts or ends a loading indicator through the
 * workflow aggregator. The keyboard action on the email field runs the same change command as OK.
 * The dialog dismisses itself when the model completes its close task.
 */
using System;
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
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace MiviNor.UI.Droid.FinalScreens.UserPreferences
{
    using MiviNor.Client.Infrastructure.View_Models;

    internal class ChangeEmailDialog : FragmentModelBase<ChangeEmailAddressViewModel>,
        IDialogInterfaceOnShowListener
    {
        public ChangeEmailDialog(IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Wraps the model in an already completed task, so it is ready without any loading step;
        /// the base receives null as its second argument.
        /// </summary>
        public ChangeEmailDialog(ChangeEmailAddressViewModel model)
            : base(Task.FromResult(model), null)
        {
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            AlertDialog.Builder builder = new AlertDialog.Builder(Activity);

            DialogView = AndroidBindingContext.BindingInflate(Resource.Layout.UserPreferences_ChangeEmail, null);

            // The button handlers are empty on purpose: the real actions are attached in OnShow,
            // because GetButton returns null until the dialog is shown.
            builder.SetView(DialogView)
                .SetPositiveButton(Common.ClientLocalizableResources.Resource.OK, (o, e) => { })
                .SetNegativeButton(Common.ClientLocalizableResources.Resource.Cancel, (o, e) => { })
                .SetTitle(Common.ClientLocalizableResources.Resource.ChangeEmailAddress);

            Dialog dialog = builder.Create();
            // Registering this fragment as the show listener is what makes OnShow run and the
            // button bindings exist.
            dialog.SetOnShowListener(this);
            dialog.SetCancelable(true);
            dialog.SetCanceledOnTouchOutside(true);
            Cancelable = true;

            return dialog;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container,
            Bundle savedInstanceState)
        {
            //another attempt to tackle blank screen after tablet wakes up
            if (DialogView != null)
                return null;

            return base.OnCreateView(inflater, container, savedInstanceState);
        }

        public override void OnInitialViewSetup()
        {
            //enter on keyboard
            var email = (EditText)DialogView.FindViewById(Resource.Id.UserPreferences_ChangeEmail_NewEmailAddress);
            // Depends on DialogView, so OnCreateDialog must have run first; OnDestroyView removes
            // this subscription.
            email.EditorAction += OnEditorAction;
        }

        protected override void OnModelLoadedOnUiThread(ChangeEmailAddressViewModel model)
        {
            DataContext = model;
            // Any completion of the close source dismisses the dialog, whatever its result.
            DataContext.ClosePopupWindowTaskCompletionSource.Task.ContinueWith(t =>
            {
                Dismiss();
            });
        }

        public void OnShow(IDialogInterface dialog)
        {
            // The bindings are created here rather than on model load because the dialog's buttons
            // only exist once it is shown.
            var bindingSet = this.CreateBindingSet<ChangeEmailDialog, ChangeEmailAddressViewModel>();

            var ok = ((AlertDialog)dialog).GetButton((int)DialogButtonType.Positive);
            bindingSet.Bind(ok).To(m => m.ChangeEmailAddressCommand);
            bindingSet.Bind(ok).For(v => v.Enabled).To(m => m.OkButtonEnabled);

            var close = ((AlertDialog)dialog).GetButton((int)DialogButtonType.Negative);
            bindingSet.Bind(close).For(v => v.Text).To(m => m.CloseButtonCaption);
            bindingSet.Bind(close).To(m => m.CloseOrCancelCommand);
            // The Not converter disables Cancel while the model is busy, so the dialog cannot be
            // left during an operation.
            bindingSet.Bind(close).For(v => v.Enabled).To(m => m.IsBusy).WithConversion("Not");

            //show modal dialog when busy
            bindingSet.Bind().For(v => v.BindingIsBusy).To(m => m.IsBusy);

            bindingSet.Apply();
        }

        /// <summary>
        /// Non-null exactly while a loading indicator started by BindingIsBusy is still pending.
        /// </summary>
        TaskCompletionSource<bool> _tcsIsBusy = null;
        private readonly IWorkflowAggregator _workflowAggregator = Bootstrapper.Container.Resolve<IWorkflowAggregator>();
        /// <summary>
        /// The getter always returns false because this is only a binding target. The sequence
        /// true, true, false gives one StartLoading call with WaitMessage, ignores the second true,
        /// and then completes and clears the task.
        /// </summary>
        public bool BindingIsBusy
        {
            get
            {
                return false;
            }

            set
            {
                if (value && _tcsIsBusy == null)
                {
                    _tcsIsBusy = new TaskCompletionSource<bool>();
                    _workflowAggregator.StartLoading(_tcsIsBusy.Task, DataContext.WaitMessage);
                }
                else if (!value && _tcsIsBusy != null)
                {
                    _tcsIsBusy.TrySetResult(true);
                    _tcsIsBusy = null;
                }
            }
        }

        private void OnEditorAction(object sender, TextView.EditorActionEventArgs editorActionEventArgs)
        {
            // Checks the same flag that enables OK, so the Enter key cannot run the command while
            // the button is disabled.
            if (DataContext.OkButtonEnabled)
                DataContext.ChangeEmailAddressCommand.Execute(null);
        }

        public override void OnDestroyView()
        {
            //unsubscribe
            var email = (EditText)DialogView.FindViewById(Resource.Id.UserPreferences_ChangeEmail_NewEmailAddress);
            email.EditorAction -= OnEditorAction;

            base.OnDestroyView();
        }
    }
}
