/*
 * Selectable account-type item with a click command, main and sub captions, an image and a
 * settable selection flag.
 */
using System.Windows.Input;
using System.Windows.Media;

namespace MiviNor.Client.Infrastructure.View_Interfaces.Order
{
    public interface IAccountTypeViewModel
    {
        #region Properties

        ICommand ClickCommand { get; }
        string MainCaption { get;}
        string SubCaption { get; }
        ImageSource Image { get; }
        bool IsSelected { get; set; }

        #endregion
    }
}
