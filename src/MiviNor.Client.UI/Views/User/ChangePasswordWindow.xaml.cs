/*
 * A WPF dialog exported through MEF as IChangePasswordWindowView, created fresh for each import.
 * The constructor positions it relative to the main window, and the explicit interface members
 * forward to Window's own ShowDialog and Close.
 */
using System.ComponentModel.Composition;
using System.Windows;
using MiviNor.Client.Infrastructure.View;

namespace MiviNor.Client.UI.Views.User
{
    [Export(typeof(IChangePasswordWindowView))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class ChangePasswordWindow : Window, IChangePasswordWindowView
    {
        public ChangePasswordWindow()
        {
            this.InitializeComponent();

			// Without a running Application or main window, the dialog keeps its default position
			// and has no owner.
			if (Application.Current == null || Application.Current.MainWindow == null)
			{
				return;
			}

			if (Application.Current.MainWindow.IsVisible)
			{
				this.Owner = Application.Current.MainWindow;
			}
			// The offset is applied even when the owner was not set; a main window at Left 100,
			// Width 800 puts this at 300.
			this.Left = (Application.Current.MainWindow.Left + Application.Current.MainWindow.Width / 4);
			this.Top = (Application.Current.MainWindow.Top + Application.Current.MainWindow.Height / 4);
		}

		bool? IChangePasswordWindowView.ShowDialog()
        {
            return this.ShowDialog();
        }
        void IChangePasswordWindowView.Close()
        {
            this.Close();
        }
    }
}
