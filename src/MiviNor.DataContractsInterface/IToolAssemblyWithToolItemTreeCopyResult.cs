using System.Collections.Generic;

namespace MiviNor.DataContractsInterface
{
    /// <summary>
    ///     The result of a copying a tool assembly along with its child tool items
    /// </summary>
    public interface IToolAssemblyWithToolItemTreeCopyResult
    {
        /// <summary>
        ///     A map of old to new tool item ids that were created as a result of the copy operations
        /// </summary>
        Dictionary<long, long> OldToNewToolItemIdMap { get; }

        /// <summary>
        ///     The copied tool assembly
        /// </summary>
        IToolAssemblyInfo ToolAssemblyInfo { get; }
    }
}
