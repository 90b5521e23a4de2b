using System.Runtime.Serialization;

namespace MiviNor.DataContracts
{
    /// <summary>
    /// Message sent to support. SupportEmailAddress is left null when the server picks the address.
    /// </summary>
    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class ContactSupportContext
    {
        [DataMember]
        public QueryContextFields QueryContextFields { get; set; }

        [DataMember]
        public string SupportEmailAddress { get; set; }

        [DataMember]
        public string Subject { get; set; }

        [DataMember]
        public string UserMessage { get; set; }
    }
}
