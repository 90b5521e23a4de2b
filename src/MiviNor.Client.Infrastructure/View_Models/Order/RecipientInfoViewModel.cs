/*
 * Shows a recipient record that may be null as an IRecipientInfo for display. The constructor
 * stores the record, Model returns it unchanged, each member reads through to it, and ToString
 * builds a one-line label.
 */
using MiviNor.DataContractsInterface.eCommerce;

namespace MiviNor.Client.Infrastructure.View_Models.Order
{
    /// <summary>
    /// Wraps a possibly null recipient record for display; Model returns it unchanged, and the
    /// members read through to it (null, 0 or false without one).
    /// </summary>
    public class RecipientInfoViewModel : IRecipientInfo
    {
        /// <summary>
        /// Set only by the constructor and never replaced. It may be null, and every member below
        /// allows for that.
        /// </summary>
        private readonly IRecipientInfo _recipientInfo;

        public IRecipientInfo Model
        {
            get { return _recipientInfo; }
        }

        public string Name => _recipientInfo?.Name;
        public string RecipientId => _recipientInfo?.RecipientId;
        public string SalesOrganization => _recipientInfo?.SalesOrganization;
        /// <summary>
        /// The null-conditional gives a bool?, so comparing it with true turns a missing record
        /// into false.
        /// </summary>
        public bool IsDefault => _recipientInfo?.IsDefault == true;
        public string Title => _recipientInfo?.Title;
        public string FirstName => _recipientInfo?.FirstName;
        public string LastName => _recipientInfo?.LastName;
        public string EmailAddress => _recipientInfo?.EmailAddress;
        public string DistributionChannel => _recipientInfo?.DistributionChannel;
        public string Division => _recipientInfo?.Division;
        public string PaymentTerms => _recipientInfo?.PaymentTerms;
        public IShippingAddress ShippingAddress => _recipientInfo?.ShippingAddress;
        /// <summary>
        /// Without a record, the count is 0 instead of an exception.
        /// </summary>
        public int NumberOfUsers => _recipientInfo?.NumberOfUsers ?? 0;
        public int NumberOfOrders => _recipientInfo?.NumberOfOrders ?? 0;
        public int NumberOfQuotes => _recipientInfo?.NumberOfQuotes ?? 0;

        public RecipientInfoViewModel(IRecipientInfo recipientInfo)
        {
            _recipientInfo = recipientInfo;
        }

        public override string ToString()
        {
            if (_recipientInfo == null)
                return "-";

            // For RecipientId "R1", SalesOrganization "S1" and Name "N", this gives "R1 S1 N". A
            // null part formats as an empty string but keeps its spaces.
            return string.Format("{0} {1} {2}", _recipientInfo.RecipientId, _recipientInfo.SalesOrganization, _recipientInfo.Name);
        }
    }
}
