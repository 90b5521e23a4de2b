/*
 * Hosts a quote e-mail view model in a dialog window, turning the model's cancel and OK requests
 * into a false or true DialogResult and then closing the window.
 */
using System.Windows;

using MiviNor.Client.Infrastructure.View_Models.Order;

namespace MiviNor.Client.UI.Views.Order
{
    /// <summary>
    /// Interaction logic for QuoteEmailView.xaml
    /// </summary>
    public partial class QuoteEmailView : Window
    {
        // Overloaded constructor
        public QuoteEmailView(QuoteEmailViewModel viewModel) : this()
        {
            viewModel.CancelRequested += delegate {
                DialogResult =false;
                // Close the Window
                this.Close();

            };

            viewModel.OkRequested += delegate {
                DialogResult = true;
                // Close the Window
                this.Close();

            };

            DataContext = viewModel;
        }

        // Default constructor
        public QuoteEmailView()
        {
            InitializeComponent();
            // Both constructors run this, so every instance is owned by the application's main
            // window.
            Owner = Application.Current.MainWindow;
        }
    }
}
