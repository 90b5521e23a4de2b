/*
 * Shows a customer search view model in a dialog: the view-model constructor runs the default one
 * to load the XAML and set the owner, then maps OK and cancel to a true or false DialogResult.
 */
using System.Windows;
using MiviNor.Client.Infrastructure.View_Models.Order;
namespace MiviNor.Client.UI.Views.Order
{
    /// <summary>
    /// Interaction logic for SearchCustomers.xaml
    /// </summary>
    public partial class SearchCustomers : Window
    {
        // (Default) Constructor
        public SearchCustomers()
        {
            InitializeComponent();
            Owner = Application.Current.MainWindow;
            
        }

        // Parameterized Overloaded Constructor
        public SearchCustomers(SoltetorSearchViewModel viewModel) : this()
        {
            // Setting DialogResult throws unless the window was opened with ShowDialog.
            viewModel.OkRequested += delegate {
                DialogResult = true;
                // Close the Window
                this.Close();

            };

            viewModel.CancelRequested += delegate {
                DialogResult = false;
                // Close the Window
                this.Close();

            };
            this.DataContext = viewModel;
        }


    }
}
