// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls, Telerik.Windows.Controls.GridView): the tree list view, its
// columns, rows and cells as plain WPF controls, with the members MiviNor's views use. No Telerik rendering or templates.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using Telerik.Windows.Controls.GridView;

namespace Telerik.Windows.Controls
{
    /// <summary>Column width: Auto, or a fixed value in pixels.</summary>
    public struct GridViewLength
    {
        public GridViewLength(double value) { Value = value; IsAuto = false; }

        public double Value { get; }

        public bool IsAuto { get; private set; }

        public static GridViewLength Auto => new GridViewLength { IsAuto = true };

        public static implicit operator GridViewLength(double value) => new GridViewLength(value);
    }

    public class GridViewColumn : FrameworkContentElement
    {
        public object Header { get; set; }

        public string UniqueName { get; set; }

        public GridViewLength Width { get; set; } = GridViewLength.Auto;

        public bool IsResizable { get; set; } = true;

        public bool IsSortable { get; set; } = true;

        public bool IsFilterable { get; set; } = true;

        public bool IsVisible { get; set; } = true;

        public DataTemplate CellTemplate { get; set; }

        public Style CellStyle { get; set; }

        public TextAlignment TextAlignment { get; set; }

        /// <summary>The grid that holds the column.</summary>
        public GridViewDataControl DataControl { get; internal set; }

        /// <summary>The cell content for a row's item: the cell template's content, else an empty text block.</summary>
        public virtual FrameworkElement CreateCellElement(GridViewCell cell, object dataItem)
        {
            return CellTemplate != null
                ? new ContentPresenter { Content = dataItem, ContentTemplate = CellTemplate }
                : new TextBlock();
        }

        public virtual IColumnFilterDescriptor CreateColumnFilterDescriptor()
        {
            return new MemberColumnFilterDescriptor(this);
        }
    }

    public class GridViewBoundColumnBase : GridViewColumn
    {
        public BindingBase DataMemberBinding { get; set; }
    }

    public class GridViewDataColumn : GridViewBoundColumnBase
    {
        public new Binding DataMemberBinding
        {
            get => (Binding)base.DataMemberBinding;
            set => base.DataMemberBinding = value;
        }

        /// <summary>The bound value shown as text, unless a cell template is set.</summary>
        public override FrameworkElement CreateCellElement(GridViewCell cell, object dataItem)
        {
            if (CellTemplate != null || DataMemberBinding == null)
            {
                return base.CreateCellElement(cell, dataItem);
            }
            var text = new TextBlock { DataContext = dataItem };
            text.SetBinding(TextBlock.TextProperty, new Binding { Path = DataMemberBinding.Path, Converter = DataMemberBinding.Converter, StringFormat = DataMemberBinding.StringFormat });
            return text;
        }
    }

    /// <summary>Column of check boxes that select the row.</summary>
    public class GridViewSelectColumn : GridViewColumn
    {
    }

    public class GridViewColumnCollection : ObservableCollection<GridViewColumn>
    {
        /// <summary>The first column of that unique name, or null.</summary>
        public GridViewColumn this[string uniqueName] => this.FirstOrDefault(c => c != null && c.UniqueName == uniqueName);
    }

    public class SelectionChangeEventArgs : RadRoutedEventArgs
    {
        public SelectionChangeEventArgs(RoutedEvent routedEvent, IList<object> removedItems, IList<object> addedItems) : base(routedEvent)
        {
            RemovedItems = removedItems;
            AddedItems = addedItems;
        }

        public IList<object> AddedItems { get; }

        public IList<object> RemovedItems { get; }
    }

    /// <summary>The tree list view: items, hierarchy, columns, selection.</summary>
    public class RadTreeListView : GridViewDataControl
    {
        private readonly HashSet<object> _expanded = new HashSet<object>();

        /// <summary>Marks a hierarchy item expanded or collapsed.</summary>
        public void ExpandHierarchyItem(object item, bool expandParents = false)
        {
            if (item != null)
            {
                _expanded.Add(item);
            }
        }

        public void CollapseHierarchyItem(object item)
        {
            _expanded.Remove(item);
        }

        public bool IsExpanded(object item) => item != null && _expanded.Contains(item);
    }

    /// <summary>The tree view; only its mouse events are used.</summary>
    public class RadTreeView : ItemsControl
    {
    }

    /// <summary>Visual tree look-ups.</summary>
    public static class ParentOfTypeExtensions
    {
        /// <summary>The nearest visual ancestor of type T, or null.</summary>
        public static T ParentOfType<T>(this DependencyObject element) where T : DependencyObject
        {
            if (element == null)
            {
                return null;
            }
            var parent = VisualTreeHelper.GetParent(element);
            while (parent != null && !(parent is T))
            {
                parent = VisualTreeHelper.GetParent(parent);
            }
            return (T)parent;
        }
    }

    public static class ChildrenOfTypeExtensions
    {
        /// <summary>Every visual descendant of type T, depth first.</summary>
        public static IEnumerable<T> ChildrenOfType<T>(this DependencyObject element) where T : DependencyObject
        {
            for (var i = 0; i < VisualTreeHelper.GetChildrenCount(element); i++)
            {
                var child = VisualTreeHelper.GetChild(element, i);
                if (child is T found)
                {
                    yield return found;
                }
                foreach (var grandChild in child.ChildrenOfType<T>())
                {
                    yield return grandChild;
                }
            }
        }
    }
}

namespace Telerik.Windows
{
    public class RadRoutedEventArgs : RoutedEventArgs
    {
        public RadRoutedEventArgs(RoutedEvent routedEvent) : base(routedEvent)
        {
        }
    }
}
