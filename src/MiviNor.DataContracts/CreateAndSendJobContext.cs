using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts
{
    /// <summary>
    /// A job is created from the given assemblies and items, then sent to the email addresses.
    /// </summary>
    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class CreateAndSendJobContext
    {
        [DataMember]
        public List<long> ToolAssemblyIds { get; set; }

        [DataMember]
        public List<long> ToolItemIds { get; set; }

        [DataMember]
        public List<ClientAddToolItemContext> ClientAddToolItemContexts { get; set; }

        [DataMember]
        public List<string> EmailAddresses { get; set; }

        [DataMember]
        public string UserMessage { get; set; }

        [DataMember]
        public QueryContextFields QueryContextFields { get; set; }
    }
}
