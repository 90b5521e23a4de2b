/*
 * Turns visible view-model menu entries into task panel submenu items, read once because the list
 * is materialized. Tapping an item runs the entry's SelectedCommand with the entry itself as the
 * parameter.
 */
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.CommonMobile.Helpers;
using MiviNor.CommonMobile.Interfaces;
using System.Collections.Generic;
using System.Linq;
using Logger = MiviNor.Client.Infrastructure.Logger;

namespace MiviNor.CommonMobile.Presenters.TaskPanel
{
    public static class MenuButtonsExtension
    {
        public static List<TaskPanelSubmenuItem> ShowMenuItems(this IEnumerable<MenuItemViewModel> submenu, IWorkflowAggregator workflowAggregator = null, bool onNewThread  = true)
        {
            return submenu.Where(x => x.Visible).Select(x =>
                new TaskPanelSubmenuItem(x.Name, x.Image?.Url, z =>
                {
                    // By default the command runs on a long-running task, which is passed to
                    // StartLoading when an aggregator is given; otherwise it runs on the tapping
                    // thread.
                    if (onNewThread)
                    {
                        var task = TaskHelper.StartNewLongRunning(() => { x.SelectedCommand.Execute(x); });
                        workflowAggregator?.StartLoading(task);
                    }
                    else
                    {
                        x.SelectedCommand.Execute(x);
                    }
                })
                { Disabled = !x.IsEnabled, SubTitle = x.AdditionalDetails }).ToList();
        }
    }
}
