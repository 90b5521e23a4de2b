/*
 * Shows a sign-in alert dialog whose buttons and loading state are bound to a
 * SignInMobileViewModel. OnCreateDialog builds the dialog with empty button handlers. OnShow then
 * fetches the real buttons and binds them to the model's commands. In the two text fields, the
 * keyboard action moves focus from the name field to the password field and then presses Sign In.
 * The dialog closes itself when the model's close-popup task completes, and any running loading
 * task is passed to the workflow aggregator until the load ends or the popup closes.
 */
using System;
using System.Threading.Tasks;
using System.Waf.Applications;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using MiviNor.Client.Infrastructure.View;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.CommonMobile;
using MiviNor.CommonMobile.Helpers;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.CommonMobile.Presenters.UserLogin;
using MiviNor.UI.Droid.Infrastructure;
using MvvmCross.Binding.BindingContext;

namespace MiviNor.UI.Droid.FinalScreens.UserAgreement
{
	public class SignInDialog : FragmentModelBase<SignInMobileViewModel>, IDialogInterfaceOnShowListener
	{
		private readonly SignInMobileViewModel _model;
		private Button _buttonSignIn;
		private EditText _nameEdit;
		private EditText _passEdit;
		private AlertDialog _dialog;

		private readonly IWorkflowAggregator _workflowAggregator = Bootstrapper.Container.Resolve<IWorkflowAggregator>();

		public SignInDialog(SignInMobileViewModel model) : base(Task.FromResult(model))
		{
			_model = model;
			RetainInstance = true;
		}

		public override Dialog OnCreateDialog(Bundle savedInstanceState)
		{
			// Guest users can back out of the dialog. Without guest access, the dialog cannot be
			// cancelled, so the user must sign in or sign up.
			Cancelable = _model.AllowGuestUser;

			var builder = new AlertDialog.Builder(Activity);
			DialogView = AndroidBindingContext.BindingInflate(Resource.Layout.DialogLogin, null);
			builder
				.SetView(DialogView)
				.SetPositiveButton(Resource.SignIn, (s, e) => { })
				.SetNeutralButton(Resource.SignUpForAnAccount, (s, e) => { })
				.SetTitle(Resource.SignIn);

			// The Negative button exists only in guest mode, and OnShow relies on the same
			// condition before using it.
			if (_model.AllowGuestUser)
			{
				builder.SetNegativeButton(Resource.Cancel, (s, e) => { });
			}

			_nameEdit = DialogView.FindViewById<EditText>(Resource.Id.edit_email);
			_nameEdit.ImeOptions |= ImeAction.Next;
			_nameEdit.EditorAction += EditOnEditorAction;
			_passEdit = DialogView.FindViewById<EditText>(Resource.Id.edit_password);
			_passEdit.ImeOptions |= ImeAction.Go;
			_passEdit.EditorAction += EditOnEditorAction;

			_dialog = builder.Create();
			_dialog.SetOnShowListener(this);
			_dialog.DismissEvent += DialogOnDismiss;
			_dialog.Window.SetSoftInputMode(SoftInput.AdjustPan);
			_dialog.SetCancelable(_model.AllowGuestUser);
			_dialog.SetCanceledOnTouchOutside(_model.AllowGuestUser);

			return _dialog;
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			// When the dialog already carries its own inflated view, the fragment supplies no
			// second view hierarchy.
			if (DialogView != null)
			{
				return null;
			}

			return base.OnCreateView(inflater, container, savedInstanceState);
		}

		public override void OnInitialViewSetup()
		{
		}

		protected override void OnModelLoadedOnUiThread(SignInMobileViewModel model)
		{
			DataContext = _model;

			// Completing the close source from the model side is what dismisses this fragment.
			DataContext.DalViewModel.ClosePopupWindowTaskCompletionSource.Task.ContinueWithSynchronously(x =>
			{
				Dismiss();
			});
		}

		public void OnShow(IDialogInterface dialog)
		{
			var bindingDescriptionSet = this.CreateBindingSet<SignInDialog, SignInMobileViewModel>();

			// AlertDialog buttons can only be fetched once the dialog is shown, which is why the
			// bindings are set up here and not in OnCreateDialog.
			_buttonSignIn = ((AlertDialog) dialog).GetButton((int) DialogButtonType.Positive);
			bindingDescriptionSet.Bind(_buttonSignIn).To(m => m.DalViewModel.SignInCommand);

			if (_model.AllowGuestUser)
			{
				((AlertDialog) dialog).GetButton((int) DialogButtonType.Negative).Click += (sender, args) =>
				{
					_model.DalViewModel.ClosedCommand.Execute(null);
				};
			}

			var signUp = ((AlertDialog) dialog).GetButton((int) DialogButtonType.Neutral);
			bindingDescriptionSet.Bind(signUp).To(m => m.DalViewModel.SignUpForAnAccountCommand);

			// Routes the model's LoadingTask into the BindingLoadingTask setter so that loads are
			// reported to the workflow aggregator.
			bindingDescriptionSet.Bind().For(v => v.BindingLoadingTask).To(m => m.LoadingTask);
			bindingDescriptionSet.Apply();
		}


		private void EditOnEditorAction(object sender, TextView.EditorActionEventArgs e)
		{
			// Key events reach this handler for both key down and key up. Acting only on Down, or
			// on a null Event from a soft-keyboard action, makes one press act once.
			if (e.Event != null && e.Event.Action != KeyEventActions.Down)
			{
				return;
			}

			if (sender == _passEdit)
			{
				// Pressing Go in the password field acts like tapping Sign In, so it runs the same
				// bound command.
				_buttonSignIn.PerformClick();
			}

			if (sender == _nameEdit)
			{
				_passEdit.RequestFocus();
			}
		}

		private void DialogOnDismiss(object sender, EventArgs eventArgs)
		{
			// Detaches this fragment's handlers before disposing the dialog so that no event can
			// reach the released dialog.
			_nameEdit.EditorAction -= EditOnEditorAction;
			_passEdit.EditorAction -= EditOnEditorAction;
			var dialog = (Dialog) sender;
			dialog.DismissEvent -= DialogOnDismiss;
			dialog.Dispose();
		}


		#region Binding ILoadingTask

		public override Task BindingLoadingTask
		{
			get { return _model.LoadingTask; }
			set
			{
				// Completed or null tasks are ignored. WhenAny ends the loading indicator when
				// either the load finishes or the popup is closed.
				if (value != null && !value.IsCompleted)
				{
					_workflowAggregator.StartLoading(
						Task.WhenAny(value, DataContext.DalViewModel.ClosePopupWindowTaskCompletionSource.Task));
				}
			}
		}

		#endregion
	}
}
