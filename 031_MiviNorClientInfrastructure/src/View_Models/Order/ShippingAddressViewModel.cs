using MiviNor.Client.Infrastructure.Managers;
using MiviNor.DataContractsInterface.eCommerce;

namespace MiviNor.Client.Infrastructure.View_Models.Order
{
    /// <summary>
    /// Wraps a possibly null shipping address for display; Model returns it unchanged.
    /// </summary>
    public class ShippingAddressViewModel
    {
        private readonly IShippingAddress _shippingAddress;

        public IShippingAddress Model
        {
            get { return _shippingAddress; }
        }

        public ShippingAddressViewModel(IShippingAddress shippingAddress)
        {
            _shippingAddress = shippingAddress;
        }

        public override string ToString()
        {
            // Checked here so the helper never receives null; a missing address shows as a dash.
            if (_shippingAddress == null)
                return "-";

            return ECommerceHelper.ToShippingAddressString(_shippingAddress);
        }
    }
}
