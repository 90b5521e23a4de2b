namespace MiviNor.Client.UI.Views.Order
{
    /// <summary>
    /// Interaction logic for CheckoutMethodCollectionView.xaml
    /// </summary>
    public partial class CheckoutMethodCollectionView
    {
        public CheckoutMethodCollectionView()
        {
            // Loads the XAML that defines the return button.
            InitializeComponent();
        }
    }
}
