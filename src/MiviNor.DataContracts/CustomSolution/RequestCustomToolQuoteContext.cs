/*
 * Serializable request for a custom tool quote on the order given by OrderId, carrying caller
 * credentials, a switch for alternate credentials, query context, a confirmation email address and
 * a test-mode flag.
 */
using System.Runtime.Serialization;

namespace MiviNor.DataContracts.CustomSolution
{
    [DataContract(Namespace = "MiviNor.DataContracts.CustomSolution")]
    public class RequestCustomToolQuoteContext
    {
        [DataMember]
        public CredentialsBase CredentialsBase { get; set; }
        [DataMember]
        public bool UseAlternateCredentials { get; set; }
        [DataMember]
        public QueryContextFields QueryContextFields { get; set; }
        [DataMember]
        public long OrderId { get; set; }
        [DataMember]
        public string ConfirmationEmailAddr { get; set; }
        [DataMember]
        public bool IsEcommerceTestMode { get; set; }
    }
}
