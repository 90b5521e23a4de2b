/*
 * Data contract for a client app private label record: application type, label, compatibility
 * version, description and last login time, all strings except the time.
 */
namespace MiviNor.DataContracts.UserAdmin
{
    using System;
    using System.Runtime.Serialization;

    [DataContract(Namespace = "MiviNor.DataContracts.UserAdmin")]
    public class UserClientAppPrivateLabelInfo
    {
        [DataMember]
        public string ApplicationType {get;set;}
        [DataMember]
        public string ClientAppPrivateLabel {get;set;}
        [DataMember]
        public string CompatibilityVersion {get;set;}
        [DataMember]
        public string ClientAppPrivateLabelDescription {get;set;}
        /// <summary>
        /// DataContractSerializer writes a DateTime according to its Kind, so the value's Kind
        /// decides how it appears on the wire, whatever this name says.
        /// </summary>
        [DataMember]
        public DateTime LastLoginPst {get;set;}
    }
}
