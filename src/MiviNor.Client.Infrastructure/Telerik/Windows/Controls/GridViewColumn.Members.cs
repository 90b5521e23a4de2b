using System.Windows;
using System.Windows.Data;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Stand-in for the Telerik grid column members the mobile code reads to build spreadsheets.
    /// </summary>
    public partial class GridViewColumn
    {
        public GridViewColumnHeader Header { get; set; }

        public string ToolTip { get; set; }

        public Binding DataMemberBinding { get; set; }

        public TextAlignment TextAlignment { get; set; }

        public TextAlignment HeaderTextAlignment { get; set; }

        public bool IsSortable { get; set; } = true;

        public bool IsFilterable { get; set; } = true;

        public Style CellStyle { get; set; }

        public Style HeaderCellStyle { get; set; }
    }

    /// <summary>
    /// Stand-in for the Telerik check-box selection column; it carries no data of its own, and its
    /// callers walk it among the data columns.
    /// </summary>
    public class GridViewSelectColumn : GridViewDataColumn
    {
    }
}
