/*
 * Distinguishes plain product rows from parent and child rows of composite products.
 */
namespace MiviNor.CommonMobile.Presenters.ProductView
{
	public enum RowType
	{
		ProductRow,
		CompositeProductRowParent,
		CompositeProductRowChild
	}

}
