using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts.UserAdmin
{
  /// <summary>
  /// Every list in this overview may be null or empty when a category has no data.
  /// </summary>
  [DataContract(Namespace = "MiviNor.DataContracts.UserAdmin")]
  public class UserAdminDataOverviewInfo
  {
    [DataMember]
    public UserSessionLoginInfo UserSessionLoginInfo { get; set; }

    [DataMember]
    public List<UserWorkgroupInfo> UserWorkgroupInfos { get; set; }

    [DataMember]
    public List<UserClientAppPrivateLabelInfo> UserClientAppPrivateLabelInfos { get; set; }

    [DataMember]
    public List<UserLoginOperatingSystemInfo> UserLoginOperatingSystemInfos { get; set; }

    [DataMember]
    public List<UserInventorySystemInfo> UserInventorySystemInfos { get; set; }
    
    [DataMember]
    public List<UserPurchasingAccountInfo> UserPurchasingAccountInfos { get; set; }

    [DataMember]
    public List<UserOrderInfo> UserOrderInfos { get; set; }
  }
}
