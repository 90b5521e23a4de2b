using System.Runtime.Serialization;

namespace MiviNor.DataContracts.UserAdmin
{
  /// <summary>
  /// Used in UserAdmin search result.
  /// </summary>
  [DataContract(Namespace = "MiviNor.DataContracts.UserAdmin")]
  public class UserWorkgroupInfo
  {
    [DataMember]
    public string WorkgroupName { get; set; }

    [DataMember]
    public string WorkgroupCompanyName { get; set; }

    [DataMember]
    public string WorkgroupUserStatusName { get; set; }

    [DataMember]
    public string WorkgroupUserStatusDescription { get; set; }
  }
}
