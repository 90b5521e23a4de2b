namespace MiviNor.Client.UI.Views.Order
{
    /// <summary>
    /// Interaction logic for ProceedToCheckoutView.xaml
    /// </summary>
    public partial class ProceedToCheckoutView
    {
        public ProceedToCheckoutView()
        {
            // Loads an empty grid.
            InitializeComponent();
        }
    }
}
