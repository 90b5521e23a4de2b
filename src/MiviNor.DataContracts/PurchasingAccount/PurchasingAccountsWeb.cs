/*
 * Lighter form of the purchasing account lists that holds concrete base-info summaries for user
 * and customer accounts instead of interface-typed full accounts.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts.PurchasingAccount
{
    [DataContract(Namespace = "MiviNor.DataContracts.PurchasingAccount")]
    public class PurchasingAccountsWeb
    {
        [DataMember]
        public List<JaldetiaUserAccountBaseInfo> JaldetiaUserAccounts { get; set; }
        [DataMember]
        public List<JaldetiaCustomerAccountBaseInfo> JaldetiaCustomerAccounts { get; set; }

    }
}
