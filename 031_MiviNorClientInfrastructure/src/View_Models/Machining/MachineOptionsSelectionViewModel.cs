namespace MiviNor.Client.Infrastructure.View_Models.Machining
{
    public class MachineOptionsSelectionViewModel
    {
    }
}
