/*
 * Kinds of accessory a spreadsheet cell can carry: none, image, or space.
 */
namespace MiviNor.CommonMobile.Presenters.ProductView
{
	public enum CellAccessoryType
	{
		None,
		Image,
		Space
	}
}
