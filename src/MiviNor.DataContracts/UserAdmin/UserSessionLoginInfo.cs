/*
 * Data contract summarizing sessions: a 30-day session count plus last login and registration
 * times, both DateTime values whose Kind sets their wire form.
 */
namespace MiviNor.DataContracts.UserAdmin
{
    using System;
    using System.Runtime.Serialization;

    [DataContract(Namespace = "MiviNor.DataContracts.UserAdmin")]
    public class UserSessionLoginInfo
    {
        [DataMember]
        public int NumSessionsLast30Days {get;set;}
        [DataMember]
        public DateTime LastLoginPst { get; set; }
        [DataMember]
        public DateTime RegisteredPst {get;set;}
    }
}
