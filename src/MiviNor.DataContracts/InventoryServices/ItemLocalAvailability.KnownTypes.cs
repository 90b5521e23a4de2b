using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.InventoryServices;

namespace MiviNor.DataContracts.InventoryServices
{
    [KnownType(typeof(InventoryItemInfo))]
    public partial class ItemLocalAvailability
    {
    }
}
