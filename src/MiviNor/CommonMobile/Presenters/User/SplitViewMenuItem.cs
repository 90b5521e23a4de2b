using System;
using System.Collections.Generic;
using MiviNor.CommonMobile.Presenters.TaskPanel;
using MiviNor.MobilePresenters.Models;

namespace MiviNor.CommonMobile.Presenters.User
{
    /// <summary>
    /// An entry of the split view's left-side menu: runs Command, or offers GetSubmenuItems.
    /// </summary>
    public class SplitViewMenuItem : NotifyPropertyChangedBase
    {
        private bool _isActive;

        public string Title { get; set; }

        public string Description { get; set; }

        public string Image { get; set; }

        public bool IsActive
        {
            get { return _isActive; }
            set { _isActive = value; OnPropertyChanged(nameof(IsActive)); }
        }

        public Action<object> Command { get; set; }

        public Func<List<TaskPanelSubmenuItem>> GetSubmenuItems { get; set; }
    }

    /// <summary>
    /// A menu entry that shows a section; it is active while a model of ModelType is shown.
    /// </summary>
    public class SplitSubViewMenuItem : SplitViewMenuItem
    {
        public SplitSubViewMenuItem(Type modelType)
        {
            ModelType = modelType;
        }

        public Type ModelType { get; }
    }
}
