namespace MiviNor.Mobile.CommonPCL.Interfaces
{
    /// <summary>
    /// Opens a web address with the platform's browser.
    /// </summary>
    public interface IUrlOpener
    {
        void OpenUrl(string url);
    }
}
