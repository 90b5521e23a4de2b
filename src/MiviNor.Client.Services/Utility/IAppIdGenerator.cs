namespace MiviNor.Client.Services.Utility
{
    /// <summary>Supplies a description of the system the application runs on.</summary>
    public interface IAppIdGenerator
    {
        string SystemInfo();
    }
}
