/*
 * Availability at one location and database. The constructor fills the quantities, location,
 * database and days of supply, which have private setters, while Quantity can still be set
 * publicly.
 */
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.InventoryServices;

namespace MiviNor.DataContracts.InventoryServices
{
    [DataContract(Namespace = "MiviNor.DataContracts.InventoryServices")]
    public class LocalAvailability : ILocalAvailability
    {
        [DataMember]
        public int NewQuantity { get; private set; }
        [DataMember]
        public int UsedQuantity { get; private set; }
        [DataMember]
        public string Location { get; private set; }
        [DataMember]
        public string Database { get; private set; }
        [DataMember]
        public int DaysSupply { get; private set; }

        /// <summary>
        /// The data contract serializer skips this constructor when deserializing and assigns the
        /// private setters directly.
        /// </summary>
        public LocalAvailability(string database, int newQuantity, int usedQuantity, string location, int daysSupply)
        {
            Database = database;
            NewQuantity = newQuantity;
            UsedQuantity = usedQuantity;
            Location = location;
            DaysSupply = daysSupply;
        }
        /// <summary>
        /// The constructor leaves this unset, so it stays null until a caller assigns it.
        /// </summary>
        [DataMember] public int? Quantity { get; set; }
    }
}
