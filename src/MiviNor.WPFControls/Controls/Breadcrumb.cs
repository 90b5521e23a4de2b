using System.Windows.Controls;

namespace MiviNor.WPFControls
{
    /// <summary>
    /// Row of the pages visited, one item each; AdvancedTextTrimConverter trims the items' text to its width.
    /// </summary>
    public class Breadcrumb : ItemsControl
    {
    }
}
