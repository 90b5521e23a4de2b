/*
 * Returns a SpreadSheetHeaderBase to use as a spreadsheet header.
 */
namespace MiviNor.CommonMobile.Presenters.AssemblyView
{
    using MiviNor.MobilePresenters.Components.Spreadsheet.Filter;

    public interface ISpreadSheetHeaderProvider
    {
        SpreadSheetHeaderBase GetHeader();
    }
}
