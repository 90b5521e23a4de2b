namespace MiviNor.CommonMobile.Presenters.ProductView
{
    /// <summary>
    /// Drops the backing view model and notifications from the base class. IsChecked is a plain
    /// field, and no subscription is made.
    /// </summary>
    public class MachiningSelectionCellModelStub : MachiningSelectionCellModel
    {
        /// <summary>
        /// Increases performance in the spreadSheet since we don't need listen for anything.
        /// </summary>
        public override bool IsChecked
        {
            get;
            set;
        }

        /// <summary>
        /// This uses the protected base constructor, so there is nothing to unsubscribe.
        /// </summary>
        public MachiningSelectionCellModelStub(DropDownState dropDownState) : base(dropDownState)
        {

        }
    }
}
