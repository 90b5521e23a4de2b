/*
 * A first-column cell that forwards each text edit to a callback after the base class has stored
 * the new text.
 */
using System.Runtime.CompilerServices;
using System;

namespace MiviNor.CommonMobile.Presenters.ProductView
{
    /// <summary>
    /// Class FirstCellModel on the client.
    /// </summary>
    public class EditableFirstCellModel : FirstCellModel, IEditableCellModel
    {
        private readonly Action<string> _setTextFunc;

        public EditableFirstCellModel(string text, DropDownState dropDownState, Action<string> setTextFunc, int deepLevel = 0)
            : base(text, dropDownState, deepLevel)
        {
            _setTextFunc = setTextFunc;
        }

        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
                // The callback gets base.Text read back after the set, and a null callback is
                // allowed. The base constructor sets Text through this override before
                // _setTextFunc is assigned, so the initial text is never forwarded.
                _setTextFunc?.Invoke(base.Text);
            }
        }
    }
}
