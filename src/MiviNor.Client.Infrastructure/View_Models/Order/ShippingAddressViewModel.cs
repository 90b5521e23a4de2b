/*
 * Shows a shipping address that may be null as an IShippingAddress for display. The constructor
 * stores the address, Model returns it unchanged, and each property reads through to it, giving
 * null when it is absent. ToString hands the formatting to ECommerceHelper.
 */
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.DataContractsInterface.eCommerce;

namespace MiviNor.Client.Infrastructure.View_Models.Order
{
    /// <summary>
    /// Wraps a possibly null shipping address for display; Model returns it unchanged, and the
    /// members read through to it (null without one).
    /// </summary>
    public class ShippingAddressViewModel : IShippingAddress
    {
        /// <summary>
        /// Assigned once in the constructor. It may be null, which is why the null-conditional
        /// reads below are needed.
        /// </summary>
        private readonly IShippingAddress _shippingAddress;

        public IShippingAddress Model
        {
            get { return _shippingAddress; }
        }

        /// <summary>
        /// Each property gives null when no address was supplied, so bindings show blanks instead
        /// of throwing.
        /// </summary>
        public string ShippingAddressId => _shippingAddress?.ShippingAddressId;
        public string Name => _shippingAddress?.Name;
        public string HouseNo => _shippingAddress?.HouseNo;
        public string Street => _shippingAddress?.Street;
        public string Street2 => _shippingAddress?.Street2;
        public string City => _shippingAddress?.City;
        public string State => _shippingAddress?.State;
        public string ZipCode => _shippingAddress?.ZipCode;
        public string Country => _shippingAddress?.Country;
        public string PhoneNumber => _shippingAddress?.PhoneNumber;
        public string FaxNumber => _shippingAddress?.FaxNumber;
        public string Email => _shippingAddress?.Email;
        public string StateCode => _shippingAddress?.StateCode;
        public string CountryCode => _shippingAddress?.CountryCode;

        public ShippingAddressViewModel(IShippingAddress shippingAddress)
        {
            _shippingAddress = shippingAddress;
        }

        public override string ToString()
        {
            // Checked first so the helper is never given a null address. A dash is shown when
            // there is no address.
            if (_shippingAddress == null)
                return "-";

            return ECommerceHelper.ToShippingAddressString(_shippingAddress);
        }
    }
}
