/*
 * Delegate that passes a ranked tool item together with the source info and grouped filters of its
 * parent nodes.
 */
using MiviNor.Client.Infrastructure.View_Models.Items;
using MiviNor.Client.Infrastructure.View_Models.Search;
using MiviNor.Interface.ProductTree;

namespace MiviNor.Client.Infrastructure.View_Models.Items
{
    public delegate void RankedToolItemViewModelEventHandler(RankedToolItemViewModel toolItem, IToolsSourceInfoAndGroupedFilters parentNodesInfo);
}
