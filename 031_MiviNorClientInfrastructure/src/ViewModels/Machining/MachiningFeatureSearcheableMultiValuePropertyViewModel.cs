namespace MiviNor.Client.Infrastructure.ViewModels.Machining
{
    public class MachiningFeatureSearcheableMultiValuePropertyViewModel : MachiningFeatureMultiValuePropertyViewModel
    {
    }
}
