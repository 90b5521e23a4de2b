using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;

namespace MiviNor.DataContracts;

/// <summary>
/// Describes one assembly as flat lists joined by id pairs rather than nested objects. KnownType
/// entries let the interface-typed collections serialize.
/// </summary>
[DataContract(Namespace = "MiviNor.DataContracts")]
[KnownType(typeof(ToolItemIdPair))]
[KnownType(typeof(ToolItemInfo))]
public class ToolItemTree : IToolItemTree
{
    /// <summary>
    /// Explicit Order fixes element sequence on the wire; renumbering changes the contract for
    /// existing clients.
    /// </summary>
    [DataMember(Order = 1)]
    public long MachineSideToolItemId { get; set; }

    [DataMember(Order = 2)]
    public IEnumerable<long> WorkpieceSideToolItemIds { get; set; }
        
    [DataMember(Order = 3)]
    public IEnumerable<IToolItemIdPair> MachineToWorkpiece { get; set; }

    [DataMember(Order = 4)]
    public IEnumerable<IToolItemInfo> ToolItems { get; set; }
}
