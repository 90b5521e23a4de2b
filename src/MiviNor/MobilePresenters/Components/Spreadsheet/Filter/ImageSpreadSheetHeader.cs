using System.Windows;

namespace MiviNor.MobilePresenters.Components.Spreadsheet.Filter
{
    /// <summary>
    /// A header showing an image (with tooltip) instead of, or beside, its caption.
    /// </summary>
    public class ImageSpreadSheetHeader : SpreadSheetHeaderBase
    {
        public string ImagePath { get; set; }

        public HorizontalAlignment HorizontalAlignment { get; set; }
    }
}
