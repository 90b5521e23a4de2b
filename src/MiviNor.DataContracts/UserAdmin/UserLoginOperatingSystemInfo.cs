/*
 * Data contract pairing an operating system name with a successful login count and a last login
 * time.
 */
namespace MiviNor.DataContracts.UserAdmin
{
    using System;
    using System.Runtime.Serialization;

    [DataContract(Namespace = "MiviNor.DataContracts.UserAdmin")]
    public class UserLoginOperatingSystemInfo
    {
        [DataMember]
        public string OperatingSystem {get;set;}
        [DataMember]
        public int SuccessfulLoginCount {get;set;}
        /// <summary>
        /// The value's Kind, not this name, decides whether the serializer marks it as UTC.
        /// </summary>
        [DataMember]
        public DateTime LastLoginUtc {get;set;}
    }
}
