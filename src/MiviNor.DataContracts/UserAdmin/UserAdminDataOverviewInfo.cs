/*
 * Data contract gathering one user's admin overview. It has a single UserSessionLoginInfo, plus
 * lists of workgroup, client app private label, operating system login, inventory system,
 * purchasing account and order records. UserFound holds it as OverviewInfo, so it travels inside
 * that contract.
 */
namespace MiviNor.DataContracts.UserAdmin
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract(Namespace = "MiviNor.DataContracts.UserAdmin")]
    public class UserAdminDataOverviewInfo
    {
        [DataMember]
        public UserSessionLoginInfo UserSessionLoginInfo { get; set; }
        [DataMember]
        public List<UserWorkgroupInfo> UserWorkgroupInfos {get;set;}
        [DataMember]
        public List<UserClientAppPrivateLabelInfo> UserClientAppPrivateLabelInfos {get;set;}
        [DataMember]
        public List<UserLoginOperatingSystemInfo> UserLoginOperatingSystemInfos {get;set;}
        [DataMember]
        public List<UserInventorySystemInfo> UserInventorySystemInfos {get;set;}
        [DataMember]
        public List<UserPurchasingAccountInfo> UserPurchasingAccountInfos {get;set;}
        [DataMember]
        public List<UserOrderInfo> UserOrderInfos {get;set;}
    }
}
