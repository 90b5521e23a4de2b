namespace MiviNor.Client.Infrastructure.ViewModels
{
    public class AssemblySummaryViewModel
    {
    }
}
