/*
 * Reports the result of creating a job feature: an operation result, the added job id, and whether
 * any assembly is incomplete.
 */
using System.Runtime.Serialization;
using MiviNor.Enumerations.Constants;

namespace MiviNor.DataContracts
{

    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class CreateJobFeatureResult
    {
        [DataMember]
        public JobOperationResult OperationResult { get; set; }

        [DataMember]
        public long AddedJobId { get; set; }

        [DataMember]
        public bool IsAnyAssemblyIncomplete { get; set; }
    }
}
