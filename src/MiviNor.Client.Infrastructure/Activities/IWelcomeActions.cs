/*
 * Declares the welcome page command, plus hooks for enabling session-dependent parts and for brand
 * changes.
 */
using MiviNor.Client.Infrastructure.Managers;

namespace MiviNor.Client.Infrastructure.Activities
{
    public interface IWelcomeActions
    {
        /// <summary>
        /// doNotHandleLeave defaults to false.
        /// </summary>
        void ShowWelcomePage(bool doNotHandleLeave = false);

        void EnableSessionDependents(bool isEnabled);

        void UpdateBrandDependents(ClientBrandingItem brand);

        void OnSwitchBrand(ClientBrandingItem brand);
    }
}
