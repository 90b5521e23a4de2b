using System.Runtime.Serialization;

using MiviNor.DataContractsInterface.eCommerce;
using MiviNor.Enumerations.Shop;

namespace MiviNor.DataContracts.eCommerce
{
  /// <summary>
  ///   Information about the origin of a particular OrderItem
  /// </summary>
  [DataContract(Namespace = "MiviNor.DataContracts.eCommerce")]
  public class OrderItemOriginInfo : IOrderItemOriginInfo
  {
    /// <summary>
    ///   Origin type of Order Item
    /// </summary>
    [DataMember]
    public ItemOriginType OriginType { get; set; }

    /// <summary>
    ///   Name of the item
    /// </summary>
    [DataMember]
    public string OriginName { get; set; }
  }
}
