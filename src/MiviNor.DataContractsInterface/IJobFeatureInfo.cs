/*
 * Read-only view of one feature on a job: ids, image, provider ids and brand, name, parameter and
 * value strings, unit system, sequence, external id, its own creation and modification dates, and
 * the attached tool assemblies.
 */
using System;
using System.Collections.Generic;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;

namespace MiviNor.DataContractsInterface
{
    public interface IJobFeatureInfo: IStatusInfo
    {
        long JobFeatureId { get; }
        int FeatureId { get; }
        int FeatureImageId { get; }
        short FeatureProviderId { get; }
        Brand FeatureProviderBrand { get; }
        short RuleProviderId { get; }
        short RankingProviderId { get; }
        string FeatureName { get; }
        string FeatureParameters { get; }
        string FeatureValues { get; }
        /// <summary>
        /// Nullable unlike Sequence, so a feature may have no sequence id.
        /// </summary>
        int? FeatureSequenceId { get; }
        Units UnitSystem { get; }
        int Sequence { get; }
        string ExternalId { get; }
        DateTime DateCreated { get; }
        DateTime DateModified { get; }
        IList<IToolAssemblyInfo> ToolAssemblyInfos { get; }
    }
}
