/*
 * Base for first-column cells that carry a check state, a selector type and a visibility flag.
 * Setting the check state raises a change event only when the value actually changes.
 */
using MiviNor.Enumerations;

namespace MiviNor.CommonMobile.Presenters.ProductView
{
    public abstract class CheckableCellModelBase : FirstCellModel
    {
        private bool _isChecked;

        public CheckableCellSelectorType SelectorType { get; set; }

        public bool Visible { get; set; }
        /// <summary>
        /// This is virtual so a subclass can keep the state elsewhere, as
        /// MachiningSelectionCellModel does with a result item.
        /// </summary>
        public virtual bool IsChecked
        {
            get
            {
                return _isChecked;
            }
            set
            {
                if (_isChecked == value)
                {
                    return;
                }

                _isChecked = value;
                OnPropertyChanged();
            }
        }

        protected CheckableCellModelBase(string text, DropDownState dropDownState, int deepLevel = 0) : base(text, dropDownState, deepLevel)
        {
            // Cells start visible.
            Visible = true;
        }
    }
}
