/*
 * A user's postal address with names, company and contact numbers, typed by address type; unlike
 * IShippingAddress, state or region and country are nested objects rather than plain strings.
 */
using MiviNor.Enumerations.User;
namespace MiviNor.DataContractsInterface.User
{
    public interface IAddressInfo
    {
        long Id { get; }
        AddressType AddressType { get; }
        string FirstName { get; }
        string LastName { get; }
        string CompanyName { get; }
        string CompanyType { get; }
        string StreetAddress { get; }
        string City { get; }
        IStateRegionInfo StateRegion { get; }
        ICountryInfo Country { get; }
        string Zip { get; }
        string PhoneNumber { get; }
        string FaxNumber { get; }        
    }
}
