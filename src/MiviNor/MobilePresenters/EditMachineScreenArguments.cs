/*
 * Carries no data; the type alone identifies the requested screen.
 */
namespace MiviNor.MobilePresenters
{
    public class EditMachineScreenArguments : IScreenArguments
    {
    }
}
