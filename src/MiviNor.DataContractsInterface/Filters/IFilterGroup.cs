/*
 * A named group of filters over type T; only IsExpanded can be set through this interface.
 */
using System.Collections.Generic;

namespace MiviNor.DataContractsInterface.Filters
{
    public interface IFilterGroup<T>
    {
        string GroupName { get; }
        bool IsExpanded { get; set; }
        IList<IFilterInformation<T>> Filters { get; }
    }
}
