using System.Collections.Generic;
using System.ComponentModel;
using MiviNor.Enumerations.Constants;

namespace MiviNor.Interface
{
    /// <summary>
    /// Encapsulates functionality that provides collection of selectable values.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public interface ISelectableValuesProvider<T> : ISelectableValues
    {
        /// <summary>
        /// Gets the selected selectable values.
        /// </summary>
        /// <value>
        /// The selected selectable values.
        /// </value>
        List<ISelectableObject<T>> SelectedSelectableValues { get; }

        /// <summary>
        /// Gets the selectable values.
        /// </summary>
        /// <value>
        /// The selectable values.
        /// </value>
        BindingList<ISelectableObject<T>> SelectableValues { get; }

        /// <summary>
        /// Gets or sets a value indicating whether [values information is partial].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [values information is partial]; otherwise, <c>false</c>.
        /// </value>
        bool ValuesInformationIsPartial { get; set; }
    }
}
