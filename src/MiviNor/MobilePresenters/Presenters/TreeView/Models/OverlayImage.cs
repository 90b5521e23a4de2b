/*
 * Holds an image, tooltip text and alignment for one tree-view overlay icon, settable only inside
 * this assembly.
 */
using MiviNor.CommonMobile.Presenters.TreeView;

namespace MiviNor.MobilePresenters.Presenters.TreeView.Models
{
    public class OverlayImage
    {
        public string Image { get; internal set; }

        public FormattedText Tooltip { get; internal set; }

        public OverlayImageAlignment Alignment { get; internal set; }
    }
}
