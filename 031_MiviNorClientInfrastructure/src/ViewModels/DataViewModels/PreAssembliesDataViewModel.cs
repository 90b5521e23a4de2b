namespace MiviNor.Client.Infrastructure.ViewModels.DataViewModels
{
    public class PreAssembliesDataViewModel
    {
    }
}
