/*
 * A concrete checkable first-column cell that adds only a public constructor to
 * CheckableCellModelBase.
 */
namespace MiviNor.CommonMobile.Presenters.ProductView
{
    public class CheckableCellModel : CheckableCellModelBase
    {
        public CheckableCellModel(string text, DropDownState dropDownState, int deepLevel = 0) : base(text, dropDownState, deepLevel)
        {
        }
    }
}
