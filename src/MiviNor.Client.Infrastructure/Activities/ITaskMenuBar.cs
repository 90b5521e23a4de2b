/*
 * Declares menu bar controls for showing or hiding the tool assembly and shopping cart menus,
 * marking a menu as active or clearing the selection, and updating the cart count. It also covers
 * enabling session-dependent items and reacting to brand switches.
 */
using MiviNor.Client.Infrastructure.Managers;

namespace MiviNor.Client.Infrastructure.Activities
{
    public interface ITaskMenuBar
    {
        void ShowToolAssemblyMenu();
        void HideToolAssemblyMenu();

        void SetActiveHomeMenu();
        void SetActiveJobMenu();
        void SetActiveCartMenu();
        void SetActiveSearchMenu();
        void SetActiveToolAssemblyMenu();

        void ClearMenuSelection();

        void SetActiveUserAccountMenu();

        void ShowShoppingCartMenu();
        void HideShoppingCartMenu();


        /// <summary>
        /// itemCount defaults to 0.
        /// </summary>
        void UpdateShoppingCartToolsCount(int itemCount = 0);


        void EnableSessionDependents(bool isEnabled);

        void OnSwitchBrand(ClientBrandingItem brand);

        bool CanNavigate();

        void SetMyShopMenuActive();
    }
}
