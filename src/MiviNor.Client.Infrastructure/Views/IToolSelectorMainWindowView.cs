/*
 * Main window view that adds a layout setup step, which takes the main window view model. IView is
 * also reachable through IMainWindowView.
 */
using MiviNor.Client.Infrastructure.View;
using MiviNor.Client.Infrastructure.ViewModels;
using System.Waf.Applications;
using System.Windows;

namespace MiviNor.Client.Infrastructure.Views
{
    public interface IToolSelectorMainWindowView : IMainWindowView, IView
    {
        void InitializeLayout(MainWindowViewModel model);
    }
}
