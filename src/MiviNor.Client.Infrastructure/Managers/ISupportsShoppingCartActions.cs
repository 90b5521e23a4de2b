/*
 * Read-write properties that drive a shopping cart control: its visibility, its command and its
 * tooltip.
 */
using System.Windows.Input;

namespace MiviNor.Client.Infrastructure.Managers
{
    public interface ISupportsShoppingCartActions
    {
        bool IsShoppingCartVisible { get; set; }
        ICommand ShoppingCartCommand { get; set; }
        string ShoppingCartToolTip { get; set; }
    }
}
