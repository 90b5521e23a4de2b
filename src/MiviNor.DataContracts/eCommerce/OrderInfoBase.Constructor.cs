/*
 * Gives the order info base a public constructor that takes no arguments and does no work.
 */
namespace MiviNor.DataContracts.eCommerce
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using Enumerations.Constants;
    using Enumerations.Enum;
    using DataContractsInterface;
    using DataContractsInterface.eCommerce;
    using Enumerations.Shop;
    using PurchasingAccount;
    using DataContractsInterface.PurchasingAccount;
    public partial class OrderInfoBase
    {
        /// <summary>
        /// The body is empty, so it adds no setup beyond the class's own field initializers.
        /// </summary>
        public OrderInfoBase()
        {
        }
    }
}
