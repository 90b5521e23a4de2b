using System.Windows;

namespace MiviNor.Client.UI.Views.Job
{
    /// <summary>
    /// Interaction logic for ShoppingCartView.xaml
    /// </summary>
    public partial class ShoppingCartView
    {
        /// <summary>
        /// Builds the cart view declared in ShoppingCartView.xaml; no other setup.
        /// </summary>
        public ShoppingCartView()
        {
            InitializeComponent();
        }
    }
}
