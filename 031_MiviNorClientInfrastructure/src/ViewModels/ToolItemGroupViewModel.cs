namespace MiviNor.Client.Infrastructure.ViewModels
{
    public class ToolItemGroupViewModel
    {
    }
}
