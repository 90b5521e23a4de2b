// Stands in for System.Windows.Controls.TextBlock of WPF (PresentationFramework) in the mobile flavour, where
// the grid helpers build column headers from text blocks: nothing is drawn, and a block set as a column header
// gives the header its text.
using Telerik.Windows.Controls;

namespace System.Windows.Controls
{
    public class TextBlock
    {
        public string Text { get; set; }

        public double MaxHeight { get; set; } = double.PositiveInfinity;

        public TextWrapping TextWrapping { get; set; }

        public Thickness Margin { get; set; }

        public static implicit operator GridViewColumnHeader(TextBlock textBlock)
        {
            return textBlock == null ? null : new GridViewColumnHeader { Content = textBlock.Text };
        }
    }
}
