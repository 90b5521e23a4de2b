using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using Pub = MiviNor.Enumerations.Pub;

namespace MiviNor.Interface
{
    /// <summary>
    /// Encapsulates parameters for a replacement item query.
    /// </summary>
    public interface IReplacementItemSourceInfo : IHistoryPage
    {
        /// <summary>
        /// Gets or sets the assembly tool item to be replaced.
        /// </summary>
        /// <value>The assembly tool item id.</value>
        IItemInfo AssemblyToolItemId { get; set; }

        /// <summary>
        /// Gets or sets the filters to apply to the replacement item query.
        /// </summary>
        /// <value>The filters.</value>
        IGroupedFilters Filters { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to limit the replacement item query to see-throughs.
        /// </summary>
        /// <value><c>true</c> to limit the query to see-throughs; otherwise, <c>false</c>.</value>
        bool LimitQueryStringToSeeThroughs { get; set; }

        /// <summary>
        /// Gets or sets the assembly tool item group.
        /// </summary>
        /// <value>The assem tool item group.</value>
        Pub.AssemblyItemGroup AssemblyItemGroup { get; set; }

        /// <summary>
        /// Gets or sets the assembly tool item side.
        /// </summary>
        /// <value>The assembly tool item side.</value>
        AssemblyToolItemSide AssemblyToolItemSide { get; set; }

        /// <summary>
        /// Gets or sets the assembly tool item id of the item to use in place of the assembly tool item.
        /// </summary>
        /// <value>The assembly tool item id.</value>
        IItemInfo ReplacingAssemblyToolItemId { get; set; }

        /// <summary>
        /// Gets or sets the filter merge mode.
        /// </summary>
        /// <value>The filter merge mode.</value>
        FilterMergeMode FilterMergeMode { get; set; }

        /// <summary>
        /// Gets or sets the assembly tool item’s port.
        /// </summary>
        /// <value>The assembly tool item port.</value>
        short AssemblyToolItemPort { get; set; }
    }
}
