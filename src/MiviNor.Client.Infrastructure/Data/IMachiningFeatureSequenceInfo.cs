using MiviNor.Interface;
using System.Collections.Generic;

namespace MiviNor.Client.Infrastructure.Data
{
    /// <summary>
    /// Aggregates the feature sequence and the feature parameters in one convenient object
    /// to be used e.g. when displaying the feature parameters of those features.
    /// </summary>
    public interface IMachiningFeatureSequenceInfo
    {
        /// <summary>
        /// The sequence whose features are described.
        /// </summary>
        IToolSelectorSequenceExt Sequence { get; }
        /// <summary>
        /// Parameters of the features in the sequence, keyed by name.
        /// </summary>
        Dictionary<string, string> FeatureParameters { get; }
    }
}
