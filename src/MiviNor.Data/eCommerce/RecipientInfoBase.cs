/*
 * Holds the minimal identity of a recipient: name, recipient id, sales organization and a default
 * flag that is false unless passed.
 */
using MiviNor.DataContractsInterface.eCommerce;

namespace MiviNor.Data.eCommerce
{
    public class RecipientInfoBase : IRecipientInfoBase
    {
        #region Constructors
        /// <summary>
        /// Parameter order is name then recipientId, which differs from the property order;
        /// positional string arguments must follow this order.
        /// </summary>
        public RecipientInfoBase(
            string name,
            string recipientId,
            string salesOrganization,
            bool isDefault = false
            )
        {
            Name = name;
            SalesOrganization = salesOrganization;
            RecipientId = recipientId;
            IsDefault = isDefault;
        }
        #endregion
        #region Properties
        public string Name { get; private set; }
        public string RecipientId { get; private set; }

        public string SalesOrganization { get; private set; }

        public bool IsDefault { get; private set; }
        #endregion



    }
}
