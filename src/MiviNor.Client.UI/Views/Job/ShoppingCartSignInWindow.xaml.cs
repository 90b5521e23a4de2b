using System.Windows;

namespace MiviNor.Client.UI.Views.Job
{
    /// <summary>
    /// Interaction logic for ShoppingCartSignInWindow.xaml
    /// </summary>
    public partial class ShoppingCartSignInWindow
    {
        /// <summary>
        /// Builds the sign-in window declared in ShoppingCartSignInWindow.xaml; no other setup.
        /// </summary>
        public ShoppingCartSignInWindow()
        {
            InitializeComponent();
        }
    }
}
