/*
 * Data contract pairing a purchasing account type name with an account count and a last modified
 * time.
 */
namespace MiviNor.DataContracts.UserAdmin
{
    using System;
    using System.Runtime.Serialization;

    [DataContract(Namespace = "MiviNor.DataContracts.UserAdmin")]
    public class UserPurchasingAccountInfo
    {
        [DataMember]
        public string PurchasingAccountTypeName {get;set;}
        [DataMember]
        public DateTime LastModifiedUtc { get; set; }
        [DataMember]
        public int AccountCount {get;set;}
    }
}
