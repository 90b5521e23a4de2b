/*
 * Shows a sign-in dialog for a payment account, filled from a presenter model, and sends the typed
 * credentials back through that model. OnCreateDialog inflates the layout, copies user id,
 * password and any error message from the model into the views, and hooks the keyboard actions.
 * OnShow attaches the real button actions once the buttons exist. Signing in writes the fields
 * into the model and runs its LoginAsync under the workflow loader; on a false result the dialog
 * shows the model's refreshed error text.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using MiviNor.Client.Infrastructure.View_Models.Order;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.MobilePresenters.Presenters.ECommerce;
using MiviNor.UI.Droid.Infrastructure;
using MiviNor.CommonMobile;
using Android.Views;
using ClientLocalizableResources = MiviNor.Common.ClientLocalizableResources;

namespace MiviNor.UI.Droid.FinalScreens.ECommerce
{
    internal class PaymentAccountDialog : DialogFragmentBase, IDialogInterfaceOnShowListener
    {
        private readonly PaymentAccountSignInPresenter.Model _model;

        private EditText _userIdEdit;
        private EditText _passwordEdit;
        private TextView _errorText;
        private Button _buttonSignIn;

        public PaymentAccountDialog(PaymentAccountSignInPresenter.Model model)
        {
            _model = model;
            // Keeps the fragment instance, and with it _model and the view fields, across
            // configuration changes.
            RetainInstance = true;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
             var builder = new AlertDialog.Builder(Activity);
             var view = Activity.LayoutInflater.Inflate(Resource.Layout.PaymentAccountInputDialog, null, false);
            view.FindViewById<TextView>(Resource.Id.userIDLabel).Text = ClientLocalizableResources.Resource.UserID;
            view.FindViewById<TextView>(Resource.Id.passwordLabel).Text = ClientLocalizableResources.Resource.Password;

            ImageHelper.SetUrlDrawable(view.FindViewById<ImageViewEx>(Resource.Id.loginImage), _model.Logo);

            _userIdEdit = view.FindViewById<EditText>(Resource.Id.userIDEditText);
            _passwordEdit = view.FindViewById<EditText>(Resource.Id.passwordEditText);
            _errorText = view.FindViewById<TextView>(Resource.Id.errorMessage);
            // The empty handlers make the builder create all three buttons so OnShow can fetch
            // them and attach their real behaviour.
            builder.SetView(view)
                .SetPositiveButton(ClientLocalizableResources.Resource.Login, (s, e) => {}) //dummy hander
                .SetNegativeButton(ClientLocalizableResources.Resource.Cancel, (s, e) => { })  //dummy hander
                .SetNeutralButton(ClientLocalizableResources.Resource.CreateBusinessAcccount, (s, e) => { })  //dummy hander (will be overridden to not close the dialog
                .SetTitle(_model.Title);

            var dialog = builder.Create();
            dialog.SetOnShowListener(this);

            _userIdEdit.Text = _model.UserId;
            // Next on the user id and Go on the password choose the soft keyboard's action key;
            // EditOnEditorAction handles both.
            _userIdEdit.ImeOptions |= Android.Views.InputMethods.ImeAction.Next;
            _userIdEdit.EditorAction += EditOnEditorAction;

            _passwordEdit.Text = _model.Password;
            _passwordEdit.ImeOptions |= Android.Views.InputMethods.ImeAction.Go;
            _passwordEdit.EditorAction += EditOnEditorAction;

            _errorText.Text = _model.ErrorMessage;
            // The error line takes no space without a message, e.g. a null or empty ErrorMessage
            // gives Gone.
            _errorText.Visibility = String.IsNullOrEmpty(_model.ErrorMessage) ? ViewStates.Gone : ViewStates.Visible;

            // Once any purchasing account is linked the user id is locked and only the password
            // stays editable.
            _userIdEdit.Enabled = !_model.DalViewModel.IsAnyPurchasingAccountLinked;

            dialog.DismissEvent += DialogOnDismiss;

            return dialog;
        }

        public void OnShow(IDialogInterface dialog)
        {
            // Kept in a field so the password field's Go action can trigger the same sign-in
            // through PerformClick.
            _buttonSignIn = (dialog as AlertDialog).GetButton((int) DialogButtonType.Positive);
            _buttonSignIn.Click += async (sender, args) =>
            {
                _model.UserId = _userIdEdit.Text;
                _model.Password = _passwordEdit.Text;

                var presenterLoader = Bootstrapper.Container.Resolve<WorkflowAggregatorAndroid>();

                var task = presenterLoader.StartLoading(_model.LoginAsync());
                await task;

                // A false result leaves the dialog open and shows the error the model set during
                // login; a true result changes nothing here.
                if (!task.Result)
                {
                    _errorText.Text = _model.ErrorMessage;
                    _errorText.Visibility = String.IsNullOrEmpty(_model.ErrorMessage) ? ViewStates.Gone : ViewStates.Visible;
                }
            };

            var negativeButton = (dialog as AlertDialog).GetButton((int)DialogButtonType.Negative);
            negativeButton.Click += (sender, args) =>
            {
                // Attaching Click replaces the button's default listener, so the dialog no longer
                // closes by itself and is dismissed explicitly before the model is told of the
                // cancel.
                Dismiss();
                _model.Cancel();
            };

            //Override the Neutral button behavior, default dialog click event closes dialog.
            var createPaymentAccountButton = (dialog as AlertDialog).GetButton((int) DialogButtonType.Neutral);
            // Runs the create-account command while this dialog stays open.
            createPaymentAccountButton.Click += (sender, args) => { _model.CreateBusinessAccountCommand.Execute(null); };
        }

        private void EditOnEditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            // Soft keyboard actions arrive with no key event, while a hardware Enter raises both
            // down and up; only down or no event passes, so each press acts once.
            if (e.Event != null && e.Event.Action != KeyEventActions.Down)
                return;
            if (sender == _passwordEdit)
                _buttonSignIn.PerformClick();
            if (sender == _userIdEdit)
                _passwordEdit.RequestFocus();
        }

        private void DialogOnDismiss(object sender, EventArgs eventArgs)
        {
            // Unhooks the editor handlers and this handler before disposing, so neither the fields
            // nor the disposed dialog call back into this fragment.
            _userIdEdit.EditorAction -= EditOnEditorAction;
            _passwordEdit.EditorAction -= EditOnEditorAction;
            ((Dialog) sender).DismissEvent -= DialogOnDismiss;
            ((Dialog) sender).Dispose();
        }
    }
}
