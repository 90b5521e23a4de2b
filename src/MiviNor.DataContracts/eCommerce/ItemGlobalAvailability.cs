/*
 * Data contract describing one item's availability, keyed by object id and brand, with an order
 * number and a set of availability entries.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

using MiviNor.DataContractsInterface.eCommerce;
using MiviNor.Enumerations.Enum;

namespace MiviNor.DataContracts.eCommerce
{
  [DataContract(Namespace = "MiviNor.DataContracts.eCommerce")]
  [KnownType(typeof(GlobalAvailability))]
  public class ItemGlobalAvailability : IItemGlobalAvailability
  {
    #region Public Members

    [DataMember]
    public long ObjectId { get; set; }

    [DataMember]
    public Brand Brand { get; set; }

    [DataMember]
    public string OrderNumber { get; set; }

    /// <summary>
    /// Typed by interface, so the KnownType entry above lets the data contract serializer handle
    /// GlobalAvailability elements in this collection.
    /// </summary>
    [DataMember]
    public IEnumerable<IGlobalAvailability> GlobalAvailabilities { get; set; }

    #endregion Public Members

  }
}
