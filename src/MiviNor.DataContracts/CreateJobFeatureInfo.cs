/*
 * Describes one job feature to create: job and feature ids, brand, provider ids, name, parameters
 * and values as strings, unit system, two sequence numbers and an external id. Unlike
 * AddFeatureToJobRequest it has public setters, so it is filled field by field.
 * CreateJobFeatureRequest carries it.
 */
using System.Runtime.Serialization;
using McEnum = MiviNor.Enumerations.Enum;

namespace MiviNor.DataContracts
{
    
    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class CreateJobFeatureInfo
    {
        [DataMember]
        public long JobId { get; set; }

        [DataMember]
        public int FeatureId { get; set; }

        [DataMember]
        public McEnum.Brand ToolAdvisorBrand { get; set; }

        [DataMember]
        public short FeatureProviderId { get; set; }

        [DataMember]
        public short RuleProviderId { get; set; }

        [DataMember]
        public short RankingProviderId { get; set; }

        [DataMember]
        public string FeatureName { get; set; }

        [DataMember]
        public string FeatureParameters { get; set; }

        [DataMember]
        public string FeatureValues { get; set; }

        [DataMember]
        public int FeatureSequenceId { get; set; }

        [DataMember]
        public Enumerations.Constants.Units FeatureUnitSystem { get; set; }

        /// <summary>
        /// Sequence and FeatureSequenceId are separate ints; setting one does not change the other.
        /// </summary>
        [DataMember]
        public int Sequence { get; set; }

        [DataMember]
        public string ExternalId { get; set; }

    }
}
