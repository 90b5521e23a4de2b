/*
 * A data contract for one quick-search node result, adding a serialized description and a
 * terminal-node flag to what DatabaseObject supplies.
 */
using System.Runtime.Serialization;

namespace MiviNor.DataContracts.QuickSearch;

[DataContract(Namespace = "MiviNor.DataContracts.QuickSearch")]
public class QuickSearchNodeResult : DatabaseObject, MiviNor.DataContractsInterface.QuickSearch.IQuickSearchNodeResult
{
    /// <inheritdoc />
    [DataMember]
    public string Description { get; set; }

    /// <inheritdoc />
    [DataMember]
    public bool IsTerminalNode { get; set; }
}
