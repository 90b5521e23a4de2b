using System.Windows.Controls;

namespace MiviNor.WPFControls
{
    /// <summary>
    /// Panel whose content the user expands and collapses; styled by Resources/CollapsiblePanel.xaml.
    /// </summary>
    public class CollapsiblePanel : Expander
    {
    }
}
