/*
 * Input for changing a user's e-mail address: the new address, a password and a language.
 */
using MiviNor.Enumerations.Oav;

namespace MiviNor.DataContractsInterface.User
{
    public interface IEmailAddressChange
    {
        LanguageId LanguageId { get; }
        string NewEmailAddress { get; }
        string Password { get; }
    }
}
