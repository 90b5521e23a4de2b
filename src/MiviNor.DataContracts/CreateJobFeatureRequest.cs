/*
 * Bundles everything needed to create a job feature: the query context, the feature description,
 * its operations, a list of sequence operation ids, and a machine id, NcPropGroupInstId and
 * machine efficiency. The setters are private, so the constructor fixes every value when the
 * object is built in code.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts
{
    
    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class CreateJobFeatureRequest
    {
        /// <summary>
        /// The last three parameters are optional and default to 0. A call such as new
        /// CreateJobFeatureRequest(ctx, info, ops, ids) therefore sends UserNcMachineId 0,
        /// NcPropGroupInstId 0 and MachineEfficiency 0m.
        /// </summary>
        public CreateJobFeatureRequest(
            QueryContextFields queryContextFields, 
            CreateJobFeatureInfo createJobFeatureInfo,
            List<CreateJobFeatureOperationInfo> jobFeatureOperationInfos,
            List<long> sequenceOperationIds,
            long userNcMachineId = 0, 
            long ncPropGroupInstId = 0, 
            decimal machineEfficiency = 0)
        {
            this.QueryContextFields = queryContextFields;
            this.CreateJobFeatureInfo = createJobFeatureInfo;
            this.JobFeatureOperationInfos = jobFeatureOperationInfos;
            this.SequenceOperationIds = sequenceOperationIds;
            this.UserNcMachineId = userNcMachineId;
            this.NcPropGroupInstId = ncPropGroupInstId;
            this.MachineEfficiency = machineEfficiency;
        }

        [DataMember]
        public QueryContextFields QueryContextFields { get; private set; }

        [DataMember]
        public CreateJobFeatureInfo CreateJobFeatureInfo { get; private set; }

        [DataMember]
        public List<CreateJobFeatureOperationInfo> JobFeatureOperationInfos { get; private set; }

        [DataMember]
        public List<long> SequenceOperationIds { get; private set; }

        [DataMember]
        public long UserNcMachineId { get; private set; }

        [DataMember]
        public long NcPropGroupInstId { get; private set; }
        
        [DataMember]
        public decimal MachineEfficiency { get; private set; }

    }

}
