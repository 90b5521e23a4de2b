/*
 * Carries no data; ScreenSwitchManager enables the branding UI only while this is the current
 * screen.
 */
namespace MiviNor.MobilePresenters
{
    public class StartScreenArguments : IScreenArguments
    {
        
    }
}
