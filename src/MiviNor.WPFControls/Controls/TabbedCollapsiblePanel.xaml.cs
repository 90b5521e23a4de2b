/*
 * Constructs the control by loading its markup, which creates the Expander and TabControl that the
 * other partial part drives.
 */
using System.Windows.Controls;

namespace MiviNor.WPFControls.Controls
{
    /// <summary>
    /// Interaction logic for TabbedCollapsiblePanel.xaml
    /// </summary>
    public partial class TabbedCollapsiblePanel : UserControl
    {
        public TabbedCollapsiblePanel()
        {
            InitializeComponent();
        }
    }
}
