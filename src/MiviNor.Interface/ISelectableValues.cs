using System.ComponentModel;
using MiviNor.Enumerations.Constants;

namespace MiviNor.Interface
{
    /// <summary>
    /// Enumerable implementation is used to provide mechanism to specify a collection of available values for a tool search parameter.
    /// </summary>
    public interface ISelectableValues
    {
        /// <summary>
        /// Tells the view to draw the value text inside a coloured rectangle.
        /// </summary>
        bool ShowTextInsideColoredRectangle { get; }

        /// <summary>
        /// Typed as object, so its shape depends on SelectType; cast it accordingly.
        /// </summary>
        object SelectedValues { get;}

        object SelectedDisplayValues { get; }

        /// <summary>
        /// Gets type of selecting behaviour
        /// </summary>
        FilterSelectType SelectType { get; }

        /// <summary>
        /// Values shown as placeholders while the real selectable values load.
        /// </summary>
        BindingList<ISelectableObject<IObjectDisplayInfo<string>>> LoadingValues { get; }

        /// <summary>
        /// Gets or sets a value indicating whether should get available values.
        /// </summary>
        /// <value>
        ///   <c>true</c> if should get available values; otherwise, <c>false</c>.
        /// </value>
        bool? ShouldGetSelectableValues { get; set; }

        /// <summary>
        /// Cleanups the selection.
        /// </summary>
        void CleanupSelection();
    }
}
