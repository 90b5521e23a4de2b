using MiviNor.DataContractsInterface.RuleEngine;
using System.Collections.Generic;

namespace MiviNor.Client.Infrastructure.Data
{
    /// <summary>
    /// Aggregates the feature name and the operation in a convenient object,
    /// because the feature name is attached to the grid select control instead of each operation.
    /// This was useful at shipped version to display the operations in the feature add/edit control.
    /// At this new version the feature name is not relevant because one can select operations from very diferent features.
    /// </summary>
    public interface IMachiningFeatureOperationData
    {
        /// <summary>
        /// The feature name comes from the grid, not the operation, and may not match the
        /// operation's own feature.
        /// </summary>
        string FeatureName { get; }
        IToolSelectorOperation Operation { get; }
        /// <summary>
        /// Parameters of the feature the operation belongs to.
        /// </summary>
        Dictionary<string, string> FeatureParameters { get; }
        /// <summary>
        /// The feature id, since the feature name alone does not identify which feature an
        /// operation came from.
        /// </summary>
        long FeatureId { get; }
    }
}
