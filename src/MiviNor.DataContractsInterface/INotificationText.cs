/*
 * A single read-only notification message string.
 */
namespace MiviNor.DataContractsInterface
{
    public interface INotificationText
    {
        string Message { get; }
    }
}
