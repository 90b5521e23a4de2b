/*
 * Main window contract. It covers show, close, minimize and enable, a cancellable Closing event,
 * and access to the element that hosts the activities.
 */
using System.ComponentModel;
using System.Waf.Applications;
using System.Windows;

namespace MiviNor.Client.Infrastructure.View
{
    public interface IMainWindowView: IView
    {
        void Show();
        void Close();
        void Minimize();
        void Enable();
        /// <summary>
        /// CancelEventHandler lets a subscriber set Cancel to true, which stops the window from
        /// closing.
        /// </summary>
        event CancelEventHandler Closing;
        FrameworkElement GetActivitiesHost();
    }
}
