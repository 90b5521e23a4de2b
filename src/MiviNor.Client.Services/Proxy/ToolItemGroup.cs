/*
 * A plain data holder implementing IToolItemGroup. Every member is a public get-and-set
 * auto-property with no logic, so Tools, Filters and BestFitObjectIds stay null until a caller
 * assigns them.
 */
using System.Collections.Generic;

using MiviNor.Client.Serializable.Api;
using MiviNor.Interface;

namespace MiviNor.Client.Services.Proxy
{
    public class ToolItemGroup : IToolItemGroup
    {
        #region Implementation Of IToolItemGroup

        public int Id { get; set; }
        public string Name { get; set; }
        public short SubId { get; set; }
        public IList<ItemBase> Tools { get; set; }

        #endregion

        #region Implementation of IGroupedFilters

        public IGroupedFilters Filters { get; set; }
        public List<long> BestFitObjectIds { get; set; }

        #endregion
    }
}
