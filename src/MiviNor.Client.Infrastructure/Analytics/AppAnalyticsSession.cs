namespace MiviNor.Client.Infrastructure.Analytics
{
    using MiviNor.Interface.Analytics;

    /// <summary>
    /// The one analytics manager of the running client; it sends nothing until Initialize is given
    /// a tracking id.
    /// </summary>
    public class AppAnalyticsSession
    {
        public static AppAnalyticsSession Instance { get; } = new AppAnalyticsSession();

        public IAppAnalyticsManager AnalyticsManager { get; } = new AppAnalyticsManager();
    }
}
