/*
 * Selector style for checkable cells: radio for one choice, checkbox for several.
 */
namespace MiviNor.CommonMobile.Presenters.ProductView
{
	public enum CheckableCellSelectorType
	{
		Radio,
		Checkbox
	}
}
