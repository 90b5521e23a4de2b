using System.Windows;

namespace MiviNor.Client.Infrastructure.View
{
    /// <summary>
    /// Implemented by content that supplies a header caption and whether a filter icon is shown.
    /// </summary>
    public interface ISupportsHeader
    {
        /// <summary>
        /// Gets the caption of the control.
        /// </summary>
        string Caption { get; }

        bool IsFilterIconVisible { get; }
    }
}
