using System;
using System.ComponentModel.Composition;
using System.Waf.Applications;
using System.Windows.Input;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Controllers;
using MiviNor.Client.Infrastructure.View;
using MiviNor.Common.Core;
using MiviNor.Common.Helpers;
using MiviNor.DataContractsInterface.User;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.ViewModels
{
    /// <summary>
    /// View model for the sign-in dialog. It is itself the credentials handed to RequestSignIn. A
    /// user who has just registered is passed in so that the dialog opens with that e-mail;
    /// otherwise the last e-mail that signed in is shown.
    /// </summary>
    [Export]
    public class SignInViewModel : ViewModel<ISignInWindowView>, ICredentials
    {
        #region Fields

        /// <summary>Called with the credentials and the redirect-to-home flag.</summary>
        public Action<ICredentials, bool> RequestSignIn;
        private readonly IActivity _activity;
        private readonly IDispatcherContext _dispatcherContext;
        private readonly IUser _newUser;
        private SimpleCommand _signInCommand;
        private ICommand _signUpForAnAccountCommand;
        private ICommand _forgotPasswordCommand;
        private string _userName;
        private string _password;
        private string _errorMessage;
        private bool _isOverlayVisible;

        #endregion

        [ImportingConstructor]
        public SignInViewModel(ISignInWindowView view, IUser newUser = null)
            : base(view)
        {
            _activity = ApplicationObjectsProvider.Instance.Get<IActivity>();
            _dispatcherContext = ApplicationObjectsProvider.Instance.Get<IDispatcherContext>();
            // True by default: any close not routed through Close() counts as the user's.
            IsDialogClosedManually = true;
            _newUser = newUser;
            UserName = newUser?.Info?.EmailAddress ?? AppSettings.UserSettings.PreviousLoginEmail;
        }

        #region Properties

        /// <summary>Run by the view when the window has closed.</summary>
        public ICommand ClosedCommand { get; set; }

        public SimpleCommand SignInCommand
        {
            get { return _signInCommand ?? (_signInCommand = new SimpleCommand(SignInAction, CanSignIn)); }
        }

        public ICommand SignUpForAnAccountCommand
        {
            get { return _signUpForAnAccountCommand ?? (_signUpForAnAccountCommand = new SimpleCommand(o => SwitchTo(() => _activity.UserAccountActions.CreateNewAccount()))); }
        }

        public ICommand ForgotPasswordCommand
        {
            get { return _forgotPasswordCommand ?? (_forgotPasswordCommand = new SimpleCommand(o => SwitchTo(() => _activity.UserAccountActions.ResetPassword(UserName, _newUser)))); }
        }

        public bool IsDialogClosedManually { get; set; }

        public string UserName
        {
            get { return _userName; }
            set
            {
                _userName = value;
                RaisePropertyChanged("UserName");
                SignInCommand.RaiseCanExecuteChanged();
            }
        }

        public string Password
        {
            get { return _password; }
            set
            {
                _password = value;
                RaisePropertyChanged("Password");
                SignInCommand.RaiseCanExecuteChanged();
            }
        }

        public bool RememberMe { get; set; }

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

        #endregion

        #region ICredentials

        string ICredentials.FirstName => null;
        string ICredentials.LastName => null;
        bool ICredentials.IsRegistering => false;
        long? ICredentials.UpgradingFromUserId => null;
        string ICredentials.CompanyName => null;
        string ICredentials.JobTitle => null;
        IIndustryInfo ICredentials.Industry => null;
        IAddressInfo ICredentials.PrimaryAddress => null;
        bool ICredentials.OptInToEmailMarketing => false;

        #endregion

        #region Methods

        public void ShowWindow()
        {
            // Must stay directly before the Invoke it applies to.
            _dispatcherContext.DoNotInvokeNextCall();
            _dispatcherContext.Invoke(() => ViewCore.ShowDialog());
        }

        public void Close()
        {
            // The flag is false only while the view closes, so ClosedCommand does not treat a close
            // by code as the user giving up.
            IsDialogClosedManually = false;
            _dispatcherContext.Invoke(() => ViewCore.Close());
            IsDialogClosedManually = true;
        }

        /// <summary>Hides the overlay so the user can correct the input and retry.</summary>
        public void HandleAuthenticationError(string errorMessage)
        {
            IsOverlayVisible = false;
            ErrorMessage = errorMessage;
        }

        private bool CanSignIn(object parameter)
        {
            return ValidationsHandler.IsValidEmail(UserName) && !string.IsNullOrEmpty(Password);
        }

        private void SignInAction(object parameter)
        {
            IsOverlayVisible = true;
            RequestSignIn?.Invoke(this, true);
        }

        /// <summary>Closes this dialog and opens the other one in its place.</summary>
        private void SwitchTo(Action openOther)
        {
            Close();
            openOther();
        }

        #endregion
    }
}
