/*
 * Result of an import. It reports three lists of integer ids (added, updated and skipped) and two
 * dictionaries that map an integer key to lists of InventoryLineItemField values.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.InventoryServices;
using MiviNor.Enumerations.Constants;

namespace MiviNor.DataContracts.InventoryServices
{
    [DataContract(Namespace = "MiviNor.DataContracts.InventoryServices")]
    [KnownType(typeof(InventoryItemInfo))]
    public class ImportInventoryItemsResult : IImportInventoryItemsResult
    {
        [DataMember]
        public List<int> Added { get; set; }
        [DataMember]
        public List<int> Updated { get; set; }
        [DataMember]
        public List<int> Skipped { get; set; }
        /// <summary>
        /// Keys are ints and each value is a list of fields. DataContractSerializer writes
        /// dictionaries as collections of key/value pairs.
        /// </summary>
        [DataMember]
        public Dictionary<int, List<InventoryLineItemField>> MissingData { get; set; }
        [DataMember]
        public Dictionary<int, List<InventoryLineItemField>> IncorrectData { get; set; }
    }
}
