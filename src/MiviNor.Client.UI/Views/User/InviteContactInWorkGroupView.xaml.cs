/*
 * WPF window for inviting a contact to a work group, exported through MEF as
 * IInviteContactInWorkGroupView, and the NonShared policy gives each import its own instance. The
 * constructor builds the XAML content, then attaches the window to the application's main window
 * where possible. Explicit interface members forward ShowDialog, Hide and Close to the Window base
 * class.
 */
using MiviNor.Client.Infrastructure.View;
using System.ComponentModel.Composition;
using System.Windows;

namespace MiviNor.Client.UI.Views.User
{
    /// <summary>
    /// Представление для окна приглашения контакта в рабочую группу
    /// </summary>
    [Export(typeof(IInviteContactInWorkGroupView))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class InviteContactInWorkGroupView : Window, IInviteContactInWorkGroupView
    {
        public InviteContactInWorkGroupView()
        {
            InitializeComponent();

            // If there is no current application or no main window yet, the window is left without
            // an owner.
            if (Application.Current == null || Application.Current.MainWindow == null)
                return;

            // The owner is set only for a visible main window, because WPF throws when the Owner
            // is a window that has never been shown.
            if (Application.Current.MainWindow.IsVisible)
                this.Owner = Application.Current.MainWindow;
        }

        #region IInviteContactInWorkGroupView methods

        /// <summary>
        /// Returns the Window dialog result, which is null unless DialogResult was set before
        /// closing.
        /// </summary>
        bool? IInviteContactInWorkGroupView.ShowDialog()
        {
            return ShowDialog();
        }

        void IInviteContactInWorkGroupView.Hide()
        {
            Hide();
        }
        
        void IInviteContactInWorkGroupView.Close()
        {
            Close();
        }

        #endregion
    }
}
