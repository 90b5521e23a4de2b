using Telerik.Windows.Controls;

namespace MiviNor.Client.UI.Helpers
{
    /// <summary>
    /// Tool advisor result column of the mobile flavour; it carries the width and resizing the
    /// result grid sets, which the spreadsheet built from the grid does not use.
    /// </summary>
    public class AdvancedRadTreeListViewDataColumn : GridViewDataColumn
    {
        public GridViewLength Width { get; set; }

        public bool IsResizable { get; set; } = true;
    }
}
