/*
 * Carries the inputs for adding one feature to a job: the job and feature ids, the feature's name
 * and units, and the ids of three providers (feature, rule and ranking). The constructor sets
 * every member and the setters are private, so code cannot change the values after construction.
 */
using System;
using System.Runtime.Serialization;
using McEnum = MiviNor.Enumerations.Enum;

namespace MiviNor.DataContracts
{
    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class AddFeatureToJobRequest
    {
        /// <summary>
        /// The parameters use Int64 and Int16, which are the same types as long and short, so each
        /// one is stored without conversion. When DataContractSerializer reads this type back, it
        /// does not run this constructor; it fills the members straight from the message.
        /// </summary>
        public AddFeatureToJobRequest(Int64 jobId, int featureId, string featureName, 
            Enumerations.Constants.Units featureUnits, 
            Int16 featureProviderId, Int16 ruleProviderId, Int16 rankingProviderId)
        {
            this.JobId = jobId;
            this.FeatureId = featureId;
            this.FeatureName = featureName;
            this.FeatureUnits = featureUnits;
            this.FeatureProviderId = featureProviderId;
            this.RuleProviderId = ruleProviderId;
            this.RankingProviderId = rankingProviderId;
        }

        [DataMember]
        public long JobId { get; private set; }

        [DataMember]
        public int FeatureId { get; private set; }

        [DataMember]
        public string FeatureName { get; private set; }

        [DataMember]
        public Enumerations.Constants.Units FeatureUnits { get; private set; }

        [DataMember]
        public Int16 FeatureProviderId { get; private set; }

        [DataMember]
        public Int16 RuleProviderId { get; private set; }

        [DataMember]
        public Int16 RankingProviderId { get; private set; }
    }
}
