using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts.Models
{
    /// <summary>
    /// The namespace differs from the other Models contracts; changing it breaks existing clients
    /// of this type.
    /// </summary>
    [DataContract(Namespace = "MiviNor.DataContracts")]
    [KnownType(typeof(User.UserInfo))]
    [KnownType(typeof(ToolAssemblyModelMissingComponent))]
    public class ReportToolAssemblyProblemRequestContext
    {
        [DataMember]
        public Int64 AssemblyId { get; set; }

        [DataMember]
        public QueryContextFields QueryContextFields { get; set; }

        [DataMember]
        public List<string> AdditionalInformation { get; set; }

        [DataMember]
        public string ProblemDescription { get; set; }
    }
}
