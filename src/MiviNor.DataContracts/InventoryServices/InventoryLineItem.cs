/*
 * One imported row held as raw text fields plus its line number. ImportInventoryItemsRequest sends
 * a list of these.
 */
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.InventoryServices;

namespace MiviNor.DataContracts.InventoryServices
{
    [DataContract(Namespace = "MiviNor.DataContracts.InventoryServices")]
    public class InventoryLineItem:IInventoryLineItem
    {
        [DataMember]
        public int LineNumber { get; set; }
        [DataMember]
        public string Manufacturer { get; set; }
        [DataMember]
        public string ManufacturerPartNumber { get; set; }
        [DataMember]
        public string CustomerPartNumber { get; set; }
        /// <summary>
        /// Quantity is a string, so non-numeric text can arrive and must be parsed by whoever reads
        /// it.
        /// </summary>
        [DataMember]
        public string Quantity { get; set; }
    }
}
