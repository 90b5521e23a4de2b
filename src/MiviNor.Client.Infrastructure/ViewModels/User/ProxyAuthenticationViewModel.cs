/*
 * Exported dialog view model that asks for proxy credentials. The caller sets ProxyAddress and the
 * OnLogIn and OnCancelled delegates, then calls ShowWindow, which opens the view as a dialog on
 * the dispatcher. Log in passes the user name and password to OnLogIn and then closes the view.
 * Close calls OnCancelled and then closes it. Both delegates are called without null checks, so
 * they must be assigned before either command runs.
 */
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Controllers;
using MiviNor.Client.Infrastructure.View_Interfaces;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Common.Core;
using System;
using System.ComponentModel.Composition;
using System.Waf.Applications;
using System.Windows;
using System.Windows.Input;

namespace MiviNor.Client.Infrastructure.ViewModels.User
{
    [Export]
    public class ProxyAuthenticationViewModel : ViewModel<IProxyAuthView>
    {
        private ICommand _logInCommand;
        private ICommand _closeCommand;
        private string _userName;
        private string _password;
        /// <summary>
        /// Set by the caller; receives the user name and password, in that order.
        /// </summary>
        public Action<string, string> OnLogIn;
        public Action OnCancelled;

        private readonly IDispatcherContext _dispatcherContext;

        public ICommand LogInCommand
        {
            get { return _logInCommand ?? (_logInCommand = new SimpleCommand(LogInAction, CanLogIn)); }
        }

        public ICommand CloseCommand
        {
            // Closing is always allowed.
            get { return _closeCommand ?? (_closeCommand = new SimpleCommand(CloseAction, x => true)); }
        }

        public string UserName
        {
            get { return _userName; }
            set
            {
                _userName = value;
                RaisePropertyChanged("UserName");
            }
        }

        /// <summary>
        /// Rebuilt from ProxyAddress on each read. ProxyAddress raises no change notification, so
        /// it must be set before the view reads Message.
        /// </summary>
        public string Message
        {
            get
            {
                return string.Format(Resource.ProxyAuthRequired, ProxyAddress);
            }
        }

        public string ProxyAddress { get; set; }
        public string Password
        {
            get { return _password; }
            set
            {
                _password = value;
                RaisePropertyChanged("Password");
            }
        }
        [ImportingConstructor]
        public ProxyAuthenticationViewModel(IProxyAuthView view)
            : base(view)
        {
            // Taken from the global provider rather than injected.
            _dispatcherContext = ApplicationObjectsProvider.Instance.Get<IDispatcherContext>();
        }

        public void ShowWindow()
        {
            // Marshals onto the dispatcher so the view is shown on its thread, whichever thread
            // calls ShowWindow.
            _dispatcherContext.Invoke(new Action(() =>
            {
                ViewCore.ShowDialog();
            }));
        }

        public void LogInAction(object parameter)
        {
            // The callback runs before the window closes.
            OnLogIn(UserName, Password);
            Close();
        }

        public void CloseAction(object arg)
        {
            OnCancelled();
            Close();
        }

        public void Close()
        {
            _dispatcherContext.Invoke(new Action(() =>
            {
                ViewCore.Close();
            }));
        }

        private bool CanLogIn(object parameter)
        {
            // Both fields must be non-blank; whitespace-only input keeps login disabled.
            return (!string.IsNullOrWhiteSpace(UserName) && !string.IsNullOrWhiteSpace(Password));
        }
    }
}
