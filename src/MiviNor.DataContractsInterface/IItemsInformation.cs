/*
 * A list of parent-child objects with best-fit ids, grouped filter info, and a default image name.
 */
using System.Collections.Generic;
using MiviNor.DataContractsInterface.Filters;

namespace MiviNor.DataContractsInterface
{
    public interface IItemsInformation
    {
        List<IParentChildObject> Items { get; set; }
        List<long> BestFitObjectIds { get; set; }
        IGroupedFiltersInformation GroupedFiltersInformation { get; set; }
        string DefaultImageName { get; set; }
    }
}
