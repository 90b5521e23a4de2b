/*
 * Adds a distributor email address, customer code and description to a purchasing account record.
 * One constructor fills them from a distributor source after the base copy, and the parameterless
 * one only marks the account type as distributor.
 */
using MiviNor.DataContractsInterface.PurchasingAccount;
using MiviNor.Enumerations.Shop;
using MiviNor.Interface.PurchasingAccount;
using System;

namespace MiviNor.Data.PurchasingAccount
{
    /// <summary>
    /// Defines the Distributor Account Information object.
    /// </summary>
    public class DistributorAccountInfoExt : PurchasingAccountInfoExt, IDistributorAccountInfoExt
    {

        #region Properties

        public string DistributorEmailAddress { get; set; }

        public string CustomerCode { get; set; }
        
        public string Description { get; set; }

        #endregion

        #region Constructors

        public DistributorAccountInfoExt(IPurchasingAccountInfo purchasingAccountInfo, IDistributorAccountInfo distributorAccountInfo) :
            base(purchasingAccountInfo)
        {
            // A null distributor source leaves all three distributor fields null, while the base
            // constructor has already copied the purchasing data.
            if (distributorAccountInfo == null) return;
            DistributorEmailAddress = distributorAccountInfo.DistributorEmailAddress;
            CustomerCode = distributorAccountInfo.CustomerCode;
            Description = distributorAccountInfo.Description;
        }

        public DistributorAccountInfoExt()
        {
            // The copying constructor does not set this type itself.
            Type = PurchasingAccountType.Distributor;
        }

        #endregion

    }

}
