namespace MiviNor.Client.UI.Views.Order
{
    /// <summary>
    /// Interaction logic for AddItemToOtherOrdersView.xaml
    /// </summary>
    public partial class AddItemToOtherOrdersView
    {
        public AddItemToOtherOrdersView()
        {
            // Builds the window from its XAML. The named buttons exist only after this call, and
            // each action appears twice, as a top pair and a Bottom_ pair.
            InitializeComponent();
        }
    }
}
