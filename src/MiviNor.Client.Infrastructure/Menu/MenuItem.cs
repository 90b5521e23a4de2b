/*
 * Holds the data for one menu entry or submenu: header, command, icon, tooltip, unique id, child
 * items and file-save settings, most of them fixed at construction. The constructor links each
 * child back to this item through the child's ParentMenu. Icon, IsChecked and IsFree are the only
 * properties that raise PropertyChanged, and they do so only when the new value differs from the
 * stored one.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;
using MiviNor.Enumerations.Enum;
using Microsoft.Practices.ObjectBuilder2;

namespace MiviNor.Client.Infrastructure.Menu
{
    public class MenuItem : IMenuItem, INotifyPropertyChanged
    {
        private object _icon;

        private bool _isChecked;

        public MenuItem(string header, ICommand command, IEnumerable<IMenuItem> items, object icon, bool isCheckable, bool visible, bool isSeparator, string toolTip, string uniqueId, string saveDialogFilter = null, List<FileType> fileTypes = null)
        {
            this.Header = header;
            this.Command = command;
            this.Items = items;
            // Children are linked only when a sequence is given, and a null Items leaves the item
            // a leaf. Each child passed in gets this item as its ParentMenu, replacing any earlier
            // parent.
            Items?.ForEach(i => i.ParentMenu = this);
            this.Icon = icon;
            this.IsCheckable = isCheckable;
            this.Visible = visible;
            this.IsSeparator = isSeparator;
            this.ToolTip = toolTip;
            this.UniqueId = uniqueId;
            this.SaveDialogFilter = saveDialogFilter;
            this.FileTypes = fileTypes;
        }

        /// <summary>
        /// Creates a plain, visible header entry with no command, children, icon, tooltip or id.
        /// </summary>
        public MenuItem(string header)
            : this(header, null, null, null, false, true, false, null, null)
        {
        }
        
        public string Header { get; private set; }

        public IEnumerable<IMenuItem> Items { get; private set; }

        public bool IsCheckable { get; private set; }

        public bool Visible { get; private set; }

        public bool IsSeparator { get; private set; }

        public ICommand Command { get; private set; }

        public string ToolTip { get; private set; }

        public string UniqueId { get; private set; }
        /// <summary>
        /// Settable from outside so that a parent's constructor can assign it, and no change
        /// notification is raised for it.
        /// </summary>
        public IMenuItem ParentMenu { get; set; }
        public string SaveDialogFilter { get; private set; }
        public List<FileType> FileTypes { get; private set; }

        public object Icon
        {
            get
            {
                return this._icon;
            }
            set
            {
                // Both operands are object, so this compares references, and a new but equal icon
                // instance still raises the event.
                if (value == this._icon) return;
                this._icon = value;
                this.OnPropertyChanged("Icon");
            }
        }

        public bool IsChecked
        {
            get
            {
                return this._isChecked;
            }
            set
            {
                if (value == this._isChecked) return;
                this._isChecked = value;
                this.OnPropertyChanged("IsChecked");
            }
        }

        /// <summary>
        /// Starts as true, so an item counts as free until it is set otherwise.
        /// </summary>
        private bool _isFree = true;

        public bool IsFree
        {
            get
            {
                return this._isFree;
            }
            set
            {
                if (value == this._isFree) return;
                this._isFree = value;
                this.OnPropertyChanged("IsFree");
            }
        }



        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            // With no subscribers nothing is raised, which is always the case for the Icon
            // assignment made inside the constructor.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
