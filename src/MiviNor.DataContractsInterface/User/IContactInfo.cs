/*
 * A contact's id, e-mail address and registration flag.
 */
namespace MiviNor.DataContractsInterface.User
{
    public interface IContactInfo
    {
        long ContactId { get; }
        string EmailAddress { get; }
        bool IsRegistered { get; }
    }
}
