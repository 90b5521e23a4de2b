/*
 * A string cell that shows a message, with an optional image and a titled action bound to an
 * ICommand. The text passed in becomes the base value.
 */
using System.Windows.Input;

namespace MiviNor.CommonMobile.Presenters.ProductView
{
    public class UserMessageWithActionCellModel : StringCellModel
    {
        public string Image { get; set; }
        public string ActionTitle { get;set; }
        public ICommand Command { get; set; }

        public UserMessageWithActionCellModel(string text) : base(text)
        {
        }
    }
}
