/*
 * A WPF window exported through MEF as the send-job view, with a fresh instance per import, whose
 * explicit interface members forward data context, modal display, hiding and closing to the base
 * Window so callers work only through the view interface.
 */
using MiviNor.Client.Infrastructure.View_Interfaces.Job;
using System.ComponentModel.Composition;
using System.Waf.Applications;
using System.Windows;
using System.Windows.Controls;
using MessageBox = System.Windows.MessageBox;
using MiviNor.WPFControls.Controls;

namespace MiviNor.Client.UI.Views.Job
{
    [Export(typeof(ISendJobWindowView))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class SendJobWindow : Window, ISendJobWindowView
    {
        public SendJobWindow()
        {
            InitializeComponent();

            // The owner is assigned only when a visible main window exists, because WPF throws if
            // the owner has never been shown.
            if (Application.Current != null && Application.Current.MainWindow != null && Application.Current.MainWindow.IsVisible)
                this.Owner = Application.Current.MainWindow;
        }

        #region ISendJobWindowView Members

        object IView.DataContext
        {
            get { return DataContext; }
            set { DataContext = value; }
        }

        bool? ISendJobWindowView.ShowDialog()
        {
            return ShowDialog();
        }

        void ISendJobWindowView.Hide()
        {
            Hide();
        }

        void ISendJobWindowView.Close()
        {
            Close();
        }

        #endregion
    }
}
