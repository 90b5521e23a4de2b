using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.PurchasingAccount;

namespace MiviNor.DataContracts.PurchasingAccount
{
    /// <summary>
    /// Contains user info
    /// </summary>
    [DataContract(Namespace = "MiviNor.DataContracts.PurchasingAccount")]
    public class JaldetiaUserInfo : IJaldetiaUserInfo
    {
        /// <inheritdoc />
        [DataMember]
        public int JaldetiaUserId { get; set; }
        /// <inheritdoc />
        [DataMember]
        public string UserName { get; set; }
        /// <inheritdoc />
        [DataMember]
        public string FirstName { get; set; }
        /// <inheritdoc />
        [DataMember]
        public string LastName { get; set; }

        /// <inheritdoc />
        [DataMember]
        public bool IsSelected { get; set; }
    }
}
