/*
 * Serializable description of one feature attached to a job. It carries identifiers for the
 * feature and its image, the feature, rule and ranking provider ids, parameter and value strings,
 * unit system, ordering, state flags and timestamps, plus the tool assemblies and operations tied
 * to it. The KnownType attributes let the serializer accept ToolAssemblyInfo and
 * JobFeatureOperationInfo instances.
 */
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts
{
    [KnownType(typeof(ToolAssemblyInfo))]
    [KnownType(typeof(JobFeatureOperationInfo))]
    [DataContract(Namespace = "MiviNor.DataContracts")]
    public partial class JobFeatureInfo : IJobFeatureInfo
    {
        [DataMember]
        public long JobFeatureId { get; set; }

        [DataMember]
        public int FeatureId { get; set; }

        [DataMember]
        public Brand ToolAdvisorBrand { get; set; }

        [DataMember]
        public bool IsToolAdvisorSelectable { get; set; }

        [DataMember]
        public int FeatureImageId { get; set; }

        [DataMember]
        public short FeatureProviderId { get; set; }

        [DataMember]
        public Brand FeatureProviderBrand { get; set; }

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

        /// <summary>
        /// Nullable, unlike Sequence, so a feature can have no sequence id.
        /// </summary>
        [DataMember]
        public int? FeatureSequenceId { get; set; }

        [DataMember]
        public Units UnitSystem { get; set; }

        [DataMember]
        public int Sequence { get; set; }

        [DataMember]
        public string ExternalId { get; set; }

        [DataMember]
        public bool IsCollapsed { get; set; }

        /// <summary>
        /// Nullable, so the active state can stay unset rather than true or false.
        /// </summary>
        [DataMember]
        public bool? IsActive { get; set; }

        [DataMember]
        public DateTime DateCreated { get; set; }

        [DataMember]
        public DateTime DateModified { get; set; }

        /// <summary>
        /// Typed by interface, so elements must be ToolAssemblyInfo or another type the serializer
        /// knows.
        /// </summary>
        [DataMember]
        public IList<IToolAssemblyInfo> ToolAssemblyInfos { get; set; }

        // ReSharper disable once CollectionNeverUpdated.Global
        [DataMember]
        public List<JobFeatureOperationInfo> OperationInfos { get; set; }
    }
}
