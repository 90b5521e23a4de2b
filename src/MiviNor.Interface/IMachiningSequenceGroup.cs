using System.Collections.Generic;
using MiviNor.Enumerations.Constants;

namespace MiviNor.Interface
{
    /// <summary>
    /// Encapsulates a group of machining feature sequences.
    /// </summary>
    public interface IMachiningSequenceGroup : IHistoryPage
    {
        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        string Name { get;  }

        /// <summary>
        /// Gets the sequences.
        /// </summary>
        /// <value>
        /// The sequences.
        /// </value>
        IList<IToolSelectorSequenceExt> Sequences { get; }

        /// <summary>
        /// Gets the feature parameters.
        /// </summary>
        /// <value>
        /// The feature parameters.
        /// </value>
        Dictionary<string, string> FeatureParameters { get;  }

        /// <summary>
        /// Gets the feature id.
        /// </summary>
        /// <value>
        /// The feature id.
        /// </value>
        long FeatureId { get;  }

        /// <summary>
        /// Gets the unit.
        /// </summary>
        /// <value>
        /// The unit.
        /// </value>
        Units Unit { get; }
        /// <summary>
        /// Gets or set the machine identifier.
        /// </summary>
        /// <value>
        /// The machine identifier.
        /// </value>
        long MachineId { get; set; }
        /// <summary>
        /// Gets or sets the machine component identifier.
        /// </summary>
        /// <value>
        /// The machine component identifier.
        /// </value>
        long MachineComponentId { get; set; }
    }
}
