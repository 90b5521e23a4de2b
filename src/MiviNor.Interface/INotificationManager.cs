namespace MiviNor.Interface
{
    /// <summary>
    /// Subscribes to data changes and publishes them as notifications.
    /// </summary>
    public interface INotificationManager
    {
    }
}
