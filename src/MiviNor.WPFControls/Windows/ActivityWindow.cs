using System.Windows;

namespace MiviNor.WPFControls.Windows
{
    /// <summary>
    /// Wait window that the activity service lays over the view doing the work; its Title is the wait message.
    /// </summary>
    public class ActivityWindow : Window
    {
    }
}
