using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace MiviNor.Client.UI.Helpers
{
    /// <summary>
    /// Enumeration specifying the position of a border
    /// </summary>
    public enum BorderPosition
    {
        /// <summary>
        /// Side of a window that a WindowBorder element forms.
        /// </summary>
        Right,
        Bottom,
        Top,
        Left
    }
}
