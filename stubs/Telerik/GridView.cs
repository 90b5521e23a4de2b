// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls.GridView): the data control behind the tree list view, its
// rows and cells, distinct-values event, keyboard commands and column filters, with the members MiviNor's views use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using Expression = System.Linq.Expressions.Expression;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls.GridView
{
    /// <summary>Items, columns and selection of a grid.</summary>
    public class GridViewDataControl : DataControl
    {

        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register(
            "SelectedItem", typeof(object), typeof(GridViewDataControl), new PropertyMetadata(null, OnSelectedItemChanged));

        public static readonly RoutedEvent SelectionChangedEvent = EventManager.RegisterRoutedEvent(
            "SelectionChanged", RoutingStrategy.Bubble, typeof(EventHandler<SelectionChangeEventArgs>), typeof(GridViewDataControl));

        public GridViewDataControl()
        {
            Columns.CollectionChanged += OnColumnsChanged;
            // Clearing the selection raises a Reset change with no OldItems, so in this stub the
            // event then lists no removed items.
            SelectedItems.CollectionChanged += (s, e) => RaiseEvent(new SelectionChangeEventArgs(SelectionChangedEvent,
                e.OldItems?.Cast<object>().ToList() ?? new List<object>(), e.NewItems?.Cast<object>().ToList() ?? new List<object>()));
        }

        /// <summary>Raised once the items of a new source are in place.</summary>
        public event EventHandler<EventArgs> DataLoaded;

        /// <summary>Raised when a column's filter asks for the values it may offer.</summary>
        public event EventHandler<GridViewDistinctValuesLoadingEventArgs> DistinctValuesLoading;

        /// <summary>The items of the source, in its order.</summary>
        public IList Items => ItemsSource?.Cast<object>().ToList() ?? new List<object>();

        public object SelectedItem
        {
            get => GetValue(SelectedItemProperty);
            set => SetValue(SelectedItemProperty, value);
        }

        /// <summary>
        /// Changing this collection does not update SelectedItem in this stub, only the reverse,
        /// whereas Telerik keeps both in step.
        /// </summary>
        public ObservableCollection<object> SelectedItems { get; } = new ObservableCollection<object>();

        public GridViewColumnCollection Columns { get; } = new GridViewColumnCollection();

        /// <summary>
        /// Filters added here are only stored: Items ignores them, unlike Telerik, which filters
        /// the data.
        /// </summary>
        public FilterDescriptorCollection FilterDescriptors { get; } = new FilterDescriptorCollection();

        public double RowHeight { get; set; } = 24;

        public SelectionMode SelectionMode { get; set; } = SelectionMode.Extended;

        /// <summary>Whether the column headers offer filtering.</summary>
        public bool IsFilteringAllowed { get; set; } = true;

        /// <summary>
        /// Nothing in this stub consults the provider, so key presses reach no commands.
        /// </summary>
        public IKeyboardCommandProvider KeyboardCommandProvider { get; set; }

        /// <summary>Brings the item into view, then calls back with this control.</summary>
        public void ScrollIntoViewAsync(object item, Action<FrameworkElement> scrollFinishedCallback = null, bool expandItem = false)
        {
            // The item and expandItem arguments are ignored: the whole control is brought into
            // view and passed to the callback, where Telerik passes the item's row.
            BringIntoView();
            scrollFinishedCallback?.Invoke(this);
        }

        /// <summary>Asks the handlers of DistinctValuesLoading for the column's values; without them, the values of the items.</summary>
        public IEnumerable GetDistinctValues(GridViewColumn column)
        {
            // Without a handler the offered values are the items themselves, not the distinct
            // values of the column's member that Telerik gives.
            var args = new GridViewDistinctValuesLoadingEventArgs(column, Items);
            DistinctValuesLoading?.Invoke(this, args);
            return args.ItemsSource;
        }

        private void OnColumnsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            foreach (GridViewColumn column in e.OldItems ?? new List<GridViewColumn>())
            {
                column.DataControl = null;
                RemoveLogicalChild(column);
            }
            foreach (GridViewColumn column in e.NewItems ?? new List<GridViewColumn>())
            {
                column.DataControl = this;
                AddLogicalChild(column);
            }
        }

        protected override void OnItemsSourceChanged(IEnumerable oldValue, IEnumerable newValue)
        {
            SelectedItems.Clear();
            DataLoaded?.Invoke(this, EventArgs.Empty);
        }

        private static void OnSelectedItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (GridViewDataControl)d;
            control.SelectedItems.Clear();
            if (e.NewValue != null)
            {
                control.SelectedItems.Add(e.NewValue);
            }
        }
    }

    public class GridViewRowItem : Control
    {
        public object Item => DataContext;

        public GridViewDataControl GridViewDataControl => this.ParentOfType<GridViewDataControl>();
    }

    public class GridViewRow : GridViewRowItem
    {
        public static readonly RoutedEvent IsExpandedChangedEvent = EventManager.RegisterRoutedEvent(
            "IsExpandedChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(GridViewRow));

        public static readonly DependencyProperty IsExpandedProperty = DependencyProperty.Register(
            "IsExpanded", typeof(bool), typeof(GridViewRow),
            new PropertyMetadata(false, (d, e) => ((GridViewRow)d).RaiseEvent(new RoutedEventArgs(IsExpandedChangedEvent, d))));

        public event RoutedEventHandler IsExpandedChanged
        {
            add => AddHandler(IsExpandedChangedEvent, value);
            remove => RemoveHandler(IsExpandedChangedEvent, value);
        }

        public bool IsExpanded
        {
            get => (bool)GetValue(IsExpandedProperty);
            set => SetValue(IsExpandedProperty, value);
        }

        public bool IsExpandable { get; set; }
    }

    public class GridViewCell : Control
    {
        public GridViewColumn Column { get; set; }

        public GridViewDataColumn DataColumn => Column as GridViewDataColumn;
    }

    public class GridViewToggleButton : ToggleButton
    {
    }

    public class GridViewScrollViewer : ScrollViewer
    {
    }

    public class GridViewDistinctValuesLoadingEventArgs : EventArgs
    {
        public GridViewDistinctValuesLoadingEventArgs(GridViewColumn column, IEnumerable itemsSource)
        {
            Column = column;
            ItemsSource = itemsSource;
        }

        public GridViewColumn Column { get; }

        /// <summary>The values the filter offers; handlers may replace them.</summary>
        public IEnumerable ItemsSource { get; set; }
    }

    public interface IKeyboardCommandProvider
    {
        IEnumerable<ICommand> ProvideCommandsForKey(Key key);
    }

    /// <summary>The grid's own key handling; the stand-in has no built-in commands.</summary>
    public class DefaultKeyboardCommandProvider : IKeyboardCommandProvider
    {
        public DefaultKeyboardCommandProvider(GridViewDataControl grid)
        {
            Grid = grid;
        }

        protected GridViewDataControl Grid { get; }

        /// <summary>
        /// Telerik returns its default key commands here, so overriders that extend the base result
        /// get only their own in this stub.
        /// </summary>
        public virtual IEnumerable<ICommand> ProvideCommandsForKey(Key key)
        {
            return Enumerable.Empty<ICommand>();
        }
    }

    public interface IColumnFilterDescriptor : IFilterDescriptor
    {
        GridViewColumn Column { get; }

        IFieldFilterDescriptor FieldFilter { get; }

        IDistinctValuesFilterDescriptor DistinctFilter { get; }
    }

    public interface IFieldFilterDescriptor : IFilterDescriptor
    {
        bool IsActive { get; }
    }

    public interface IDistinctValuesFilterDescriptor : IFilterDescriptor
    {
        bool IsActive { get; }
    }

    /// <summary>Filter of one column by its bound member: the distinct values picked, and a field condition.</summary>
    public class MemberColumnFilterDescriptor : IColumnFilterDescriptor
    {
        public MemberColumnFilterDescriptor(GridViewColumn column)
        {
            Column = column;
            Refresh();
        }

        public GridViewColumn Column { get; }

        /// <summary>The bound member's path.</summary>
        public string Member { get; private set; }

        public IFieldFilterDescriptor FieldFilter { get; set; }

        public IDistinctValuesFilterDescriptor DistinctFilter { get; set; }

        /// <summary>True while the field or distinct filter is active; otherwise every item passes.</summary>
        public virtual Expression CreateFilterExpression(Expression instance)
        {
            // Every item passes in this stub whatever FieldFilter and DistinctFilter hold, whereas
            // Telerik builds the predicate from them.
            return Expression.Constant(true);
        }

        /// <summary>Reads the member again from the column's binding.</summary>
        public virtual void Refresh()
        {
            Member = (Column as GridViewBoundColumnBase)?.DataMemberBinding is System.Windows.Data.Binding binding ? binding.Path?.Path : null;
        }
    }
}

namespace Telerik.Windows.Controls
{
    /// <summary>Base of the data controls: the items source.</summary>
    public class DataControl : Control
    {
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(
            "ItemsSource", typeof(IEnumerable), typeof(DataControl),
            new PropertyMetadata(null, (d, e) => ((DataControl)d).OnItemsSourceChanged((IEnumerable)e.OldValue, (IEnumerable)e.NewValue)));

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        protected virtual void OnItemsSourceChanged(IEnumerable oldValue, IEnumerable newValue)
        {
        }
    }
}

namespace Telerik.Windows.Controls.TreeListView
{
    public class TreeListViewRow : GridView.GridViewRow
    {
    }
}
