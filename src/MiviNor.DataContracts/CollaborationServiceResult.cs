/*
 * Reports a collaboration outcome for a job or tool assembly, with lock details and a material id.
 * KnownType lets the interface-typed LockInfo member carry LockInfo. The delete and add-to-order
 * results collect these in their failure lists.
 */
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts
{
    [KnownType(typeof(LockInfo))]
    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class CollaborationServiceResult : ICollaborationServiceResult
    {
        [DataMember]
        public CollaborationOperationResult CollaborationOperationResult { get; set; }

        [DataMember]
        public ILockInfo LockInfo { get; set; }

        [DataMember]
        public long JobId { get; set; }

        [DataMember]
        public long ToolAssemblyId { get; set; }

        [DataMember]
        public int MyMaterialId { get; set; }
    }
}
