using System.Runtime.Serialization;

namespace MiviNor.DataContracts.UserAdmin
{
  /// <summary>
  /// Used in UserAdmin search result.
  /// </summary>
  [DataContract(Namespace = "MiviNor.DataContracts.UserAdmin")]
  public class UserInventorySystemInfo
  {
    [DataMember]
    public int InventorySystemId { get; set; }

    [DataMember]
    public string InventorySystemName { get; set; }

    [DataMember]
    public string InventorySystemDescription { get; set; }
  }
}
