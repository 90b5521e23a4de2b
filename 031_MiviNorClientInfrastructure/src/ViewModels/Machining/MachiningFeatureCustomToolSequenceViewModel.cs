namespace MiviNor.Client.Infrastructure.ViewModels.Machining
{
    public class MachiningFeatureCustomToolSequenceViewModel : MachiningFeatureSequenceViewModel
    {
    }
}
