namespace MiviNor.Client.Infrastructure.ViewModels.Machining
{
    public static class MachiningViewModelProvider
    {
    }
}
