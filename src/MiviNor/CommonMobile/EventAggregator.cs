using TinyMessenger;

namespace MiviNor.CommonMobile
{
    /// <summary>
    /// The one message hub shared by the presenters, the task panel and the platform views.
    /// </summary>
    public static class EventAggregator
    {
        public static ITinyMessengerHub Hub { get; } = new TinyMessengerHub();
    }
}
