namespace MiviNor.Client.Infrastructure.Assemblies.ToolLibrary
{
    public class ToolLibraryViewModel
    {
    }
}
