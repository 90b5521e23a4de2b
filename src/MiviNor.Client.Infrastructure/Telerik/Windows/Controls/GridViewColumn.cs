using System.Windows;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// A grid column as data: its name, its cell template and a tag; nothing is drawn.
    /// </summary>
    public partial class GridViewColumn
    {
        public string UniqueName { get; set; }

        public object Tag { get; set; }

        public Style CellTemplate { get; set; }

        public bool IsVisible { get; set; } = true;
    }

    public class GridViewDataColumn : GridViewColumn
    {
    }
}
