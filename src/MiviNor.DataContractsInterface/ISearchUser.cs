/*
 * Exposes a user's contact, company and postal details as read-only values. IndustryId is
 * nullable, so a user may have no industry set.
 */
namespace MiviNor.DataContractsInterface
{
    public interface ISearchUser
    {
        string UserEmail { get; }
        string FirstName { get; }
        string LastName { get; }
        string CompanyName { get; }
        string JobTitle { get; }
        string StreetAddress { get; }
        string City { get; }
        string Country { get; }
        string StateRegion { get; }
        string Zip { get; }
        string PhoneNumber { get; }
        short? IndustryId { get; }
    }
}
