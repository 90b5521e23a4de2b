/*
 * Builds the download drop-down for a selected node inside TaskHelper.StartNew. An
 * AsyncObjectFilesDownloadMenuHelper gets the node as its data source, and its items are wrapped
 * in a root MenuItems that is bound to the given map from commands to actions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Input;
using MiviNor.Client.Infrastructure.Converters;
using MiviNor.Client.Infrastructure.Data;
using MiviNor.Client.Infrastructure.Menu;
using MiviNor.CommonMobile.Helpers;
using static MiviNor.CommonMobile.Logger;

namespace MiviNor.CommonMobile.Presenters.AssemblyView.MenuItems
{
    public class DownloadModelDropDownGenerator
    {
        public Task<MenuItems> GenerateMenu(KeyValueModel selectedNode, Dictionary<RoutedUICommand, Action<FileMenuItem>> actions)
        {
            return TaskHelper.StartNew(() =>
            {
                try
                {
                    var converter = new AsyncObjectFilesDownloadMenuHelper();
                    converter.DataSourceObject = selectedNode;

                    // A null ItemsSource becomes an empty list and so an empty menu. The menu is
                    // the root of the tree, so its parent is null.
                    return new MenuItems(
                        converter.ItemsSource ?? new BindingList<IMenuItem>(), null, actions);
                }
                catch (Exception aggregateException)
                {
                    // Any exception is logged and the task completes with null instead of
                    // faulting, so callers must check the result for null.
                    Log.Error("Error generating menu {0}", aggregateException);
                    return null;
                }
            });
        }
    }
}
