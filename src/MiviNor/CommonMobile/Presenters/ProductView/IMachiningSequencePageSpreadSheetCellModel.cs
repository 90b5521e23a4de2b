namespace MiviNor.CommonMobile.Presenters.ProductView
{
	/// <summary>
	/// Marks spreadsheet cells made for the machining sequence page.
	/// </summary>
	public interface IMachiningSequencePageSpreadSheetCellModel : ISpreadSheetCellModel
	{
	}
}
