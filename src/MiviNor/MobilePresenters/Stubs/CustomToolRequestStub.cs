/*
 * Implements both custom tool request interfaces with plain settable properties and no request
 * logic. It is internal to its assembly because it has no access modifier. Callers can fill in
 * data, but the two methods do no work.
 */
using MiviNor.DataContractsInterface.eCommerce;
using MiviNor.Enumerations.User;
using MiviNor.Interface;
using MiviNor.Interface.Provider;
using MiviNor.Interface.PurchasingAccount;
using System;
using System.Collections.Generic;
using MiviNor.DataContractsInterface.CustomSolution;
using MiviNor.Enumerations.Enum;

namespace MiviNor.MobilePresenters.Stubs
{
    class CustomToolRequestStub : ICatalogCustomToolRequest, ICustomToolRequest
    {
        public IJaldetiaCustomerAccountInfoExt CustomerAccountInfoExt { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public IRecipientInfo RecipientInfo { get; set; }
        public IShippingAddress ShippingAddress { get; set; }

        /// <summary>
        /// No code in the class assigns this private setter, so ToolType keeps its enum's default
        /// value; the same holds for CustomToolConfigMode.
        /// </summary>
        public UserCustomToolType ToolType
        {
            get; private set;
        }

        public UserCustomToolConfigMode CustomToolConfigMode
        {
            get; private set;
        }

        public ICustomSolutionDataProvider DataProvider { get; set; }

        public IJob Job { get; set; }

        public string ConfigurationData { get; set; }
        public List<int> Quantities { get; set; }
        public int Quantity { get; set; }
        public Brand Brand { get; set; }
        public bool IsForDistributorModel { get; set; }

        /// <summary>
        /// Always throws NotImplementedException.
        /// </summary>
        public ICustomToolPriceAvailabilityInfo CreateCustomToolRequest()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Always returns an empty string.
        /// </summary>
        public string GetCustomToolWebUrl()
        {
            return String.Empty;
        }

        /// <summary>
        /// These are never assigned in this class, so they stay 0, null and 0.
        /// </summary>
        public long BaseToolObjectId { get; private set; }
        public string BaseToolOrderNumber { get; private set; }
        public long LeafParentNodeId { get; private set; }
    }
}
