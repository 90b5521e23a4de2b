/*
 * WPF sign-in window, exported through MEF as ISignInWindowView, with a new instance per import.
 * The constructor builds the XAML content, sets the visible main window as owner and offsets
 * itself from it by a quarter of that window's size. It then picks the initial focus from the
 * stored previous login email. This step is skipped when there is no application or main window.
 * Hide, Close and ShowDialog on the interface forward to the Window base.
 */
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Input;
using MiviNor.Client.Infrastructure;
using MiviNor.Client.Infrastructure.View;
using AppSettings = MiviNor.Client.Infrastructure.AppSettings;
using MiviNor.WPFControls;

namespace MiviNor.Client.UI.Views.User
{
    /// <summary>
    /// Представление для окна авторизации пользователя
    /// </summary>
    [Export(typeof(ISignInWindowView))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class SignInWindow : Window, ISignInWindowView
    {
        public SignInWindow()
        {
            this.InitializeComponent();

            if (Application.Current == null || Application.Current.MainWindow == null)
                return;

            // WPF throws if the owner window has never been shown, so a hidden main window is not
            // used as owner.
            if (Application.Current.MainWindow.IsVisible)
                this.Owner = Application.Current.MainWindow;

            // Example: a main window at Left 0 and Width 1200 places this window at Left 300.
            this.Left = Application.Current.MainWindow.Left + Application.Current.MainWindow.Width / 4;
            this.Top = Application.Current.MainWindow.Top + Application.Current.MainWindow.Height / 4;

            //на форме авторизации фокусируемый элемент - EmailTextBox или PasswordTextBox (если ранее авторизация по почте успешно происходила)
            if (string.IsNullOrEmpty(AppSettings.UserSettings.PreviousLoginEmail))
                FocusManager.SetFocusedElement(this, EmailTextBox);
            else
                FocusManager.SetFocusedElement(this, PasswordTextBox);
        }
        #region ISignInWindowView methods

        /// <summary>
        /// The result is null unless the window set DialogResult before it closed.
        /// </summary>
        bool? ISignInWindowView.ShowDialog()
        {
            return ShowDialog();
        }

        void ISignInWindowView.Hide()
        {
            Hide();
        }

        void ISignInWindowView.Close()
        {
            Close();
        }

        #endregion
    }
}
