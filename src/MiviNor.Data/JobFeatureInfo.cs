/*
 * Mutable holder for one feature within a job. It carries feature and provider ids, name,
 * parameter and value text, unit system, ordering, external id, timestamps, active flag and linked
 * tool assemblies.
 */
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using System;
using System.Collections.Generic;

namespace MiviNor.Data
{
    public class JobFeatureInfo : IJobFeatureInfo
    {
        /// <summary>
        /// Fills only the ids, name and unit. JobFeatureId, FeatureImageId, brand, parameters,
        /// values, Sequence, ExternalId, dates, ToolAssemblyInfos and IsActive keep their type
        /// defaults until set, for example DateTime.MinValue for the dates and null for the list.
        /// </summary>
        public JobFeatureInfo(int featureId, int? featureSequenceId, string featureName, Units unit, short featureProviderId, short ruleProviderId, short rankingProviderId)
        {
            FeatureId = featureId;
            FeatureProviderId = featureProviderId;
            RuleProviderId = ruleProviderId;
            RankingProviderId = rankingProviderId;
            FeatureSequenceId = featureSequenceId;
            FeatureName = featureName;
            UnitSystem = unit;
        }

        public long JobFeatureId { get; set; }

        public int FeatureId { get; set; }

        public int FeatureImageId { get; set; }

        public short FeatureProviderId { get; set; }

        public Brand FeatureProviderBrand { get; set; }

        public short RuleProviderId { get; set; }

        public short RankingProviderId { get; set; }

        public string FeatureName { get; set; }

        public string FeatureParameters { get; set; }

        public string FeatureValues { get; set; }

        /// <summary>
        /// Nullable, unlike Sequence, so a feature may carry no sequence id.
        /// </summary>
        public int? FeatureSequenceId { get; set; }

        public Units UnitSystem { get; set; }

        public int Sequence { get; set; }

        public string ExternalId { get; set; }

        public DateTime DateCreated { get; set; }

        public DateTime DateModified { get; set; }

        public IList<IToolAssemblyInfo> ToolAssemblyInfos { get; set; }

        /// <summary>
        /// Nullable, so an unset value stays null rather than false.
        /// </summary>
        public bool? IsActive { get; set; }
    }
}
