using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.PurchasingAccount;

namespace MiviNor.DataContracts.PurchasingAccount
{
    /// <summary>
    /// Contains all user's purchasing accounts
    /// </summary>
    [DataContract(Namespace = "MiviNor.DataContracts.PurchasingAccount")]
    [KnownType(typeof(JaldetiaUserAccountInfo))]
    [KnownType(typeof(JaldetiaCustomerAccountInfo))]
    [KnownType(typeof(DistributorAccountInfo))]
    public class PurchasingAccounts : IPurchasingAccounts
    {
        /// <inheritdoc />
        [DataMember]
        public List<IJaldetiaUserAccountInfo> JaldetiaUserAccounts { get; set; }
        /// <inheritdoc />
        [DataMember]
        public List<IJaldetiaCustomerAccountInfo> JaldetiaCustomerAccounts { get; set; }
        /// <inheritdoc />
        [DataMember]
        public List<IDistributorAccountInfo> DistributorAccounts { get; set; }
    }
}
