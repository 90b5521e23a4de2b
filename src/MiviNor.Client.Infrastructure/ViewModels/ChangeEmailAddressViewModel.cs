/*
 * Runs the e-mail change as a background call on the current session and keeps one flag,
 * _isEmailAddressChanged, that drives the rest of the popup. Once the change succeeds, OK stays
 * disabled and the close button's caption changes. OnClosedCommand then stores the new address as
 * the previous login e-mail and asks the session for the user's information again.
 */
using System.Windows.Input;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Client.Infrastructure.View_Models;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Common.Helpers;
using MiviNor.Data;
using MiviNor.Enumerations.Constants;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.ViewModels
{
    /// <summary>
    /// Popup that moves the signed-in user to a new e-mail address, confirmed with the password.
    /// After a change the close button reads Continue, and closing reloads the user's info.
    /// </summary>
    public class ChangeEmailAddressViewModel : AsyncEnabledViewModel
    {
        private readonly IContext _context;
        private string _newEmailAddress;
        private string _password;
        private string _errorMessage;
        private bool _isEmailAddressChanged;
        private ICommand _changeEmailAddressCommand;
        private ICommand _closeOrCancelCommand;
        private ICommand _onClosedCommand;

        public ChangeEmailAddressViewModel(IContext context)
        {
            _context = context;
        }

        public string NewEmailAddress
        {
            get { return _newEmailAddress; }
            set
            {
                // OkButtonEnabled depends on both fields, so it is re-announced only when a value
                // actually changes.
                if (SetProperty(ref _newEmailAddress, value, nameof(NewEmailAddress)))
                    RaisePropertyChanged(nameof(OkButtonEnabled));
            }
        }

        public string Password
        {
            get { return _password; }
            set
            {
                if (SetProperty(ref _password, value, nameof(Password)))
                    RaisePropertyChanged(nameof(OkButtonEnabled));
            }
        }

        public string ErrorMessage
        {
            get { return _errorMessage; }
            set { SetProperty(ref _errorMessage, value, nameof(ErrorMessage)); }
        }

        /// <summary>
        /// Once the change has succeeded, this is false whatever the fields hold.
        /// </summary>
        public bool OkButtonEnabled => !_isEmailAddressChanged && ValidationsHandler.IsValidEmail(NewEmailAddress) && !string.IsNullOrEmpty(Password);

        public string CloseButtonCaption => _isEmailAddressChanged ? Resource.Continue : Resource.Cancel;

        public ICommand ChangeEmailAddressCommand => _changeEmailAddressCommand ?? (_changeEmailAddressCommand = new SimpleCommand(o => ChangeEmailAddress()));

        public ICommand CloseOrCancelCommand => _closeOrCancelCommand ?? (_closeOrCancelCommand = new SimpleCommand(o => _context.Get<IWindowPopupService>().CloseDialog(this)));

        /// <summary>Run when the popup has closed.</summary>
        public ICommand OnClosedCommand => _onClosedCommand ?? (_onClosedCommand = new SimpleCommand(o => OnClosed()));

        private void ChangeEmailAddress()
        {
            // Clears the previous attempt's message before the call starts.
            ErrorMessage = null;
            // Besides the result callback, a final delegate is passed that sets the generic
            // unknown-error text.
            ExecuteAsync(System.Threading.CancellationToken.None, () => _context.GetSession().ChangeUserEmailAddress(NewEmailAddress, Password), (token, result) =>
            {
                if (result.UserOperationResult != UserOperationResult.Success)
                {
                    // DataHelper supplies the message for the failed result, and the flag stays
                    // unset, so OK remains available for another try.
                    ErrorMessage = DataHelper.GetUserOperationResultMessages(result.UserOperationResult);
                    return;
                }

                _isEmailAddressChanged = true;
                // Both properties read the flag, so bindings must be told they changed.
                RaisePropertyChanged(nameof(OkButtonEnabled));
                RaisePropertyChanged(nameof(CloseButtonCaption));
            }, Resource.ChangeEmailAddress, () => ErrorMessage = Resource.UnknownError);
        }

        private void OnClosed()
        {
            // Closing after a cancel or a failed attempt changes nothing.
            if (!_isEmailAddressChanged)
                return;

            // The new address replaces the stored previous login e-mail.
            AppSettings.UserSettings.PreviousLoginEmail = NewEmailAddress;
            var session = _context.GetSession();
            // Asks the session to read the information of its current user again after the change.
            session.GetUserInformation(session.Info.User);
        }
    }
}
