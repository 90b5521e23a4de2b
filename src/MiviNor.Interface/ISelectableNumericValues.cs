/*
 * Exposes a BindingList, which raises list-change events for UI binding, of selectable display
 * wrappers whose value has type T.
 */
using System.ComponentModel;
using MiviNor.DataContractsInterface;

namespace MiviNor.Interface
{
    public interface ISelectableNumericValues<T>
    {
        /// <summary>
        /// Gets the selectable values.
        /// </summary>
        BindingList<ISelectableObject<IObjectDisplayInfo<T>>> SelectableValues { get; }
    }
}
