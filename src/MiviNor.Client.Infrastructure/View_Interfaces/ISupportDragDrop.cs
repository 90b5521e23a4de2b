using System.Windows.Media;

namespace MiviNor.Client.Infrastructure.View_Interfaces
{
    /// <summary>
    /// Interface to capture notification of Dropping items.
    /// </summary>
    public interface ISupportDragDrop
    {
        /// <summary>
        /// Checked before PerformDrop so the UI can refuse drops onto invalid targets.
        /// </summary>
        bool CanDragDrop(object target);

        /// <summary>
        /// Image and text shown beside the cursor while dragging.
        /// </summary>
        ImageSource DragClueImage { get; set; }

        string DragClueMessage { get; set; }

        /// <summary>
        /// Returns whether the drop was handled.
        /// </summary>
        bool PerformDrop(object target);
    }
}
