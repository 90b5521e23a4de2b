/*
 * Data contract for a model problem reported on one object: its id, brand, model complexity,
 * problem category, free-text description and extra information lines.
 */
using MiviNor.DataContracts.User;
using MiviNor.Enumerations.Constants;
using MiviNor.DataContractsInterface.Models;
using MiviNor.DataContractsInterface.User;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Enums = MiviNor.Enumerations.Enum;
using PubEnum = MiviNor.Enumerations.Pub;
namespace MiviNor.DataContracts.Models
{
    [DataContract(Namespace = Namespaces.SharedDCNamespace)]
    public class ReportItemModelProblem
    {
        #region Data members
        [DataMember]
        public long ObjectId { get; set; }

        [DataMember]
        public Enums.Brand Brand { get; set; }

        [DataMember]
        public Enums.ModelComplexity Complexity { get; set; }

        [DataMember]
        public List<string> AdditionalInformation { get; set; }

        [DataMember]
        public string ProblemDescription { get; set; }

        /// <summary>
        /// No member sets an explicit Name or Order, so the serializer uses these property names on
        /// the wire, and renaming one breaks existing clients.
        /// </summary>
        [DataMember]
        public ReportProblemEnum ReportProblemEnumItem { get; set; }
        #endregion
    }
}
