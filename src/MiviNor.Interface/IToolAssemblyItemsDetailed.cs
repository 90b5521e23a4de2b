/*
 * Extends tool assembly items with property values used as the header for tree-node child details.
 */
using System.Collections.Generic;
using MiviNor.DataContractsInterface;

namespace MiviNor.Interface
{
    public interface IToolAssemblyItemsDetailed : IToolAssemblyItems
    {
        IEnumerable<IObjectPropertyValue> TreeNodeChildDetailHeader { get; }
    }
}
