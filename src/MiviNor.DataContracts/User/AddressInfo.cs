/*
 * Serializable postal address with contact names, phone and fax. The state/region and country are
 * carried through their interfaces, with concrete known types declared on the class.
 */
using System.Runtime.Serialization;

using MiviNor.DataContractsInterface.User;

using MiviNor.Enumerations.User;

namespace MiviNor.DataContracts.User
{
    [DataContract(Namespace = "MiviNor.DataContracts.User")]
    [KnownType(typeof(StateRegionInfo))]
    [KnownType(typeof(CountryInfo))]
    public class AddressInfo : IAddressInfo
    {
        /// <summary>
        /// AddressType is stored as a short in this private member. The public property is not
        /// serialized and casts both ways, so on set an enum value outside short range is
        /// truncated.
        /// </summary>
        [DataMember] private short _addressType;

        [DataMember] public long Id { get; set; }

        public AddressType AddressType
        {
            get => (AddressType)_addressType;
            set => _addressType = (short)value;
        }

        [DataMember] public string FirstName { get; set; }
        [DataMember] public string LastName { get; set; }
        [DataMember] public string CompanyName { get; set; }
        [DataMember] public string StreetAddress { get; set; }
        [DataMember] public string City { get; set; }
        [DataMember] public IStateRegionInfo StateRegion { get; set; }
        [DataMember] public ICountryInfo Country { get; set; }
        [DataMember] public string Zip { get; set; }
        [DataMember] public string PhoneNumber { get; set; }
        [DataMember] public string FaxNumber { get; set; }
        [DataMember] public string CompanyType { get; set; }
    }
}
