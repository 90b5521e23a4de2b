using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Common.Helpers;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Common.Core;
using MiviNor.Common.Core.Helpers;
using MiviNor.Enumerations.Constants;
using System.Threading;
using System.Windows.Input;
namespace MiviNor.Client.Infrastructure.View_Models.User
{
    /// <summary>
    /// A class that represents the Impersonate User view model.
    /// </summary>
    public class ImpersonateUserViewModel : AsyncEnabledViewModel
    {
        #region Private variables

        /// <summary>
        /// The application context.
        /// </summary>
        private readonly IApplicationContext _context;

        /// <summary>
        /// The error message
        /// </summary>
        private string _errorMessage;

        /// <summary>
        /// The email
        /// </summary>
        private string _email;

        /// <summary>
        /// The impersonate user command
        /// </summary>
        private SimpleCommand _impersonateUserCommand;

        /// <summary>
        /// The cancel command
        /// </summary>
        private ICommand _cancelCommand;

        /// <summary>
        /// The password
        /// </summary>
        private string _password;

        #endregion

        #region Public properties

        /// <summary>
        /// Gets or sets the email.
        /// </summary>
        public string Email
        {
            get { return _email; }
            set
            {
                // Editing the e-mail clears any earlier error and re-evaluates whether the
                // impersonate command is enabled. This runs only when SetProperty reports that the
                // value actually changed.
                if (SetProperty(ref _email, value, () => Email))
                {
                    ErrorMessage = null;
                    ImpersonateUserCommand.RaiseCanExecuteChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the error message.
        /// </summary>
        public string ErrorMessage
        {
            get { return _errorMessage; }
            set { SetProperty(ref _errorMessage, value, () => ErrorMessage); }
        }

        /// <summary>
        /// Gets or sets the password.
        /// </summary>
        public string Password
        {
            get { return _password; }
            // Unlike Email, a password change does not raise CanExecuteChanged, so the command's
            // enabled state is refreshed only when Email changes.
            set { SetProperty(ref _password, value, () => Password); }
        }

        /// <summary>
        /// Gets the impersonate user command.
        /// </summary>
        public SimpleCommand ImpersonateUserCommand
        {
            // The command is created on first access, so the Email setter calling
            // RaiseCanExecuteChanged also builds it if needed.
            get { return _impersonateUserCommand ?? (_impersonateUserCommand = new SimpleCommand(OnImpersonateUser, CanImpersonateUser)); }
        }

        /// <summary>
        /// Gets the cancel command.
        /// </summary>
        public ICommand CancelCommand
        {
            get { return _cancelCommand ?? (_cancelCommand = new SimpleCommand(OnCancel)); }
        }

        #endregion                

        #region Constructor			

        /// <summary>
        /// Initializes a new instance of the <see cref="ImpersonateUserViewModel"/> class.
        /// </summary>
        /// <param name="context">The application context.</param>
        public ImpersonateUserViewModel(IApplicationContext context)
        {            
            _context = context;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Called when [cancel].
        /// </summary>
        /// <param name="obj">The object.</param>
        private void OnCancel(object obj)
        {
            var windowPopupService = _context.Get<IWindowPopupService>();
            if (windowPopupService != null) windowPopupService.CloseDialog(this);            
        }

        /// <summary>
        /// Determines whether this instance can impersonate user.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <returns>true if this instance [can impersonate user]; otherwise false.</returns>
        private bool CanImpersonateUser(object obj)
        {
            // Whitespace-only values count as empty, so an e-mail or password of just spaces keeps
            // the command disabled.
            return !Email.IsNullOrEmptyOrWhiteSpace() && !Password.IsNullOrEmptyOrWhiteSpace();
        }

        /// <summary>
        /// Called when [impersonate user].
        /// </summary>
        /// <param name="obj">The object.</param>
        private void OnImpersonateUser(object obj)
        {
            // A failed format check leaves the dialog open with ErrorMessage set, and no
            // background work is started.
            if (!ValidateEmail()) return;

            // The token source is local and never cancelled here; its token is passed so
            // ExecuteAsync can observe cancellation.
            var tokenSource = new CancellationTokenSource();
            ExecuteAsync(tokenSource.Token, () => _context.Get<IActivity>().UserAccountActions.StartImpersonateUser(Email, Password),
                                            (tok, res) =>
                                            {
                                                // Any result other than Success is shown using the
                                                // enum member's name, and the dialog stays open so
                                                // the user can retry.
                                                if (res != UserOperationResult.Success)
                                                {
                                                    ErrorMessage = res.ToString();
                                                    return;
                                                }

                                                // The dialog closes only after a successful switch.
                                                // If no popup service is registered, nothing is
                                                // closed.
                                                var windowPopupService = _context.Get<IWindowPopupService>();
                                                if (windowPopupService != null) windowPopupService.CloseDialog(this);
                                            },Resource.ImpersonatingTheUser, null);            
        }

        /// <summary>
        /// Validates the email.
        /// </summary>
        /// <returns>true if [is valid email]; otherwise, false.</returns>
        private bool ValidateEmail()
        {
            bool isValidValues = false;

            // A null or empty e-mail returns false without setting ErrorMessage, so the user sees
            // no message in that case.
            if (!string.IsNullOrEmpty(Email))
            {
                if (!ValidationsHandler.IsValidEmail(Email))
                {
                    ErrorMessage = Resource.InvalidEmailAddress;
                }
                else
                {
                    isValidValues = true;
                }
            }

            return isValidValues;
        }

        #endregion
    }
}
