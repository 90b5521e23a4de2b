using System.Collections.Generic;
using MiviNor.Enumerations.Constants;

namespace MiviNor.Interface
{
    /// <summary>
    /// Encapsulates the the selector sequence of a selector invocation.
    /// </summary>
    /// <seealso cref="INavigationPointer" />
    public interface IMachiningFeatureSequence : IHistoryPage
    {
        /// <summary>
        /// Gets the selector sequence.
        /// </summary>
        /// <value>
        /// The sequence.
        /// </value>
        IToolSelectorSequenceExt Sequence { get; }
        /// <summary>
        /// Gets the feature id.
        /// </summary>
        /// <value>
        /// The feature id.
        /// </value>
        long FeatureId { get; }
        /// <summary>
        /// Gets the feature parameters.
        /// </summary>
        /// <value>
        /// The feature parameters.
        /// </value>
        Dictionary<string, string> FeatureParameters { get; }
        /// <summary>
        /// Gets the unit.
        /// </summary>
        /// <value>
        /// The unit.
        /// </value>
        Units Unit { get; }
        /// <summary>
        /// Gets the machine identifier.
        /// </summary>
        /// <value>
        /// The machine identifier.
        /// </value>
        long MachineId { get; }
        /// <summary>
        /// Gets the machine component identifier.
        /// </summary>
        /// <value>
        /// The machine component identifier.
        /// </value>
        long MachineComponentId { get; }
    }
}
