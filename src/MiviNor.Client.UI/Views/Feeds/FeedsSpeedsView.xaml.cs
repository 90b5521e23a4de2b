/*
 * Dialog window that takes the application's main window as its owner when one exists, and on
 * closing notifies the data view model of its container DataContext.
 */
using MiviNor.Client.Infrastructure.View_Models.Feeds;
using System;
using System.Windows;

namespace MiviNor.Client.UI.Views.Feeds
{
    /// <summary>
    /// Interaction logic for FeedsSpeedsView.xaml
    /// </summary>
    public partial class FeedsSpeedsView : Window
    {
        public FeedsSpeedsView()
        {
            this.InitializeComponent();
            // Owner is set only when a main window exists; otherwise the dialog stays unowned.
            if (Application.Current.MainWindow != null)
            {
                this.Owner = Application.Current.MainWindow;
            }
            this.Closed += this.FeedsSpeedsViewClosed;
        }

        void FeedsSpeedsViewClosed(object sender, EventArgs e)
        {
            // A null DataContext or one of any other type is ignored when the window closes.
            if (this.DataContext is FeedsSpeedContainerViewModel)
            {
                (this.DataContext as FeedsSpeedContainerViewModel).DataViewModel.OnFeedsAndSpeedsCloseDialog();
            }
        }
    }
}
