/*
 * Maps each tool item id to the list of its spare parts; the KnownType attribute lets
 * ToolProductSparePart instances fill the interface-typed lists.
 */
using MiviNor.DataContractsInterface;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts
{
    [KnownType(typeof(ToolProductSparePart))]
    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class ToolProductSpareParts : IToolProductSpareParts
    {
        [DataMember]
        public Dictionary<long, List<IToolProductSparePart>> ToolItemSpareParts { get; set; }
    }
}
