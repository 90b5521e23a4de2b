using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.PurchasingAccount;

namespace MiviNor.DataContracts.PurchasingAccount
{
    /// <summary>
    /// User Account Info
    /// </summary>
    [DataContract(Namespace = "MiviNor.DataContracts.PurchasingAccount")]
    public class JaldetiaUserAccountInfo : PurchasingAccountInfo, IJaldetiaUserAccountInfo
    {
        /// <summary>
        /// Is the all required data valid to perform a purchase
        /// </summary>
        [DataMember]
        public bool? IsValid { get; set; }

        /// <inheritdoc />
        [DataMember]
        public bool IsInternal { get; set; }
    }
}
