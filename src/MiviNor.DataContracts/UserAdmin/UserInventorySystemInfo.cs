/*
 * Data contract for an inventory system entry in a user's overview: an integer id with name and
 * description strings.
 */
namespace MiviNor.DataContracts.UserAdmin
{
    using System.Runtime.Serialization;

    [DataContract(Namespace = "MiviNor.DataContracts.UserAdmin")]
    public class UserInventorySystemInfo
    {
        [DataMember]
        public int InventorySystemId {get;set;}
        [DataMember]
        public string InventorySystemName { get; set; }
        [DataMember]
        public string InventorySystemDescription { get; set; }
    }
}
