/*
 * Extends the basic recipient identity with contact name, email, sales area details, payment
 * terms, an optional shipping address and counts of users, orders and quotes.
 */
using MiviNor.DataContractsInterface.eCommerce;

namespace MiviNor.Data.eCommerce
{
    public class RecipientInfo : RecipientInfoBase, IRecipientInfo
    {
        #region Constructors
        /// <summary>
        /// The number argument is passed to the base as the recipient id; arguments after
        /// paymentTerms are optional, defaulting to not default, no shipping address and zero
        /// counts.
        /// </summary>
        public RecipientInfo(
            string number,
            string name,
            string title,
            string firstName,
            string lastName,
            string emailAddress,
            string salesOrganization,
            string distributionChannel,
            string division,
            string paymentTerms,
            bool isDefault = false,
            IShippingAddress shippingAddress = null,
            int numberOfUsers = 0,
            int numberOfOrders = 0,
            int numberOfQuotes = 0
            ) : base(name, number, salesOrganization, isDefault)
        {
            EmailAddress = emailAddress;
            LastName = lastName;
            FirstName = firstName;
            Title = title;
            DistributionChannel = distributionChannel;
            Division = division;
            PaymentTerms = paymentTerms;
            ShippingAddress = shippingAddress;
            NumberOfUsers = numberOfUsers;
            NumberOfOrders = numberOfOrders;
            NumberOfQuotes = numberOfQuotes;
        }

        /// <summary>
        /// Copies only the four base fields from infoBase; every property declared in this class is
        /// left null or zero, and a null infoBase throws before the body runs.
        /// </summary>
        public RecipientInfo(IRecipientInfoBase infoBase) : base(infoBase.Name, infoBase.RecipientId,
            infoBase.SalesOrganization, infoBase.IsDefault)
        { }
        #endregion
        #region Properties
        public string Title { get; private set; }
        public string FirstName { get; private set; }
        public string LastName { get; private set; }
        public string EmailAddress { get; private set; }
        public string DistributionChannel { get; private set; }
        public string Division { get; private set; }
        public string PaymentTerms { get; private set; }
        public IShippingAddress ShippingAddress { get; private set; }

        /// <summary>
        /// Counts are stored as given; nothing here checks that they are non-negative.
        /// </summary>
        public int NumberOfUsers { get; private set; }
        public int NumberOfOrders { get; private set; }
        public int NumberOfQuotes { get; private set; }
        #endregion


    }
}
