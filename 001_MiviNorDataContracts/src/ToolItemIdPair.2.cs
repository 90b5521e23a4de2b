using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;

namespace MiviNor.DataContracts;

[DataContract(Namespace = "MiviNor.DataContracts")]
public class ToolItemIdPair : IToolItemIdPair
{
    /// <summary>
    /// Each pair is one edge of the assembly tree, keyed by tool item Id values.
    /// </summary>
    [DataMember(Order = 1)]
    public long ParentId { get; set; }

    [DataMember(Order = 2)]
    public long ChildId { get; set; }
}
