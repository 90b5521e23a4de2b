namespace MiviNor.Client.UI.Views.Order
{
    /// <summary>
    /// Interaction logic for AccountSelectionView.xaml
    /// </summary>
    public partial class AccountSelectionView
    {
        public AccountSelectionView()
        {
            // Loads the XAML that defines the return button.
            InitializeComponent();
        }
    }
}
