using System.Collections.Generic;
using System.Runtime.Serialization;

using MiviNor.DataContracts.InventoryServices;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Shop;

namespace MiviNor.DataContracts.eCommerce
{
  /// <summary>
  ///   Object to carry all data needed to add items to an order
  /// </summary>
  [DataContract(Namespace = "MiviNor.DataContracts")]
  public class AddItemsToOrderContext
  {
    /// <summary>
    ///   Order Id from database
    /// </summary>
    [DataMember]
    public long OrderId { get; set; }

    /// <summary>
    ///   Origin Type of item being added
    /// </summary>
    [DataMember]
    public ItemOriginType OriginType { get; set; }

    /// <summary>
    ///   List of ToolItem Ids
    /// </summary>
    [DataMember]
    public List<long> ToolItemIds { get; set; }

    /// <summary>
    ///   List of MiscItem Ids
    /// </summary>
    [DataMember]
    public List<long> MiscItemIds { get; set; }

    /// <summary>
    ///   List of SparePart Object Ids
    /// </summary>
    [DataMember]
    public Dictionary<Brand, List<long>> SparePartObjectIds { get; set; }

    /// <summary>
    ///   List of Product Object Ids
    /// </summary>
    [DataMember]
    public Dictionary<Brand, List<long>> ProductObjectIds { get; set; }

    [DataMember]
    public List<AddItemByIdContext> ToolItems { get; set; }

    [DataMember]
    public List<AddItemByIdContext> MiscItems { get; set; }

    [DataMember]
    public List<AddItemByIdContext> SpareParts { get; set; }

    [DataMember]
    public List<AddItemByIdContext> Products { get; set; }

    [DataMember]
    public List<InventoryItemInfo> InventoryItems { get; set; }

    /// <summary>
    ///   Common query context fields
    /// </summary>
    [DataMember]
    public QueryContextFields QueryContextFields { get; set; }
  }
}
