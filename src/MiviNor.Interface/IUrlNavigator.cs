/*
 * Opens a URL and reports success as a boolean.
 */
namespace MiviNor.Interface
{
    public interface IUrlNavigator
    {
        bool Navigate(string url);
    }
}
