namespace MiviNor.Client.Infrastructure.View_Models.Order
{
    using MiviNor.DataContractsInterface.eCommerce;
    using MiviNor.Client.Infrastructure.Managers;

    /// <summary>
    /// A search result row. Its values are copied once from the recipient at construction and are
    /// never refreshed, and no change notification is raised for them.
    /// </summary>
    public class CustomerResultInfoViewModel : NotifyObject
    {
        private IRecipientInfo _customerInfo;

        /// <summary>
        /// Gets the name.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Gets the customer id.
        /// </summary>
        public string CustomerId { get; private set; }

        /// <summary>
        /// Gets the address.
        /// </summary>
        public string Address { get; private set; }

        public string Country { get; private set; }

        public string ZipCode { get; private set; }

        /// <summary>
        /// Gets the number of orders.
        /// </summary>
        public int NumberOfOrders { get; private set; }

        /// <summary>
        /// Gets the number of quotes.
        /// </summary>
        public int NumberOfQuotes { get; private set; }

        /// <summary>
        /// Gets the number of users.
        /// </summary>
        public int NumberOfUsers { get; private set; }

        /// <summary>
        /// Gets the sales organization.
        /// </summary>
        public string SalesOrganization { get; private set; }

        /// <summary>
        /// Gets the customer information.
        /// </summary>
        public IRecipientInfo CustomerInfo
        {
            // Keeps the original recipient for callers that need fields this row does not copy.
            get { return _customerInfo; }
        } 


        /// <summary>
        /// Initializes a new instance of the <see cref="CustomerResultInfoViewModel" /> class.
        /// </summary>
        /// <param name="customerInfo">The Customer Information</param>
        public CustomerResultInfoViewModel(IRecipientInfo customerInfo)
        {
            _customerInfo = customerInfo;
            // With a null recipient, every string property stays null and every count stays zero.
            if (_customerInfo != null)
            {
                Name = _customerInfo.Name;
                CustomerId = _customerInfo.RecipientId;
                NumberOfOrders = _customerInfo.NumberOfOrders;
                NumberOfQuotes = _customerInfo.NumberOfQuotes;
                NumberOfUsers = _customerInfo.NumberOfUsers;
                SalesOrganization = _customerInfo.SalesOrganization;

                // Without a shipping address, Address, Country and ZipCode stay null while the
                // other fields are still filled.
                if (_customerInfo.ShippingAddress != null)
                {
                    Address = ECommerceHelper.ToShippingAddressString(_customerInfo.ShippingAddress);
                    Country = _customerInfo.ShippingAddress.Country;
                    ZipCode = _customerInfo.ShippingAddress.ZipCode;
                }
            }            
        }
    }
}
