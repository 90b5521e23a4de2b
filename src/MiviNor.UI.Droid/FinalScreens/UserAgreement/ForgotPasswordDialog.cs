/*
 * Shows a non-cancelable dialog that asks for an email address to reset a password. The view model
 * is passed in ready-made and wrapped in a completed task. When it loads, it becomes the binding
 * context, and completion of its close-popup task dismisses the dialog. Once the dialog is shown,
 * the model's loading task is bound to BindingLoadingTask, so a running request drives the shared
 * loading indicator, and the Cancel button reports the close to the model. The keyboard action in
 * the email box runs the model's email command.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.CommonMobile;
using MiviNor.CommonMobile.Helpers;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.CommonMobile.Presenters.UserLogin;
using MiviNor.UI.Droid.Infrastructure;
using MvvmCross.Binding.BindingContext;
using Object = Java.Lang.Object;

namespace MiviNor.UI.Droid.FinalScreens.UserAgreement
{
    public class ForgotPasswordDialog : FragmentModelBase<ResetPasswordMobileViewModel>, IDialogInterfaceOnShowListener
    {
        private readonly ResetPasswordMobileViewModel _model;
        private AlertDialog _dialog;
        private EditText _editbox;
        /// <summary>
        /// Resolved from the container when the object is built; it is used only to start the
        /// loading indicator.
        /// </summary>
        private readonly IWorkflowAggregator _workflowAggregator = Bootstrapper.Container.Resolve<IWorkflowAggregator>();


        public ForgotPasswordDialog(ResetPasswordMobileViewModel model) : base(Task.FromResult(model))
        {
            _model = model;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            var builder = new AlertDialog.Builder(Activity);
            // Inflated through the binding context so that the layout's bindings attach to
            // DataContext. Setting DialogView also makes OnCreateView return no content view.
            DialogView = AndroidBindingContext.BindingInflate(Resource.Layout.dialog_reset_password, null);

            // The Cancel handler passed here is empty; the handler that informs the model is
            // attached in OnShow, once the button exists.
            builder.SetView(DialogView)
                .SetNegativeButton(MiviNor.Common.ClientLocalizableResources.Resource.Cancel, (s, e) => {})
                .SetTitle(MiviNor.Common.ClientLocalizableResources.Resource.ForgotPassword);

            _editbox = DialogView.FindViewById<EditText>(Resource.Id.editbox_email);
            // The |= adds Next to the box's IME options without clearing flags that are already
            // set.
            _editbox.ImeOptions |= ImeAction.Next;
            _editbox.EditorAction += EditOnEditorAction;

            _dialog = builder.Create();
            _dialog.SetOnShowListener(this);

            _dialog.DismissEvent += DialogOnDismiss;
            // AdjustPan pans the window so the email box stays visible above the soft keyboard
            // instead of the layout being resized.
            _dialog.Window.SetSoftInputMode(SoftInput.AdjustPan);
            // Neither the back key nor a touch outside closes the dialog, so closing goes through
            // Cancel or the model's close task.
            _dialog.SetCancelable(false);
            _dialog.SetCanceledOnTouchOutside(false);

            return _dialog;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // When DialogView is set, the content is supplied through the dialog, so no separate
            // view is returned.
            if (DialogView != null)
            {
                return null;
            }

            return base.OnCreateView(inflater, container, savedInstanceState);
        }

        public override void OnInitialViewSetup()
        {
        }

        protected override void OnModelLoadedOnUiThread(ResetPasswordMobileViewModel model)
        {
            // The model kept by the constructor becomes the binding context.
            DataContext = _model;

            // When the model completes its close-popup task, the dialog dismisses itself, which in
            // turn runs DialogOnDismiss.
            DataContext.DalViewModel.ClosePopupWindowTaskCompletionSource.Task.ContinueWithSynchronously(x => Dismiss());
        }

        /// <summary>
        /// Runs after the dialog is shown, because only then can the negative button be fetched
        /// from the AlertDialog.
        /// </summary>
        public void OnShow(IDialogInterface dialog)
        {
            var mvxFluentBindingDescriptionSet =
                    this.CreateBindingSet<ForgotPasswordDialog, ResetPasswordMobileViewModel>();

            mvxFluentBindingDescriptionSet.Bind().For(v => v.BindingLoadingTask).To(m => m.LoadingTask);

            ((AlertDialog) dialog).GetButton((int) DialogButtonType.Negative).Click += (s, e) =>
                {
                    DataContext.Closed();
                };

            mvxFluentBindingDescriptionSet.Apply();
        }

        private void EditOnEditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            // Soft-keyboard actions carry no key event and pass through. For a hardware key, only
            // the down press passes, so one Enter runs the command once.
            if (e.Event != null)
            {
                if (e.Event.Action != KeyEventActions.Down)
                {
                    return;
                }
            }

            if (sender == _editbox)
            {
                DataContext.DalViewModel.EmailMeCommand.Execute(null);
            }
        }

        /// <summary>
        /// Detaches both handlers so the dismissed dialog keeps no references back to this
        /// fragment, then disposes the dialog.
        /// </summary>
        private void DialogOnDismiss(object sender, EventArgs eventArgs)
        {
            _editbox.EditorAction -= EditOnEditorAction;
            ((Dialog) sender).DismissEvent -= DialogOnDismiss;
            ((Dialog) sender).Dispose();
        }

        public Task BindingLoadingTask
        {
            get
            {
                return _model.LoadingTask;
            }
            set
            {
                // The binding calls this setter; a null or already finished task starts nothing.
                // The indicator waits on WhenAny of the request and the close task, so it ends as
                // soon as either finishes.
                if (value != null && !value.IsCompleted)
                {
                    _workflowAggregator.StartLoading(Task.WhenAny(value, DataContext.DalViewModel.ClosePopupWindowTaskCompletionSource.Task));
                }
            }
        }
    }
}
