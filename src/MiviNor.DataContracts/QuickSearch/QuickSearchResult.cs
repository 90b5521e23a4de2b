/*
 * Splits quick-search hits into node results and product results. Both lists are interface-typed,
 * so the two KnownType entries tell the serializer which concrete classes may appear in them.
 */
using System.Collections.Generic;

using System.Runtime.Serialization;

using MiviNor.DataContractsInterface.QuickSearch;

namespace MiviNor.DataContracts.QuickSearch
{
    [DataContract(Namespace = "MiviNor.DataContracts.QuickSearch")]
    [KnownType(typeof(QuickSearchNodeResult))]
    [KnownType(typeof(QuickSearchProductResult))]
    public class QuickSearchResult : IQuickSearchResult
    {
        [DataMember] public IList<IQuickSearchNodeResult> Nodes { get; set; }
        [DataMember] public IList<IQuickSearchProductResult> Products { get; set; }
    }
}
