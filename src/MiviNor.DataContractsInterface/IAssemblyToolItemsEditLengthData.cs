/*
 * Maps each tool item id to whether its length may be edited.
 */
using System.Collections.Generic;

namespace MiviNor.DataContractsInterface
{
    public interface IAssemblyToolItemsEditLengthData
    {
        Dictionary<long, bool> ToolItemEditableLength { get; set; }
    }
}
