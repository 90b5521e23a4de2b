/*
 * Data contract of four strings for a workgroup entry: the workgroup's name and company, and a
 * user status name with its description.
 */
namespace MiviNor.DataContracts.UserAdmin
{
    using System.Runtime.Serialization;

    [DataContract(Namespace = "MiviNor.DataContracts.UserAdmin")]
    public class UserWorkgroupInfo
    {
        [DataMember]
        public string WorkgroupName { get; set; }
        [DataMember]
        public string WorkgroupCompanyName {get;set;}
        [DataMember]
        public string WorkgroupUserStatusName {get;set;}
        [DataMember]
        public string WorkgroupUserStatusDescription {get;set;}
    }
}
