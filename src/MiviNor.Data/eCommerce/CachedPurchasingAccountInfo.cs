/*
 * Holds an immutable snapshot of a purchasing account: login credentials, an internal flag, and
 * the recipient, shipping address and extended customer details passed in at construction. Every
 * property is assigned once by the constructor and has a private setter, so later changes need a
 * new instance.
 */
using MiviNor.DataContractsInterface.eCommerce;
using MiviNor.Interface.eCommerce;
using MiviNor.Interface.PurchasingAccount;

namespace MiviNor.Data.eCommerce
{
    public class CachedPurchasingAccountInfo : ICachedPurchasingAccountInfo
    {
        #region Constructors
        /// <summary>
        /// Arguments are stored as given, with no null checks and no copying of the referenced
        /// objects.
        /// </summary>
        public CachedPurchasingAccountInfo(string userName, string password, bool isInternal, IRecipientInfo recipientInfo, IShippingAddress shippingAddress, IJaldetiaCustomerAccountInfoExt customerAccountInfoExt)
        {
            UserName = userName;
            Password = password;
            IsInternal = isInternal;
            RecipientInfo = recipientInfo;
            ShippingAddress = shippingAddress;
            CustomerAccountInfoExt = customerAccountInfoExt;
            
        }
        #endregion

        #region Properties

        public IJaldetiaCustomerAccountInfoExt CustomerAccountInfoExt { get; private set; }

        public string UserName { get; private set; }
        public string Password { get; private set; }
        public bool IsInternal { get; private set; }

        public IRecipientInfo RecipientInfo { get; private set; }
        public IShippingAddress ShippingAddress { get; private set; }
        #endregion
    }
}
