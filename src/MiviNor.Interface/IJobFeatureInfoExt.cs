using System.Collections.Generic;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;

namespace MiviNor.Interface
{
    /// <summary>
    /// Represents the information record of a JobFeature
    /// </summary>
    public interface IJobFeatureInfoExt
    {
        /// <summary>
        /// The Unique Id of the JobFeature in the database.
        /// </summary>
        long JobFeatureId { get; }
        /// <summary>
        /// The Unique Id of the feature in the database.
        /// </summary>
        int FeatureId { get; }
        /// <summary>
        /// Gets or sets the feature provider identifier.
        /// </summary>
        /// <value>
        /// The feature provider identifier.
        /// </value>
        short FeatureProviderId { set; get; }
        /// <summary>
        /// Gets or sets the selector identifier.
        /// </summary>
        /// <value>
        /// The selector identifier.
        /// </value>
        short RuleProviderId { set; get; }
        /// <summary>
        /// Gets or sets the ranking identifier.
        /// </summary>
        /// <value>
        /// The ranking identifier.
        /// </value>
        short RankingProviderId { set; get; }
        /// <summary>
        /// The friendly name of the feature.
        /// </summary>
        string FeatureName { get; set; }
        /// <summary>
        /// Gets or sets the feature sequence identifier.
        /// </summary>
        /// <value>
        /// The feature sequence identifier.
        /// </value>
        int? FeatureSequenceId { get; set; }
        /// <summary>
        /// Unit System.
        /// </summary>
        Units UnitSystem { set; get; }
        /// <summary>
        /// The display sequence of this feature within the job.
        /// </summary>
        int Sequence { get; set; }
        /// <summary>
        /// External Id
        /// </summary>
        /// <value>The external identifier.</value>
        string ExternalId { get; }
        /// <summary>
        /// List of tool assembliesInfo.
        /// </summary>
        IList<IToolAssemblyInfo> ToolAssemblyInfos { get; }
        /// <summary>
        /// List of custom parameters.
        /// </summary>
        Dictionary<string, string> Parameters { get; set; }
        /// <summary>
        /// The machine identifier.
        /// </summary>
        long MachineId { get; set; }
        /// <summary>
        /// The machine component identifier.
        /// </summary>
        long MachineComponentId { get; set; }
    }
}
