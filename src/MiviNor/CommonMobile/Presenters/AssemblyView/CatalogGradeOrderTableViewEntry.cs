/*
 * A row in a tree-shaped table of catalog, grade and order entries; each entry keeps its children
 * in SubItems and its nesting depth in DeepLevel. Only CatalogNumber raises a change notification.
 * Visibility and collapse state are plain properties that ToggleExpandCollapseState rewrites over
 * two levels of descendants, so a view has to re-read them after a toggle.
 */
using System.Collections.Generic;
using System.Linq;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.MobilePresenters.Models;

namespace MiviNor.CommonMobile.Presenters.AssemblyView
{
    public class CatalogGradeOrderTableViewEntry : NotifyPropertyChangedBase
    {
        private string _catalogNumber;

        public AssemblyNodeViewModel DalModel { get; set; }

        public string CatalogNumber
        {
            get { return _catalogNumber; }
            internal set
            {
                // An equal value returns early, so a no-op set raises no change event.
                if (value == _catalogNumber)
                    return;
                _catalogNumber = value;
                OnPropertyChanged();
            }
        }

        public string ProductDescription { get; set; }
        public string Grade { get; internal set; }
        public string OrderNumber { get; internal set; }
        public string Image { get; internal set; }
        public bool HasSubItems => SubItems.Any();
        public bool IsSubItem { get; internal set; }
        public bool IsVisible { get; set; }
        public bool IsCollapsed { get; set; }
        public List<CatalogGradeOrderTableViewEntry> SubItems { get; private set; }
        public int DeepLevel { get; private set; }

        public CatalogGradeOrderTableViewEntry(int deepLevel)
        {
            DeepLevel = deepLevel;
            SubItems = new List<CatalogGradeOrderTableViewEntry>();
            // New entries start visible and expanded, since IsCollapsed defaults to false.
            IsVisible = true;
        }

        public void ToggleExpandCollapseState()
        {
            // Entries without children ignore the toggle, so a leaf never becomes collapsed.
            if (HasSubItems)
                SetCollapsedState(!IsCollapsed);
        }

        private void SetCollapsedState(bool isCollapsed)
        {
            // Collapsing hides all direct children and expanding shows them. Either way each child
            // is marked collapsed and its own children are hidden, so expanding reveals one level
            // only. For example, expanding A, which has child B and grandchild C, shows B in its
            // collapsed state and keeps C hidden. Levels below grandchildren are not touched.
            IsCollapsed = isCollapsed;
            foreach (var child in SubItems)
            {
                child.IsVisible = !IsCollapsed;
                child.IsCollapsed = true;
                foreach (var subChild in child.SubItems)
                {
                    subChild.IsVisible = false;
                }
            }
        }
    }
}
