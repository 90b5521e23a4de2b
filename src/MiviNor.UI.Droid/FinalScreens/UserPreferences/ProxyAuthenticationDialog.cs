/*
 * Asks for a proxy user name and password in an alert dialog and reports the outcome as the
 * awaitable Result task and through the OnClose callback. Show builds and displays the dialog. The
 * OK handler copies the text fields and clears the canceled flag, and the dismiss handler turns
 * that state into the result. Cancel, back or any other way of closing leaves the flag set and
 * yields ProxyAuthenticationResult.Cancel().
 */
using Android.App;
using Android.Views;
using Android.Widget;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.Common;
using System;
using System.Threading.Tasks;
using MiviNor.Common.ClientLocalizableResources;
using Android.Content;

namespace MiviNor.UI.Droid.FinalScreens.UserPreferences
{
    public class ProxyAuthenticationDialog
    {
        private readonly TaskCompletionSource<ProxyAuthenticationResult> _taskCompletionSource = new TaskCompletionSource<ProxyAuthenticationResult>();
        private readonly string _message;
        /// <summary>
        /// Starts true so that every way of closing except OK counts as a cancel.
        /// </summary>
        private bool _canceled = true;
        private View _view;
        private Dialog _dialog;
        private string _username;
        private string _password;

        /// <summary>
        /// Invoked at most once, because the dismiss handler clears it after calling it.
        /// </summary>
        public Action<ProxyAuthenticationResult> OnClose;

        public ProxyAuthenticationDialog(string message)
        {
            _message = message;
        }

        public Task<ProxyAuthenticationResult> Result => _taskCompletionSource.Task;

        private void UpdateResult()
        {
            // Before Show has inflated the view there is nothing to read, and the fields stay
            // null.
            if (_view == null)
                return;

            _username = _view.FindViewById<EditText>(Resource.Id.ProxyUserTextBox).Text;
            _password = _view.FindViewById<EditText>(Resource.Id.ProxyPasswordTextBox).Text;
        }

        public void Show()
        {
            var activity = MainApplication.Instance.Activity;
            var builder = new AlertDialog.Builder(activity);
            _view = activity.LayoutInflater.Inflate(Resource.Layout.UserProxySettingsDialog, null);
            _view.FindViewById<TextView>(Resource.Id.ProxyAuthenticationMessage).Text = _message;
            _view.FindViewById<TextView>(Resource.Id.UserNameCaption).Text = MiviNor.Common.ClientLocalizableResources.Resource.UserName;
            _view.FindViewById<TextView>(Resource.Id.PasswordCaption).Text = MiviNor.Common.ClientLocalizableResources.Resource.Password;
            builder.SetView(_view)
                .SetTitle(MiviNor.Common.ClientLocalizableResources.Resource.ProxyAuthenticationRequired)
                .SetPositiveButton(MiviNor.Common.ClientLocalizableResources.Resource.OK, (o, arg) => 
                {
                    // The fields and flag are set in the click handler, which runs before the
                    // dialog is dismissed, so DialogOnDismissEvent sees them.
                    UpdateResult();
                    _canceled = false;
                })
                .SetNegativeButton(MiviNor.Common.ClientLocalizableResources.Resource.Cancel, (o, arg) => { });

            _dialog = builder.Create();
            // Touching outside does not close the dialog; back still does, and counts as a cancel.
            _dialog.SetCanceledOnTouchOutside(false);
            _dialog.DismissEvent += DialogOnDismissEvent;
            _dialog.Show();
        }

        private void DialogOnDismissEvent(object sender, EventArgs eventArgs)
        {
            var result = _canceled
                ? ProxyAuthenticationResult.Cancel()
                : new ProxyAuthenticationResult(_username, _password);
            // Result completes on the first dismissal; SetResult throws if the source is already
            // complete.
            _taskCompletionSource.SetResult(result);
            OnClose?.Invoke(result);
            OnClose = null;
        }
    }
}
