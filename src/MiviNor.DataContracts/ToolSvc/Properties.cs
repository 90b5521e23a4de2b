/*
 * Data contract for an item id with Headers and Values string lists, serialized alphabetically
 * because no Order is set.
 */
namespace MiviNor.DataContracts.ToolSvc
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class Properties
    {
        [DataMember]
        public long ItemId { get; set; }
        [DataMember]
        public List<string> Headers { get; set; }
        [DataMember]
        public List<string> Values { get; set; }
    }
}
