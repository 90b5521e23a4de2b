/*
 * Maps each object id to its list of preferred locations.
 */
using System.Collections.Generic;

namespace MiviNor.DataContractsInterface
{
    public interface IPreferredItems
    {
        Dictionary<long, List<IPreferredItemLocation>> ObjectIdToLocations { get; }
    }
}
