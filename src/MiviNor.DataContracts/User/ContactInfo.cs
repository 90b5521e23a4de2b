/*
 * Serializable summary of one contact: its id, email address and registration flag.
 */
using System.Runtime.Serialization;

using MiviNor.DataContractsInterface.User;

namespace MiviNor.DataContracts.User
{
    [DataContract(Namespace = "MiviNor.DataContracts.User")]
    public class ContactInfo : IContactInfo
    {
        [DataMember] public long ContactId { get; set; }
        [DataMember] public string EmailAddress { get; set; }
        [DataMember] public bool IsRegistered { get; set; }
    }
}
