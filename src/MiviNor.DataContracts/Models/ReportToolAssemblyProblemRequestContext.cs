/*
 * Request contract for reporting a problem with a tool assembly, identified by its id, with query
 * context, a problem category, a description and additional information lines.
 */
using MiviNor.DataContracts.User;
using MiviNor.Enumerations.Constants;
using MiviNor.DataContractsInterface.Models;
using MiviNor.DataContractsInterface.User;
using System.Collections.Generic;
using System.Runtime.Serialization;
using PubEnum = MiviNor.Enumerations.Pub;

namespace MiviNor.DataContracts.Models
{
    [KnownType(typeof(UserInfo))]
    [KnownType(typeof(ToolAssemblyModelMissingComponent))]
    [DataContract(Namespace = Namespaces.SharedDCNamespace)]
    public partial class ReportToolAssemblyProblemRequestContext
    {
        #region Data members
        [DataMember]
        public long AssemblyId { get; set; }

        [DataMember]
        public QueryContextFields QueryContextFields { get; set; }

        [DataMember]
        public List<string> AdditionalInformation { get; set; }

        [DataMember]
        public string ProblemDescription { get; set; }

        /// <summary>
        /// The problem is given both as an enum category and as free text. No member is marked
        /// IsRequired, so either may arrive as its default or as null.
        /// </summary>
        [DataMember]
        public ReportProblemEnum ReportProblemEnumItem { get; set; }
        #endregion
    }
}
