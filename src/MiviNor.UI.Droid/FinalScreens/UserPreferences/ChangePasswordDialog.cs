/*
 * Shows a change-password form in an alert dialog whose OK and Cancel buttons get their behaviour
 * from view-model bindings rather than from the builder's handlers. OnCreateDialog inflates the
 * bound layout and makes the dialog non-cancelable when the change is mandatory. OnShow binds the
 * buttons, because they only exist once the dialog is shown. OnModelLoadedOnUiThread arranges for
 * a Dismiss when the view model's close task completes, and OnDismiss completes that task with
 * false. BindingLoadingTask passes loading work to the workflow aggregator until either the work
 * or the close task ends.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.CommonMobile.Presenters.UserLogin;
using MiviNor.MobilePresenters.Models.UiModelsBase;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.UI.Droid.Infrastructure;
using MvvmCross.Binding.BindingContext;
using System.Threading.Tasks;
using MiviNor.CommonMobile;
using MiviNor.UI.Droid.FinalScreens.UserPreferences;
using MiviNor.CommonMobile.Models;
using MvvmCross.Binding.Attributes;
using System.Waf.Applications;
using MiviNor.Client.Infrastructure.View;

namespace MiviNor.UI.Droid.FinalScreens.UserPreferences
{
    public class ChangePasswordDialog : FragmentModelBase<ChangePasswordMobileViewModel>, IDialogInterfaceOnShowListener
    {
        private ChangePasswordMobileViewModel _model;
        private readonly IWorkflowAggregator _workflowAggregator = Bootstrapper.Container.Resolve<IWorkflowAggregator>();
        private Button _buttonOk;
        private Button _buttonCancel;

        /// <summary>
        /// The base gets an already completed task, and _model keeps the instance because
        /// OnCreateDialog reads IsPasswordChangeMandatory from it directly.
        /// </summary>
        public ChangePasswordDialog(ChangePasswordMobileViewModel model) : base(Task.FromResult(model), null)
        {
            _model = model;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            var builder = new AlertDialog.Builder(Activity);
            DialogView = AndroidBindingContext.BindingInflate(Resource.Layout.ChangePasswordDialog, null);
            // The builder click handlers are empty; OK is driven by the command binding and Cancel
            // by the Click handler attached in OnShow.
            builder.SetView(DialogView)
                .SetPositiveButton(MiviNor.Common.ClientLocalizableResources.Resource.OK, (s, e) =>
                {
                })
                .SetNegativeButton(MiviNor.Common.ClientLocalizableResources.Resource.Cancel, (s, e) =>
                {
                })
                .SetTitle(MiviNor.Common.ClientLocalizableResources.Resource.ChangePassword);
            // A mandatory change blocks back and outside-touch closing, and the fragment's own
            // Cancelable is set to match so that the hosting DialogFragment applies the same rule.
            var cancelable = !_model.DalViewModel.IsPasswordChangeMandatory;
            var dialog = (Dialog)builder.Create();
            // Registering as show listener defers button binding to OnShow, since GetButton
            // returns null before the dialog is shown.
            dialog.SetOnShowListener(this);
            dialog.SetCancelable(cancelable);
            dialog.SetCanceledOnTouchOutside(cancelable);
            Cancelable = cancelable;
            return dialog;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // DialogView was already inflated and passed to the builder, so returning null stops
            // the fragment from supplying a second content view.
            if (DialogView != null)
            {
                return null;
            }
            return base.OnCreateView(inflater, container, savedInstanceState);
        }

        public override void OnInitialViewSetup()
        {
        }

        protected override void OnModelLoadedOnUiThread(ChangePasswordMobileViewModel model)
        {
            DataContext = model;

            // The continuation runs on the captured UI scheduler and fires however the close task
            // completes.
            DataContext.DalViewModel.ClosePopupWindowTaskCompletionSource.Task.ContinueWith(t => Dismiss(), TaskScheduler.FromCurrentSynchronizationContext());
        }

        public void OnShow(IDialogInterface dialog)
        {
            var set = this.CreateBindingSet<ChangePasswordDialog, ChangePasswordMobileViewModel>();
            _buttonOk = ((AlertDialog)dialog).GetButton((int)DialogButtonType.Positive);
            set.Bind(_buttonOk).To(m => m.DalViewModel.ChangePasswordCommand);
            // OK disappears once the change succeeds.
            set.Bind(_buttonOk).For("Visible").To(m => m.DalViewModel.IsPasswordChangeSuccessful).WithConversion("Not");
            _buttonCancel = ((AlertDialog)dialog).GetButton((int)DialogButtonType.Negative);
            _buttonCancel.Click += (sender, args) => { Dismiss(); };
            set.Bind(_buttonCancel).For(v => v.Text).To(m => m.DalViewModel.CloseButtonCaption);
            // Cancel shows after success or when the change is optional, so a mandatory change
            // leaves no way out until it succeeds.
            set.Bind(_buttonCancel).For("Visible").To("Or(DalViewModel.IsPasswordChangeSuccessful, Not(DalViewModel.IsPasswordChangeMandatory))");
            // Each new LoadingTask value reaches the BindingLoadingTask setter below.
            set.Bind().For(v => v.BindingLoadingTask).To(m => m.LoadingTask);
            set.Apply();
        }

        public override void OnDismiss(IDialogInterface dialog)
        {
            base.OnDismiss(dialog);
            // TrySetResult tolerates a close task that is already complete, and the null check
            // covers a dismissal before any model was loaded.
            DataContext?.DalViewModel.ClosePopupWindowTaskCompletionSource.TrySetResult(false);
        }

        public Task BindingLoadingTask
        {
            get => null;
            set
            {
                if (value != null && !value.IsCompleted)
                {
                    // WhenAny ends the loading state when the dialog closes, even if the work is
                    // still running; null or finished tasks start nothing.
                    _workflowAggregator.StartLoading(Task.WhenAny(value, DataContext.DalViewModel.ClosePopupWindowTaskCompletionSource.Task));
                }
            }
        }
    }
}
