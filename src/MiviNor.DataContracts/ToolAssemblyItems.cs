/*
 * Bundles a tool item tree with miscellaneous items; KnownType maps the interface-typed members to
 * ToolItemTree and MiscItemInfo so the serializer can rebuild them.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;

namespace MiviNor.DataContracts
{
    [DataContract(Namespace = "MiviNor.DataContracts")]
    [KnownType(typeof(ToolItemTree))]
    [KnownType(typeof(MiscItemInfo))]
    public class ToolAssemblyItems : IToolAssemblyItems
    {
        [DataMember]
        public IToolItemTree ToolItemTree { get; set; }

        [DataMember]
        public IEnumerable<IMiscItemInfo> MiscItems { get; set; }
    }
}
