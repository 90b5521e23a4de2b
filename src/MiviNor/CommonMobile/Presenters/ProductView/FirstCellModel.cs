/*
 * The first-column cell of a spreadsheet row, holding text, an image, a current-row flag, a
 * drop-down state and a nesting depth. The text is kept both in its own field and in the inherited
 * Value.
 */
namespace MiviNor.CommonMobile.Presenters.ProductView
{
    /// <summary>
    /// Class FirstCellModel on the client.
    /// </summary>
    public class FirstCellModel : StringCellModel
    {
        private DropDownState _dropDownState;
        private string _text;

        public virtual string Text
        {
            get
            {
                return _text;
            }
            set
            {
                // The setter has no equality check, so every set writes Value and raises a change
                // event, even when the text is the same.
                _text = value;
                base.Value = value;
                OnPropertyChanged();
            }
        }


        public string Image { get; set; }

        public bool IsCurrent { get; set; }

        public DropDownState DropDownState
        {
            get { return _dropDownState; }
            set
            {
                // Only a real change raises an event.
                if (_dropDownState == value)
                {
                    return;
                }
                _dropDownState = value;
                OnPropertyChanged();
            }
        }

        public int DeepLevel { get; set; }

        public FirstCellModel(string text, DropDownState dropDownState, int deepLevel = 0) : base(text)
        {
            // Text is set through the virtual property, so a subclass override runs here before
            // the subclass's own constructor body.
            Text = text;
            DropDownState = dropDownState;
            DeepLevel = deepLevel;
        }

        public override string ToString()
        {
            return Text;
        }
    }
}
