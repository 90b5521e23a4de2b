using System.Runtime.Serialization;

namespace MiviNor.DataContracts.UserAdmin
{
  /// <summary>
  /// Used in UserAdmin search result.
  /// </summary>
  [DataContract(Namespace = "MiviNor.DataContracts.UserAdmin")]
  public class UserOrderInfo
  {
    /// <summary>
    /// These counts cover a 30-day window. The distributor and direct totals may not add up to the
    /// total.
    /// </summary>
    [DataMember]
    public int TotalOrders30Days { get; set; }

    [DataMember]
    public int TotalDistributorOrders30Days { get; set; }
    
    [DataMember]
    public int TotalDirectOrders30Days { get; set; }
  }
}
