/*
 * Holds the data shared by custom tool requests: tool type, configuration mode, brand,
 * credentials, job, shipping and recipient data, quantities and an optional customer account. The
 * protected constructor fixes tool type, configuration mode and brand, and the other properties
 * can be set afterwards. Both virtual operations return null here, so a derived type, such as the
 * catalog request, overrides them to call the data provider or build a configurator URL.
 */
using System.Collections.Generic;
using MiviNor.Common;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.DataContractsInterface.CustomSolution;
using MiviNor.DataContractsInterface.eCommerce;
using MiviNor.Enumerations;
using Enum = MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.User;
using MiviNor.Interface;
using MiviNor.Interface.Provider;
using MiviNor.Interface.PurchasingAccount;

namespace MiviNor.Data
{
    public abstract class CustomToolRequest : ICustomToolRequest
    {
         
        #region Properties 

        public UserCustomToolType ToolType { get; private set; }

        public UserCustomToolConfigMode CustomToolConfigMode { get; private set; }

        public ICustomSolutionDataProvider DataProvider { get; set; }

        public IJob Job { get; set; }

        public IShippingAddress ShippingAddress { get; set; }

        public string ConfigurationData { get; set; }

        public bool IsForDistributorModel 
        {
            // True exactly when CustomerAccountInfoExt is non-null, so setting or clearing that
            // property switches this flag.
            get { return CustomerAccountInfoExt != null; }
        }

        
        #region New 

        public List<int> Quantities { get; set; }

        public Enum.Brand Brand { get; private set; }


        /// <summary>
        /// Serves to identify if additional input is needed or not. In these cases the value is set into DefaultCustomerAccount and is used to send 
        /// the order/quote.
        /// </summary> 
        public IJaldetiaCustomerAccountInfoExt CustomerAccountInfoExt { get; set; }

        public string UserName { get; set; }
        public string Password { get; set; }

        public IRecipientInfo RecipientInfo { get; set; }

        #endregion
        #endregion
        #region .ctors

        protected CustomToolRequest(string userName, string password, UserCustomToolType toolType, UserCustomToolConfigMode customToolConfigMode, ICustomSolutionDataProvider dataProvider, IJob job, Enum.Brand brand)
        {
            UserName = userName;
            Password = password;
            ToolType = toolType;
            CustomToolConfigMode = customToolConfigMode;
            DataProvider = dataProvider;
            Job = job;
            Brand = brand;
        }
        #endregion

        /// <summary>
        /// Returns null unless a derived class overrides it, so callers must handle a missing
        /// result.
        /// </summary>
        public virtual ICustomToolPriceAvailabilityInfo CreateCustomToolRequest()
        {
           return null; 
        }

        /// <summary>
        /// Returns null unless a derived class overrides it.
        /// </summary>
        public virtual string GetCustomToolWebUrl()
        {
            return null;
        }
    }
}
