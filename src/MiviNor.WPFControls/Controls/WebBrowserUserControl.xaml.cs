/*
 * Builds the browser, buttons and panel from markup for the other partial part's handlers.
 */
using System.Windows.Controls;

namespace MiviNor.WPFControls.Controls
{
    public partial class WebBrowserUserControl : UserControl
    {
        public WebBrowserUserControl()
        {
            InitializeComponent();
        }
    }
}
