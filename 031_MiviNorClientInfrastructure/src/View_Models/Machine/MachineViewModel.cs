namespace MiviNor.Client.Infrastructure.View_Models.Machine
{
    public class MachineViewModel
    {
    }
}
