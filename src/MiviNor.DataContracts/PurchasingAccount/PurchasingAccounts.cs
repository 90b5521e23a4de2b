/*
 * Serializable pair of lists holding purchasing accounts, split into user accounts and customer
 * accounts. Both lists are typed by interface, so entries serialize only as the declared known
 * types JaldetiaUserAccountInfo and JaldetiaCustomerAccountInfo.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.PurchasingAccount;
using MiviNor.Enumerations.Shop;

namespace MiviNor.DataContracts.PurchasingAccount
{
    [DataContract(Namespace = "MiviNor.DataContracts.PurchasingAccount")]
    [KnownType(typeof(JaldetiaUserAccountInfo))]
    [KnownType(typeof(JaldetiaCustomerAccountInfo))]
    public partial class PurchasingAccounts : IPurchasingAccounts
    {
        [DataMember]
        public List<IJaldetiaUserAccountInfo> JaldetiaUserAccounts { get; set; }
        [DataMember]
        public List<IJaldetiaCustomerAccountInfo> JaldetiaCustomerAccounts { get; set; }
    }
}
