using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.PurchasingAccount;

namespace MiviNor.DataContracts.PurchasingAccount
{
    [KnownType(typeof(DistributorAccountInfo))]
    public partial class PurchasingAccounts
    {
        /// <inheritdoc />
        [DataMember]
        public List<IDistributorAccountInfo> DistributorAccounts { get; set; }
    }
}
