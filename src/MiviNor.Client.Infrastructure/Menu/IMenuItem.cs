/*
 * Describes a menu item that can hold child items, act as a separator, be checkable or run a
 * command, and point back to its parent menu. It extends INotifyPropertyChanged, so bound menus
 * can observe changes to its settable members.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;
using MiviNor.Enumerations.Enum;

namespace MiviNor.Client.Infrastructure.Menu
{
    /// <summary>
    /// Represents a single menu item for a user.
    /// </summary>
    public interface IMenuItem : INotifyPropertyChanged
    {
        string Header { get;}
        /// <summary>
        /// Child items are IMenuItem too, so menus can nest to any depth.
        /// </summary>
        IEnumerable<IMenuItem> Items { get; } 
        bool IsCheckable { get; }
        ICommand Command { get; }
        bool Visible { get; }
        bool IsSeparator { get; }
        string ToolTip { get;}
        object Icon { get; set; }
        bool IsChecked { get;  set;}
        bool IsFree { get; set; }
        string SaveDialogFilter { get; }
        IMenuItem ParentMenu { get; set; }
    }
}
