/*
 * Extends ZalveRoInventoryRequest with a query context and, per Brand, lists of object ids and
 * order numbers. KnownType lets the serializer resolve QueryContextFields behind the interface
 * member.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.InventoryServices;
using MiviNor.Enumerations.Enum;

namespace MiviNor.DataContracts.InventoryServices
{
    [DataContract(Namespace = "MiviNor.DataContracts.InventoryServices")]
    [KnownType(typeof(QueryContextFields))]
    public class McInventoryRequest : ZalveRoInventoryRequest
    {
        [DataMember]
        public IQueryContextFields QueryContext { get; set; }
        /// <summary>
        /// Keyed by Brand, so each brand holds at most one list.
        /// </summary>
        [DataMember]
        public Dictionary<Brand, List<long>> ObjectIdsPerBrand { get; set; }
        [DataMember]
        public Dictionary<Brand, List<string>> OrderNumbersPerBrand { get; set; }
    }
}
