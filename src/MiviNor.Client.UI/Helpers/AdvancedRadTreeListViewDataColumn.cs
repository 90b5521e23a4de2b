/*
 * Grid data column that swaps the default column filter for a hierarchy filter descriptor over
 * result item view models, given this column.
 */
using MiviNor.Client.Infrastructure.View_Models.Machining;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace MiviNor.Client.UI.Helpers
{
    public class AdvancedRadTreeListViewDataColumn : GridViewDataColumn
    {
        public override IColumnFilterDescriptor CreateColumnFilterDescriptor()
        {
            return new HierachyColumnFilterDescriptor<ResultItemViewModel>(this);
        }
    }
}
