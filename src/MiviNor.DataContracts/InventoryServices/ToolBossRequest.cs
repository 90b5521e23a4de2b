/*
 * Request contract naming a user inventory and its inventory system, with an auth token and a
 * query context. KnownType lets the serializer rebuild the QueryContextFields instance.
 */
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.InventoryServices;

namespace MiviNor.DataContracts.InventoryServices
{
    [DataContract(Namespace = "MiviNor.DataContracts.InventoryServices")]
    [KnownType(typeof(QueryContextFields))]
    public class ToolBossRequest : IToolBossRequest
    {
        [DataMember]
        public IQueryContextFields QueryContext { get; set; }
        [DataMember]
        public string AuthToken { get; set; }
        /// <summary>
        /// Non-nullable ints, so both ids arrive as 0 when left unset.
        /// </summary>
        [DataMember]
        public int InventorySystemId { get; set; }
        [DataMember]
        public int UserInventoryId { get; set; }
    }
}
