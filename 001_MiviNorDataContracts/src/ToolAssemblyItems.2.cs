using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;

namespace MiviNor.DataContracts;

/// <summary>
/// Carries an assembly in two forms, the parent-child tree plus flat miscellaneous items. The
/// KnownType attributes are needed because both members are typed by interface, so the serializer
/// must be told the concrete classes.
/// </summary>
[DataContract(Namespace = "MiviNor.DataContracts")]
[KnownType(typeof(ToolItemTree))]
[KnownType(typeof(MiscItemInfo))]
public class ToolAssemblyItems : IToolAssemblyItems
{
    /// <summary>
    /// Represents list of tools that need to be assembled with the given tool. Through this contract the client can find out what other child items need to be assembled with their root item and in what way (ie. what kind of parent-child relationships exist between the selected items)
    /// </summary>
    [DataMember]
    public IToolItemTree ToolItemTree { get; set; }

    /// <summary>
    /// Represents assembly items that are returned regardless hierarchy. These items can be individually, or be included in multipacks, by request
    /// </summary>
    [DataMember]
    public IEnumerable<IMiscItemInfo> MiscItems { get; set; }
}
