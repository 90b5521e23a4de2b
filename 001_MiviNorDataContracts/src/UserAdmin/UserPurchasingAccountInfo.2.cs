using System;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts.UserAdmin
{
  /// <summary>
  /// Used in UserAdmin search result - count of purchasing accounts per purchasing account type.
  /// </summary>
  [DataContract(Namespace = "MiviNor.DataContracts.UserAdmin")]
  public class UserPurchasingAccountInfo
  {
    [DataMember]
    public string PurchasingAccountTypeName { get; set; }

    /// <summary>
    /// The count is grouped per account type name, so one row exists for each type.
    /// </summary>
    [DataMember]
    public DateTime LastModifiedUtc { get; set; }

    [DataMember]
    public int AccountCount { get; set; }
  }
}
