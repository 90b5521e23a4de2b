using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.Filters;

namespace MiviNor.DataContracts
{
    [KnownType(typeof(MiviNor.DataContracts.Filters.GroupedFiltersInformation))]
    public partial class ItemsInformation
    {
    }
}
