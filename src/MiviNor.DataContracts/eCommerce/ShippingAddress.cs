/*
 * Holds one shipping destination as a data contract: fourteen string properties, each marked
 * DataMember so the serializer writes and reads it. It is filled either through the full
 * constructor or by setting properties on an empty instance.
 */
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.eCommerce;

namespace MiviNor.DataContracts.eCommerce
{
    /// <summary>
    /// The contract namespace is part of the serialized names, so changing it breaks exchange with
    /// peers still using the old one.
    /// </summary>
    [DataContract(Namespace = "MiviNor.DataContracts.eCommerce")]
    public class ShippingAddress : IShippingAddress
    {
        /// <summary>
        /// Leaves every property null, for object initializers or callers that set fields one by
        /// one.
        /// </summary>
        public ShippingAddress()
        {
        }

        /// <summary>
        /// Parameter order differs from property order (name is last, after the state and country
        /// codes), and all parameters are strings, so a swapped argument compiles without error.
        /// </summary>
        public ShippingAddress(string shippingAddressId, string houseNo, string street, string street2, string city, string state,
            string zipCode, string country, string phoneNumber, string faxNumber, string email, string stateCode, string countryCode, string name)
        {
            ShippingAddressId = shippingAddressId;
            HouseNo = houseNo;
            Street = street;
            Street2 = street2;
            City = city;
            State = state;
            ZipCode = zipCode;
            Country = country;
            PhoneNumber = phoneNumber;
            FaxNumber = faxNumber;
            Email = email;
            StateCode = stateCode;
            CountryCode = countryCode;
            Name = name;
        }

        #region PROPERTIES

        /// <summary>
        /// Shipping Address ID in the customer's Platform
        /// </summary>
        [DataMember]
        public string ShippingAddressId { get; set; }

        [DataMember]
        public string Name { get; set; } // Person or Room Number

        [DataMember]
        public string HouseNo { get; set; }

        [DataMember]
        public string Street { get; set; }

        [DataMember]
        public string Street2 { get; set; }

        [DataMember]
        public string City { get; set; }

        [DataMember]
        public string State { get; set; }

        [DataMember]
        public string ZipCode { get; set; }

        [DataMember]
        public string Country { get; set; }

        [DataMember]
        public string PhoneNumber { get; set; }

        [DataMember]
        public string FaxNumber { get; set; }

        [DataMember]
        public string Email { get; set; }

        /// <summary>
        /// Codes sit beside the State and Country names; nothing here keeps the two in agreement.
        /// </summary>
        [DataMember]
        public string StateCode { get; set; }

        [DataMember]
        public string CountryCode { get; set; }

        #endregion
    }
}
