/*
 * Adds a serialized DisplayInWorkshop flag to InventoryItemInfoBase, and an unset flag arrives as
 * false.
 */
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.InventoryServices;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.User;

namespace MiviNor.DataContracts.InventoryServices
{
    public partial class InventoryItemInfoBase
    {
        [DataMember]
        public bool DisplayInWorkshop { get; set; }
    }
}
