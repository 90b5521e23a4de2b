using System.Collections.Generic;
using MiviNor.DataContractsInterface.MachiningFeature;

namespace MiviNor.Interface
{
    /// <summary>
    /// Feature property offering a list of enumeration items to pick from.
    /// </summary>
    public interface IMachiningFeatureMultiValuePropertyExt : IMachiningFeatureProperty
    {
        /// <summary>
        /// Gets the values.
        /// </summary>
        /// <value>
        /// The values.
        /// </value>
        IList<IMachiningFeatureEnumItem> Values { get; }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>
        /// The value.
        /// </value>
        IMachiningFeatureEnumItem Value { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [supports multi select].
        /// </summary>
        /// <value>
        /// <c>true</c> if [supports multi select]; otherwise, <c>false</c>.
        /// </value>
        bool SupportsMultiSelect { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance is symbol visible.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is symbol visible; otherwise, <c>false</c>.
        /// </value>
        bool IsSymbolVisible { get; }

        /// <summary>
        /// Gets a value indicating whether this instance is searcheable.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is searcheable; otherwise, <c>false</c>.
        /// </value>
        bool IsSearcheable { get; }
    }
}
