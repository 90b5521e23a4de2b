/*
 * Starts a wait activity with a message over a hosting FrameworkElement, and ends it.
 */
using System.Windows;

namespace MiviNor.Client.Infrastructure.Services
{
    public interface IActivityService
    {
        void StartActivity(string waitMessage, FrameworkElement hostingView);
        void EndActivity();
    }
}
