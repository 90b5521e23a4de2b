/*
 * Delegate for notifications that pass an error flag along with the message text.
 */
namespace MiviNor.Client.Infrastructure.Controllers
{
    public delegate void NotificationEventHandler(bool isError, string message);
}
