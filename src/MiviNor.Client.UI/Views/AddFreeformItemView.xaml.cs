/*
 * Dialog window for adding a freeform item: it is owned by the application's main window and
 * closes itself when its view model raises OkRequested or CancelRequested.
 */
using MiviNor.Client.Infrastructure.View_Models.Order;
using System.Windows;

namespace MiviNor.Client.UI.Views
{
    /// <summary>
    /// Interaction logic for AddFreeformItemView.xaml
    /// </summary>
    public partial class AddFreeformItemView : Window
    {
        public AddFreeformItemView()
        {
            InitializeComponent();
            this.Owner = Application.Current.MainWindow;
        }

        public AddFreeformItemView(AddFreeformItemViewModel viewModel)
            : this()
        {
            // The dialog result is set before closing so that ShowDialog returns true for OK and
            // false for cancel to whoever opened the dialog.
            viewModel.CancelRequested += ((o, e) =>
            {
                DialogResult = false;
                Close();
            });
            viewModel.OkRequested += ((o, e) =>
            {
                DialogResult = true;
                Close();
            });

            DataContext = viewModel;
        }
    }
}
