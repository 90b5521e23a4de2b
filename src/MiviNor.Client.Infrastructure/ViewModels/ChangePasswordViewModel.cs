/*
 * Dialog view model for changing the user's password: it collects the old, new and confirmation
 * passwords, validates them, and hands the request to whatever is attached to
 * RequestChangePassword. When it is constructed with credentials, the change is treated as
 * mandatory and the old password is prefilled from them. ChangePasswordAction shows a busy overlay
 * and raises the request. OnPasswordChangeSuccessful and HandleServerError then update the
 * messages and state the view shows. The window is shown and closed through the dispatcher
 * context, and IsClosedViaCode records how Close was called.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Waf.Applications;
using System.Windows.Input;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Controllers;
using MiviNor.Client.Infrastructure.View;
using MiviNor.Common;
using MiviNor.Common.Core;
using MiviNor.Enumerations.Constants;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.ViewModels
{
    [Export]
    public class ChangePasswordViewModel : ViewModel<IChangePasswordWindowView>, IDataErrorInfo
    {
        #region Fields

        /// <summary>
        /// Callback that receives the old and new password; it is the only route by which a change
        /// request leaves this class, and when it is null ChangePassword only shows the overlay.
        /// </summary>
        public Action<string, string> RequestChangePassword;
        private bool _isOverlayVisible;
        private SimpleCommand _changePasswordCommand;
        private string _oldPassword;
        private string _newPassword;
        private string _confirmNewPassword;
        private string _errorMessage;
        private readonly IDispatcherContext _dispatcherContext;
        private ICommand _closeCommand;
        private readonly bool _isPasswordChangeMandatory;
        private bool _isClosedViaCode;
        private string _successMessage;
        private bool _isPasswordChangeSuccessful;

        #endregion

        #region Constructors

        [ImportingConstructor]
        public ChangePasswordViewModel(IChangePasswordWindowView view, ICredentials credentials)
            : base(view)
        {
            ApplicationObjectsProvider.Instance.Get<IActivity>();
            _dispatcherContext = ApplicationObjectsProvider.Instance.Get<IDispatcherContext>();
            // A non-null credentials argument is the only thing that makes the change mandatory.
            _isPasswordChangeMandatory = credentials != null;
            if (credentials != null)
            {
                OldPassword = credentials.Password;
            }
        }
        #endregion
        #region Properties

        private void ShowWindow()
        {
            // Called directly before ShowWindow_, so nothing else reaches the dispatcher context
            // between this call and the ShowDialog invocation.
            _dispatcherContext.DoNotInvokeNextCall();
            ShowWindow_();
        }

        public ICommand CloseCommand
        {
            get { return _closeCommand ?? (_closeCommand = new DelegateCommand(Close)); }
        }

        public SimpleCommand ChangePasswordCommand
        {
            get
            {
                return _changePasswordCommand ?? (_changePasswordCommand = new SimpleCommand(ChangePasswordAction,
                    CanChangePassword));
            }
        }

        public string ErrorMessage
        {
            get { return _errorMessage; }
            set
            {
                _errorMessage = value;
                RaisePropertyChanged("ErrorMessage");
            }
        }

        public string SuccessMessage
        {
            get { return _successMessage; }
            set
            {
                _successMessage = value;
                RaisePropertyChanged("SuccessMessage");
            }
        }

        public bool IsOverlayVisible
        {
            get { return _isOverlayVisible; }
            set
            {
                _isOverlayVisible = value;
                RaisePropertyChanged("IsOverlayVisible");
            }
        }

        public string OldPassword
        {
            get { return _oldPassword; }
            set
            {
                _oldPassword = value;
                RaisePropertyChanged("OldPassword");
                // Each password setter raises CanExecuteChanged again, so the button state follows
                // CanChangePassword as the user types.
                ChangePasswordCommand.RaiseCanExecuteChanged();
            }
        }

        public string NewPassword
        {
            get { return _newPassword; }
            set
            {
                _newPassword = value;
                RaisePropertyChanged("NewPassword");
                // Notifying both fields makes the view read the validation indexer for each of
                // them, so the mismatch error appears and clears on both boxes together.
                RaisePropertyChanged("ConfirmNewPassword");
                ChangePasswordCommand.RaiseCanExecuteChanged();
            }
        }

        public string ConfirmNewPassword
        {
            get { return _confirmNewPassword; }
            set
            {
                _confirmNewPassword = value;
                RaisePropertyChanged("ConfirmNewPassword");
                RaisePropertyChanged("NewPassword");
                ChangePasswordCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// With allowEmpty false, both values must be non-blank and equal: "abc"/"abc" gives true,
        /// while "abc"/"abd" or ""/"" gives false. With allowEmpty true only equality counts, so
        /// two nulls give true.
        /// </summary>
        protected bool PasswordsMatch(bool allowEmpty)
        {
            return (allowEmpty || (!string.IsNullOrWhiteSpace(NewPassword) && !string.IsNullOrWhiteSpace(ConfirmNewPassword))) &&
                   NewPassword == ConfirmNewPassword;
        }

        #endregion

        #region IDataErrorInfo Implemetation

        public string this[string columnName]
        {
            get
            {
                if (columnName == "NewPassword" || columnName == "ConfirmNewPassword")
                {
                    // A mismatch is reported only once both boxes hold text, so a half-filled form
                    // shows no error.
                    if (!string.IsNullOrWhiteSpace(NewPassword) && !string.IsNullOrWhiteSpace(ConfirmNewPassword) &&
                        NewPassword != ConfirmNewPassword)
                    {
                        // Clears any server error so that only the mismatch message is shown;
                        // every read of the indexer also stores its result in Error.
                        ErrorMessage = null;
                        return Error = Common.ClientLocalizableResources.Resource.PasswordsDonotMatch;
                    }
                }

                return Error = null;
            }
        }

        public bool IsPasswordChangeMandatory
        {
            get { return _isPasswordChangeMandatory; }
        }

        public bool IsPasswordChangeSuccessful
        {
            get { return _isPasswordChangeSuccessful; }
            set
            {
                if (_isPasswordChangeSuccessful != value)
                {
                    _isPasswordChangeSuccessful = value;
                    RaisePropertyChanged("IsPasswordChangeSuccessful");
                }
            }
        }

        public string CloseButtonCaption
        {
            get
            {
                // The caption is computed from the field, so OnPasswordChangeSuccessful raises the
                // change for this property itself, because the IsPasswordChangeSuccessful setter
                // does not.
                if (!_isPasswordChangeSuccessful)
                    return Common.ClientLocalizableResources.Resource.Cancel;

                return Common.ClientLocalizableResources.Resource.Continue;
            }
        }

        public bool IsClosedViaCode
        {
            get { return _isClosedViaCode; }
        }

        public string Error { get; set; }
        #endregion

        #region Methods

        public void ShowModal()
        {
            ShowWindow();
        }

        public void Close(object isClosedViaCode)
        {
            // The view is closed first and the flag is set afterwards; a non-bool parameter, such
            // as null from a button without a CommandParameter, counts as not closed via code.
            _dispatcherContext.Invoke(() => ViewCore.Close());
            if (isClosedViaCode is bool)
            {
                _isClosedViaCode = (bool)isClosedViaCode;
            }
            else
            {
                _isClosedViaCode = false;
            }
        }

        public void ChangePasswordAction(object parameter)
        {
            ChangePassword(OldPassword, NewPassword);
        }

        public void OnPasswordChangeSuccessful()
        {
            // Empties the error, shows the success text and marks success, which switches the
            // close button caption from Cancel to Continue.
            ErrorMessage = string.Empty;
            SuccessMessage = Common.ClientLocalizableResources.Resource.PasswordChangeSuccessful;
            IsPasswordChangeSuccessful = true;
            RaisePropertyChanged("CloseButtonCaption");
        }

        private void ChangePassword(string oldPassword, string newPassword)
        {
            // Of the members here, only HandleServerError hides the overlay again.
            IsOverlayVisible = true;
            if (RequestChangePassword != null)
            {
                RequestChangePassword(oldPassword, newPassword);
            }
        }

        private void ShowWindow_()
        {
            _dispatcherContext.Invoke(() => ViewCore.ShowDialog());
        }
        #endregion

        #region Private Methods

        private bool CanChangePassword(object parameter)
        {
            // Enabled only when the old password is non-blank and the new passwords are non-blank
            // and match.
            return !string.IsNullOrWhiteSpace(OldPassword)
                && PasswordsMatch(false);
        }

        #endregion
        public void HandleServerError(string errorMessage)
        {
            // Hides the busy overlay and shows the message passed in, so the form can be edited
            // and submitted again.
            IsOverlayVisible = false;
            ErrorMessage = errorMessage;
        }
    }
}
