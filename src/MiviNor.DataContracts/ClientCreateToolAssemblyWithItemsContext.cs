/*
 * Client request to create a tool assembly under a job and fill it in the same request. It carries
 * the new assembly's title, description and temporary flag, its info requests, the tool items to
 * add and the brands to search. Each entry in ToolItemsMsToWpsOrder is a full
 * ClientAddToolItemContext.
 */
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts
{
    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class ClientCreateToolAssemblyWithItemsContext
    {
        [DataMember]
        public QueryContextFields QueryContextFields { get; set; }

        [DataMember]
        public long JobId { get; set; }

        [DataMember]
        public string AssemblyTitle { get; set; }

        [DataMember]
        public string AssemblyDescription { get; set; }

        [DataMember]
        public bool IsAssemblyTemp { get; set; }

        [DataMember]
        public List<ToolAssemblyInfoRequests> AssemblyInfoRequests { get; set; }

        /// <summary>
        /// Entries are kept in list order; each can name an existing item and port to connect to.
        /// </summary>
        [DataMember]
        public List<ClientAddToolItemContext> ToolItemsMsToWpsOrder { get; set; }

        [DataMember]
        public List<Brand> SearchBrands { get; set; }
    }
}
