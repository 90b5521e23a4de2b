/*
 * A string cell that shows a title and an image and runs a stored action when Click is called. The
 * title also becomes the cell's base string value.
 */
using System;

namespace MiviNor.CommonMobile.Presenters.ProductView
{
    public class AddRelatedItemCellModel : StringCellModel
    {
        private Action ClickAction { get; set; }
        public string Title { get; internal set; }
        public string Image { get; internal set; }

        public AddRelatedItemCellModel(string title, string image, Action clickAction) : base(title)
        {
            ClickAction = clickAction;
            Title = title;
            Image = image;
        }

        public void Click()
        {
            // A cell must be built with a non-null action, or Click throws NullReferenceException.
            ClickAction.Invoke();
        }
    }
}
