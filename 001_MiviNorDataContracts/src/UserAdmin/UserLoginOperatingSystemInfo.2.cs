using System;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts.UserAdmin
{
  /// <summary>
  /// Used in UserAdmin search result.
  /// </summary>
  [DataContract(Namespace = "MiviNor.DataContracts.UserAdmin")]
  public class UserLoginOperatingSystemInfo
  {
    [DataMember]
    public string OperatingSystem { get; set; }

    [DataMember]
    public int SuccessfulLoginCount { get; set; }

    /// <summary>
    /// This time is in UTC, unlike the Pst login times elsewhere in the search result.
    /// </summary>
    [DataMember]
    public DateTime LastLoginUtc { get; set; }
  }
}
