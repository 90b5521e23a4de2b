/*
 * A group of tool items, with their grouped filters and the object ids of the best-fit items.
 */
using MiviNor.Client.Serializable.Api;
using MiviNor.Interface;
using System.Collections.Generic;

namespace MiviNor.Client.Services.Proxy
{
    public interface IToolItemGroup
    {
        List<long> BestFitObjectIds { get; set; }
        IGroupedFilters Filters { get; set; }
        IList<ItemBase> Tools { get; set; }
    }
}
