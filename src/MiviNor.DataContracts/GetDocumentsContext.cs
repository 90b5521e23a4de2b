/*
 * Settings for a document lookup: whether to use the staging area, who is asking, and the virtual
 * path names or ids to look up for each brand.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.ReportMcud;

namespace MiviNor.DataContracts
{
    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class GetDocumentsContext : IGetDocumentsContext
    {
        [DataMember]
        public bool UseStagingArea { get; set; }

        [DataMember]
        public DocumentRequester DocumentRequester { get; set; }

        /// <summary>
        /// Each brand maps to its own sequence of names or ids.
        /// </summary>
        [DataMember]
        public Dictionary<Brand, IEnumerable<string>> BrandVirtualPathNameOrIds { get; set; }
    }
}
