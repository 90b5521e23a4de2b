namespace MiviNor.CommonMobile.Presenters.ProductView
{
	/// <summary>
	/// Represents state of drop down menu or just an expandable element in a row of spreadsheet.
	/// </summary>
	public enum DropDownState
	{
		/// <summary>
		/// DropDown is not applicaple for the row.
		/// </summary>
		Hidden,

		/// <summary>
		/// DropDown is applicaple for the row - it could be expanded is user taps on it.
		/// </summary>
		Collapsed,

		/// <summary>
		/// DropDown is expanded and shows its sub-rows (actually columns so far, but may be extended to rows).
		/// </summary>
		Expanded,

		/// <summary>
		/// DropDown is used (to be hidden if not data are selected) to keep child rows.
		/// </summary>
		ChildRow,

		/// <summary>
		/// DropDown is applicable but has nothing to show; its space is kept so the row stays aligned.
		/// </summary>
		NoData
	}
}
