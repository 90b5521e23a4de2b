using MiviNor.Enumerations.Constants;
using System.Collections.Generic;

namespace MiviNor.DataContractsInterface.MachiningFeature
{
    /// <summary>
    /// This interface specifies the functionality of a machining feature property that is numerical.
    /// </summary>
    public interface IMachiningFeatureNumericProperty : IMachiningFeatureProperty
    {
        #region Public Instance Properties

        /// <summary>
        /// Object that contains tolerance information.
        /// </summary>
        IMachiningNumericTolerance Tolerance { get; set; }

        /// <summary>
        /// Object that contains the minimum and maximum value allowed for a numerical property.
        /// </summary>
        IMachiningNumericRange ValidRange { get; set; }

        /// <summary>
        /// Object that contains the default value for a numerical property.
        /// </summary>
        IMachiningNumericDefaultValue DefaultValue { get; set; }

        /// <summary>
        /// When true, only whole numbers are accepted.
        /// </summary>
        bool IsIntegerOnly { get; set; }

        /// <summary>
        /// Label to show for each unit system.
        /// </summary>
        IDictionary<Units, string> UnitLabels { get; set; }

        #endregion
    }
}
