using System.Windows;

namespace MiviNor.Client.UI.Views.Job
{
    /// <summary>
    /// Interaction logic for ShoppingCartPopupWindow.xaml
    /// </summary>
    public partial class ShoppingCartPopupWindow
    {
        /// <summary>
        /// Builds the popup window declared in ShoppingCartPopupWindow.xaml; no other setup.
        /// </summary>
        public ShoppingCartPopupWindow()
        {
            InitializeComponent();
        }
    }
}
