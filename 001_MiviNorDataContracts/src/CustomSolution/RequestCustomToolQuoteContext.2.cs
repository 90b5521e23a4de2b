using System.Runtime.Serialization;

namespace MiviNor.DataContracts.CustomSolution
{
    [DataContract(Namespace = "MiviNor.DataContracts.CustomSolution")]
    public class RequestCustomToolQuoteContext
    {
        [DataMember]
        public CredentialsBase CredentialsBase { get; set; }

        /// <summary>
        /// Set to use credentials other than CredentialsBase; both members travel together.
        /// </summary>
        [DataMember]
        public bool UseAlternateCredentials { get; set; }

        [DataMember]
        public QueryContextFields QueryContextFields { get; set; }

        [DataMember]
        public long OrderId { get; set; }

        /// <summary>
        /// Plain string with no format check here; null or empty reaches the service as is.
        /// </summary>
        [DataMember]
        public string ConfirmationEmailAddr { get; set; }
         
        [DataMember]
        public bool IsEcommerceTestMode { get; set; }
    }
}
