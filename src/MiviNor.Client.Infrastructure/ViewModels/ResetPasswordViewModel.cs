/*
 * Dialog view model for requesting a password reset by e-mail: EmailMeAction shows a busy overlay
 * and passes the entered address, together with the user given at construction, to the
 * RequestResetPassword callback. The e-mail command is enabled only for an address that
 * ValidationsHandler accepts. IsDialogClosedManually tells a close made in code through Close
 * apart from one made by the user through EscCloseCommand or the window itself. Only a close by
 * the user sends the user back to sign-in when ClosedCommand runs. HandleServerError hides the
 * overlay and shows a server message.
 */
using System.ComponentModel.Composition;
using MiviNor.Common.Helpers;
using System.Waf.Applications;
using System.Windows.Input;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Controllers;
using MiviNor.Client.Infrastructure.View;
using MiviNor.Common.Core;
using MiviNor.Common.Core.Helpers;

namespace MiviNor.Client.Infrastructure.ViewModels
{
    [Export]
    public class ResetPasswordViewModel : ViewModel<IResetPasswordWindowView>
    {
        #region Fields

        public System.Action<string, Interface.IUser> RequestResetPassword;
        private bool _isOverlayVisible;
        private ICommand _emailMeCommand;
        private string _email;
        private readonly IActivity _activity;
        private ICommand _closedCommand;
        private string _errorMessage;
        private readonly IDispatcherContext _dispatcherContext;
        private readonly Interface.IUser _user;

        #endregion

        #region Constructors

        [ImportingConstructor]
        public ResetPasswordViewModel(IResetPasswordWindowView view, MiviNor.Interface.IUser user = null)
            : base(view)
        {
            _activity = ApplicationObjectsProvider.Instance.Get<IActivity>();
            _dispatcherContext = ApplicationObjectsProvider.Instance.Get<IDispatcherContext>();
            
            // Starts true, so any close not made through Close counts as a manual one.
            IsDialogClosedManually = true;
            _user = user;
        }

        #endregion

        private void ShowWindow()
        {
            _dispatcherContext.DoNotInvokeNextCall();
            ShowWindow_();
        }

        #region Properties

        public ICommand EscCloseCommand
        {
            // Creates a new command on every read and closes without clearing
            // IsDialogClosedManually, so closing with Esc leads to the sign-in in ViewClosed.
            get { return new SimpleCommand(o => _dispatcherContext.Invoke(() => ViewCore.Close()));}
        }

        public ICommand ClosedCommand
        {
          get { return _closedCommand ?? (_closedCommand = new DelegateCommand(ViewClosed));}
        }
        public ICommand EmailMeCommand
        {
            get { return _emailMeCommand ?? (_emailMeCommand = new SimpleCommand(EmailMeAction, CanEmailMe)); }
        }

        #endregion

        public string ErrorMessage
        {
            get { return _errorMessage; }
            set
            {
                _errorMessage = value;
                RaisePropertyChanged("ErrorMessage");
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

        public string Email
        {
            get { return _email; }
            set
            {
                _email = value;
                RaisePropertyChanged("Email");
            }
        }
       
        #region Methods

        public void ShowModal()
        {
            ShowWindow();
        }

        public void Close()
        {
            // The flag is false only for the length of this close, so a ViewClosed that runs
            // during it skips the sign-in; it is true again for the next close.
            IsDialogClosedManually = false;
            _dispatcherContext.Invoke(() => ViewCore.Close());
            IsDialogClosedManually = true;
        }

        public void EmailMeAction(object parameter)
        {
            ResetPassword(Email);
        }

        public bool IsDialogClosedManually { get; set; }

        private void ShowWindow_()
        {
            _dispatcherContext.Invoke(() =>
                                          {
                                              ViewCore.ShowDialog();
                                          });
        }
        #endregion

        #region Implementation

        private void ViewClosed()
        {
            if (IsDialogClosedManually)
            {
                // A manual close starts the sign-in again.
                _activity.UserAccountActions.SignIn(true, null, null);
            }
        }

        private bool CanEmailMe(object parameter)
        {
            return ValidationsHandler.IsValidEmail(Email);
        }

        private void ResetPassword(object parameter)
        {
            IsOverlayVisible = true;
            if (RequestResetPassword != null)
            {
                // The parameter is cast with as, so a non-string value reaches the callback as
                // null; _user may be null, since null is its constructor default.
                RequestResetPassword(parameter as string, _user);
            }
        }

        public void HandleServerError(string errorMessage)
        {
            IsOverlayVisible = false;
            // Hides the overlay raised by ResetPassword and shows the message passed in.
            ErrorMessage = errorMessage;
        }

        #endregion
    }
}
