using MiviNor.DataContractsInterface.eCommerce;

namespace MiviNor.Client.Infrastructure.View_Models.Order
{
    /// <summary>
    /// Wraps a possibly null recipient record for display; Model returns it unchanged.
    /// </summary>
    public class RecipientInfoViewModel
    {
        private readonly IRecipientInfo _recipientInfo;

        public IRecipientInfo Model
        {
            get { return _recipientInfo; }
        }

        public RecipientInfoViewModel(IRecipientInfo recipientInfo)
        {
            _recipientInfo = recipientInfo;
        }

        public override string ToString()
        {
            // A missing recipient shows as a single dash.
            if (_recipientInfo == null)
                return "-";

            // Null fields become empty text, leaving extra spaces.
            return string.Format("{0} {1} {2}", _recipientInfo.RecipientId, _recipientInfo.SalesOrganization, _recipientInfo.Name);
        }
    }
}
