/*
 * Request data for changing a user's email address: the new address, a password and a language id.
 */
using System.Runtime.Serialization;

using MiviNor.DataContractsInterface.User;

using MiviNor.Enumerations.Oav;

namespace MiviNor.DataContracts.User
{
    [DataContract(Namespace = "MiviNor.DataContracts.User")]
    public class EmailAddressChange : IEmailAddressChange
    {
        [DataMember] public LanguageId LanguageId { get; set; }
        [DataMember] public string NewEmailAddress { get; set; }
        [DataMember] public string Password { get; set; }
    }
}
