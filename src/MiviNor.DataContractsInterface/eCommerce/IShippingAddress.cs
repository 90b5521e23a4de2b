/*
 * Shipping address held entirely as strings, with state and country given both as names and as
 * codes; IAddressInfo instead nests state and country objects.
 */
namespace MiviNor.DataContractsInterface.eCommerce 
{
    public interface IShippingAddress
    {
        string ShippingAddressId { get; }
        string Name { get; }
        string HouseNo { get; }
        string Street { get; }
        string Street2 { get; }
        string City { get; }
        string State { get; }
        string ZipCode { get; }
        string Country { get; }
        string PhoneNumber { get; }
        string FaxNumber { get; }
        string Email { get; }
        string StateCode { get; }
        string CountryCode { get; }
    }
}
