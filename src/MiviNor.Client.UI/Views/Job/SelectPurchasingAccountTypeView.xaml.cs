/*
 * Turns text typed into the account combo box into a guest purchasing account when no existing
 * account is selected. On each text change, non-blank text with no selection shows the password
 * input and sets a guest account named by that text. If a guest account is already selected, its
 * name follows the text.
 */
using MiviNor.Client.Infrastructure.View_Models.Order;
using MiviNor.Client.Infrastructure.View_Models.User;
using System.Windows;
using System.Windows.Controls;

namespace MiviNor.Client.UI.Views.Job
{
    /// <summary>
    /// Interaction logic for SelectPurchasingAccountTypeView.xaml
    /// </summary>
    public partial class SelectPurchasingAccountTypeView
    {
        public SelectPurchasingAccountTypeView()
        {
            InitializeComponent();
        }       

        private void ComboBoxTextChanged(object sender, TextChangedEventArgs e)
        {
            SelectPurchasingAccountTypeViewModel viewModel = DataContext as SelectPurchasingAccountTypeViewModel;
            ComboBox comboBox = sender as ComboBox;
            if (comboBox == null || viewModel == null)
            {
                return;
            }
            // Blank or whitespace text with nothing selected changes nothing.
            if(!string.IsNullOrWhiteSpace(comboBox.Text) && viewModel.SelectedPurchasingAccount == null)
            {
                viewModel.ShowPasswordInput();
                viewModel.SetGuestPurchasingAccount(comboBox.Text);
            } else if (viewModel.SelectedPurchasingAccount is GuestPurchasingAccountViewModel)
            {
                // Later edits rename the existing guest account instead of creating another one; a
                // selected non-guest account ignores the typed text.
                GuestPurchasingAccountViewModel selectedPurchasingAccount = (GuestPurchasingAccountViewModel)viewModel.SelectedPurchasingAccount;
                selectedPurchasingAccount.AccountName = comboBox.Text;
            }            
        }
    }
}
