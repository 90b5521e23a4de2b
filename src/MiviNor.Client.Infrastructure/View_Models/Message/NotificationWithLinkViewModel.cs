namespace MiviNor.Client.Infrastructure.View_Models.Message
{
    /// <summary>
    /// A notification with a titled message and one link the user can open.
    /// </summary>
    public class NotificationWithLinkViewModel
    {
        public NotificationWithLinkViewModel(string message, string title, string linkText, string linkPath)
        {
            Message = message;
            Title = title;
            LinkText = linkText;
            LinkPath = linkPath;
        }

        public string Message { get; }
        public string Title { get; }
        public string LinkText { get; }
        public string LinkPath { get; }
    }
}
