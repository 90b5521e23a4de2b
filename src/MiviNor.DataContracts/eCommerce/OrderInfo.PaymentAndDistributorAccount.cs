namespace MiviNor.DataContracts.eCommerce
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using DataContractsInterface.eCommerce;
    using DataContractsInterface.PurchasingAccount;
    using Enumerations.Shop;
    using PurchasingAccount;
    [KnownType(typeof(PaymentAccountInfo))]
    [KnownType(typeof(PurchasingAccount.JaldetiaUserAccountInfo))]
    [KnownType(typeof(PurchasingAccount.JaldetiaCustomerAccountInfo))]
    [KnownType(typeof(PurchasingAccount.DistributorAccountInfo))]
    [KnownType(typeof(PurchasingAccount.JaldetiaUserInfo))]
    public partial class OrderInfo
    {

        /// <summary>
        /// Gets or sets the payment account.
        /// </summary>
        /// <value>
        /// The payment account.
        /// </value>
        [DataMember]
        public IPaymentAccountInfo PaymentAccountInfo { get; set; }

        /// <summary>
        /// Gets or sets the distributor account info.
        /// </summary>
        /// <value>
        /// The distributor account info.
        /// </value>
        [DataMember]
        public IDistributorAccountInfo DistributorAccountInfo { get; set; }
    }
}
