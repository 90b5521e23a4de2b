/*
 * Gives the search text box both logical and keyboard focus once the view has loaded, so the user
 * can type a query at once without clicking into it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace MiviNor.Client.UI.Views
{
    /// <summary>
    /// Interaction logic for QuickSearchView.xaml
    /// </summary>
    public partial class QuickSearchView : UserControl
    {
        public QuickSearchView()
        {
            InitializeComponent();
            Loaded += QuickSearchViewLoaded;
        }

        private void QuickSearchViewLoaded(object sender, RoutedEventArgs e)
        {
            SearchTextBox.Focus();
            Keyboard.Focus(SearchTextBox);
        }
    }
}
