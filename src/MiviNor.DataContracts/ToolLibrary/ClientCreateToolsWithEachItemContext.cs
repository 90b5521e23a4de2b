/*
 * Data contract pairing one tool library type with a list of ClientAddToolItemContext entries, so
 * a single message carries several items for that library type.
 */
namespace MiviNor.DataContracts.ToolLibrary
{
    using MiviNor.Enumerations.User;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract(Namespace = "MiviNor.DataContracts.ToolLibrary")]
    public class ClientCreateToolsWithEachItemContext
    {
        [DataMember]
        public ToolLibraryType ToolLibraryType { get; set; }

        [DataMember]
        public List<ClientAddToolItemContext> ClientAddToolItemContexts { get; set; }
    }
}
