/*
 * WPF window for proxy authentication, exported through MEF as IProxyAuthView with a new instance
 * per import. The constructor takes the visible main window as owner and offsets itself from that
 * window's top-left corner. ShowDialog and Close on the interface forward to the Window base.
 */
using System.ComponentModel.Composition;
using System.Windows;
using MiviNor.Client.Infrastructure.View_Interfaces;

namespace MiviNor.Client.UI.Views.User
{
    /// <summary>
    /// Представление для окна прокси авторизации
    /// </summary>
    [Export(typeof(IProxyAuthView))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class ProxyAuthView : Window, IProxyAuthView
    {
        public ProxyAuthView()
        {
            InitializeComponent();

            if (Application.Current == null || Application.Current.MainWindow == null)
                return;

            // WPF rejects an owner window that has never been shown, so a hidden main window is
            // skipped.
            if (Application.Current.MainWindow.IsVisible)
                this.Owner = Application.Current.MainWindow;

            // Placement runs even when no owner was set. Example: with a main window at Left 100
            // and Width 800, this window opens at Left 300, a quarter of the width in.
            this.Left = Application.Current.MainWindow.Left + Application.Current.MainWindow.Width/4;
            this.Top = Application.Current.MainWindow.Top + Application.Current.MainWindow.Height/4;
        }

        #region IProxyAuthView methods

        bool? IProxyAuthView.ShowDialog()
        {
            return ShowDialog();
        }

        void IProxyAuthView.Close()
        {
            Close();
        }
        #endregion
    }
}
