/*
 * History page exposing quick-search product and node lists as enumerables.
 */
using System.Collections.Generic;

namespace MiviNor.Interface
{
    public interface IQuickSearchSourceInfo : IHistoryPage
    {
        IEnumerable<IQuickSearchProductInfo> ProductList { get; }
        IEnumerable<IQuickSearchNodeInfo> NodeList { get; }
    }
}
