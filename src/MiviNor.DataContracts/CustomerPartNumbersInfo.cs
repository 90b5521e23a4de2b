/*
 * Carries a part number together with its inventory part numbers, held both as a list and as one
 * display string.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;

namespace MiviNor.DataContracts
{
    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class CustomerPartNumbersInfo : ICustomerPartNumbersInfo
    {
        [DataMember]
        public string McPartNumber { get; set; }

        [DataMember]
        public List<string> InventoryPartNumbers { get; set; }

        /// <summary>
        /// Kept separately and not derived from the list here, so the two can disagree.
        /// </summary>
        [DataMember]
        public string InventoryPartNumbersForDisplayOnly { get; set; }
    }
}
