/*
 * WPF window for resetting a password, exported through MEF as IResetPasswordWindowView with one
 * instance per import. The constructor builds the XAML content, sets the visible main window as
 * owner and offsets the window from it. A focus handler selects all the text in the text box that
 * raised the event. ShowDialog and Close on the interface forward to Window.
 */
using MiviNor.Client.Infrastructure.View;
using System;
using System.ComponentModel.Composition;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace MiviNor.Client.UI.Views.User
{
    /// <summary>
    /// Представление для окна сброса пароля
    /// </summary>
    [Export(typeof(IResetPasswordWindowView))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class ResetPasswordWindow : Window, IResetPasswordWindowView
    {
        public ResetPasswordWindow()
        {
            this.InitializeComponent();

            if (Application.Current == null || Application.Current.MainWindow == null)
                return;

            // An owner that has never been shown makes WPF throw, so only a visible main window is
            // used.
            if (Application.Current.MainWindow.IsVisible)
                this.Owner = Application.Current.MainWindow;

            // The offset is a quarter of the main window's size: a main window at Top 50 with
            // Height 600 puts this window at Top 200.
            this.Left = Application.Current.MainWindow.Left + Application.Current.MainWindow.Width / 4;
            this.Top = Application.Current.MainWindow.Top + Application.Current.MainWindow.Height / 4;
        }

        /// <summary>
        /// Обработчик события получения фокуса текстовым полем адреса электронной почты.
        /// </summary>
        private void TextBoxSelectAllText(object sender, RoutedEventArgs e)
        {
            // The selection waits about 100 ms on a pool thread before it runs, so it happens
            // after the focus event has been handled.
            Task.Factory.StartNew(() =>
            {
                System.Threading.Thread.Sleep(100);
                // SelectAll must run on the UI thread, so it goes through the dispatcher. The cast
                // assumes the handler is attached only to TextBox controls; any other sender
                // throws.
                Application.Current.Dispatcher.BeginInvoke(new Action(() => ((TextBox)sender).SelectAll()));
            });
        }

        #region IResetPasswordWindowView methods

        bool? IResetPasswordWindowView.ShowDialog()
        {
            return ShowDialog();
        }

        void IResetPasswordWindowView.Close()
        {
            Close();
        }

        #endregion
    }
}
