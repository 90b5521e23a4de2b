using System.Collections.Generic;
using MiviNor.DataContractsInterface.MachiningFeature;
using MiviNor.Enumerations.Constants;

namespace MiviNor.Interface
{
    /// <summary>
    /// Encapsulates the strategy used to calculate machinings starting from a feature.
    /// </summary>
    public interface IMachiningFeatureStrategy : IHistoryPage
    {
        /// <summary>
        /// Gets or sets the machining feature.
        /// </summary>
        /// <value>
        /// The machining feature.
        /// </value>
        IMachiningFeature MachiningFeature { get; }

        /// <summary>
        /// Gets or sets the feature parameters.
        /// </summary>
        /// <value>
        /// The feature parameters.
        /// </value>
        Dictionary<string, string> FeatureParameters { get; set; }

        /// <summary>
        /// Gets or sets the group results.
        /// </summary>
        /// <value>
        /// The group results.
        /// </value>
        IList<IMachiningSequenceGroup> GroupResults { get; set; }

        /// <summary>
        /// Gets the units.
        /// </summary>
        /// <value>
        /// The units.
        /// </value>
        Units Units { get;  }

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
        long MachineComponentId { get;}
    }
}
