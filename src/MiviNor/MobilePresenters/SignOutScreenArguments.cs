/*
 * Carries no data; leaving an assembly screen to sign out can be cancelled.
 */
namespace MiviNor.MobilePresenters
{
    public class SignOutScreenArguments : IScreenArguments
    {
    }
}
