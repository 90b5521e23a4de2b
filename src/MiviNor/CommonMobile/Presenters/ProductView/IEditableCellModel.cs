namespace MiviNor.CommonMobile.Presenters.ProductView
{
	/// <summary>
	/// Marks spreadsheet cells whose value the user can edit in place.
	/// </summary>
	public interface IEditableCellModel : ISpreadSheetCellModel
	{
	}
}
