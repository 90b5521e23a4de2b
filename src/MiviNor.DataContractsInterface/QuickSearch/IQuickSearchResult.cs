/*
 * Splits a quick search answer into matching nodes and matching products, each in its own list.
 */
using System.Collections.Generic;

namespace MiviNor.DataContractsInterface.QuickSearch
{
    public interface IQuickSearchResult
    {
        IList<IQuickSearchNodeResult> Nodes { get; }
        IList<IQuickSearchProductResult> Products { get; }
    }
}
