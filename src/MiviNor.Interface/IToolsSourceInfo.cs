/*
 * A catalog source that lists tool items, either node-based or items-list-based, with filters,
 * brand and imagery. IToolAssembly.CurrentToolsSourceInfo exposes the active one. The list is
 * read-only and can only be swapped in whole through UpdateToolItemList.
 */
using System.Collections.Generic;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;

namespace MiviNor.Interface
{
    /// <summary>
    ///     For the details about the Interface information see the <see cref="ISourceInfo" />
    /// </summary>
    public interface IToolsSourceInfo : ISourceInfo
    {
        IEnumerable<IToolItemInfoExtended> ToolItemsList { get; }
        bool IsForCustomToolSearch { get; set; }
        /// <summary>
        /// Settable, so callers can replace the filters applied to this source.
        /// </summary>
        IGroupedFilters FilterList { get; set; }
        bool CanEditFilters { get; }
        bool IsNodeBased { get; }
        bool IsItemsListBased { get; }
        string ArtworkImageName { get; }
        /// <summary>
        /// Maps each image type to the list of image names for that type.
        /// </summary>
        Dictionary<NodeImageType, IList<string>> ImageTypeToNameDictionary { get; }
        string ImageName { get; }
        /// <summary>
        /// Together with FromToolItemPort, this nullable pair records the tool item and port a
        /// search started from; null means no starting item.
        /// </summary>
        long? FromToolItemId { get; set; }
        short? FromToolItemPort { get; set; }
        Brand Brand { get; }
        string SecondaryName { get; }

        void UpdateToolItemList(List<IToolItemInfoExtended> listToolItemInfoExtended);
    }
}
