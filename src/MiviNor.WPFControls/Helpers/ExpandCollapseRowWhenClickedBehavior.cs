/*
 * Lets a click anywhere in a RadTreeListView row expand or collapse that row. Presses on a
 * BulletChrome element, inside a row toggle button, on certain view models, or on a tagged cell
 * whose file the page view model downloads are left alone. Setting IsSupported to true or
 * ViewModel to a non-null value subscribes the preview mouse handler and an Unloaded handler.
 * Unloading detaches the mouse handler and arranges a one-shot Loaded handler that reattaches it.
 * The ViewModel value is read fresh on each click.
 */
using System.Dynamic;
using System.Windows;
using System.Windows.Input;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Client.Infrastructure.View_Models.Artwork;
using Microsoft.Windows.Themes;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;


namespace MiviNor.WPFControls.Helpers
{
  public class ExpandCollapseRowWhenClickedBehavior
  {

    public static readonly DependencyProperty IsSupportedProperty = DependencyProperty.RegisterAttached("IsSupported", typeof(bool), typeof(ExpandCollapseRowWhenClickedBehavior), new FrameworkPropertyMetadata(OnApplyBehaviorChangedCallback));

    public static ToolItemArtworkPageViewModel GetViewModel(DependencyObject obj)
    {
      return (ToolItemArtworkPageViewModel)obj.GetValue(ViewModelProperty);
    }

    public static void SetViewModel(DependencyObject obj, ToolItemArtworkPageViewModel value)
    {
      obj.SetValue(ViewModelProperty, value);
    }

    public static readonly DependencyProperty ViewModelProperty = DependencyProperty.RegisterAttached("ViewModel", typeof(ToolItemArtworkPageViewModel), typeof(ExpandCollapseRowWhenClickedBehavior), new FrameworkPropertyMetadata(OnViewModelChangedCallback));

    public static bool GetIsSupported(DependencyObject obj)
    {
      return (bool)obj.GetValue(IsSupportedProperty);
    }

    public static void SetIsSupported(DependencyObject obj, bool value)
    {
      obj.SetValue(IsSupportedProperty, value);
    }

    private static void OnApplyBehaviorChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      var treeListView = (RadTreeListView)d;
      if ((bool)e.NewValue)
      {
        // The true argument makes the handler run even when an inner control has already marked
        // the press as handled.
        treeListView.AddHandler(UIElement.PreviewMouseLeftButtonDownEvent, new MouseButtonEventHandler(PreviewMouseLeftButtonDown), true);
        treeListView.Unloaded += OnRadTreeListViewUnloaded;
      }
      else
      {
        treeListView.RemoveHandler(UIElement.PreviewMouseLeftButtonDownEvent, new MouseButtonEventHandler(PreviewMouseLeftButtonDown));
        treeListView.Unloaded -= OnRadTreeListViewUnloaded;
        treeListView.Loaded -= OnRadTreeListViewLoaded;
      }
    }

    private static void OnViewModelChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      var radTreeListView = d as RadTreeListView;
      var newViewModel = e.NewValue as ToolItemArtworkPageViewModel;
      if (radTreeListView != null)
      {
        if (newViewModel != null)
        {
          radTreeListView.AddHandler(UIElement.PreviewMouseLeftButtonDownEvent, new MouseButtonEventHandler(PreviewMouseLeftButtonDown), true);
          radTreeListView.Unloaded += OnRadTreeListViewUnloaded;
        }
        else
        {
          radTreeListView.RemoveHandler(UIElement.PreviewMouseLeftButtonDownEvent, new MouseButtonEventHandler(PreviewMouseLeftButtonDown));
          radTreeListView.Unloaded -= OnRadTreeListViewUnloaded;
          radTreeListView.Loaded -= OnRadTreeListViewLoaded;
        }
      }
    }

    /// <summary>
    /// Unloaded stays subscribed, so every unload/load cycle drops and restores the mouse handler.
    /// The Loaded handler is removed before it is added, so repeated unloads still leave a single
    /// Loaded subscription.
    /// </summary>
    private static void OnRadTreeListViewUnloaded(object sender, RoutedEventArgs e)
    {
      var treeListView = (RadTreeListView)sender;
      treeListView.RemoveHandler(UIElement.PreviewMouseLeftButtonDownEvent, new MouseButtonEventHandler(PreviewMouseLeftButtonDown));
      treeListView.Loaded -= OnRadTreeListViewLoaded;
      treeListView.Loaded += OnRadTreeListViewLoaded;
    }

    private static void OnRadTreeListViewLoaded(object sender, RoutedEventArgs e)
    {
      var treeListView = (RadTreeListView)sender;
      // Unsubscribing first makes the reattach happen once per unload rather than on every later
      // Loaded.
      treeListView.Loaded -= OnRadTreeListViewLoaded;
      treeListView.AddHandler(UIElement.PreviewMouseLeftButtonDownEvent, new MouseButtonEventHandler(PreviewMouseLeftButtonDown), true);
    }    

    private static void PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
      var treeListView = (RadTreeListView)sender;
      var sourceElement = e.OriginalSource as FrameworkElement;
      if (sourceElement == null)
      {
        return;
      }
      if (sourceElement is BulletChrome)
      {
        return;
      }
      // The row's own toggle button already changes the expansion, so its presses are left to it.
      if (sourceElement.ParentOfType<GridViewToggleButton>() != null)
      {
        return;
      }
      if (sourceElement.DataContext is ShowGlobalAvailabilityViewModel || sourceElement.DataContext is ConfigureCustomToolViewModel)
      {
        return;
      }
      // This may be null. A null value skips only the download check below, and the row still
      // toggles.
      var toolItemArtworkPageViewModel = GetViewModel(treeListView);
      var targetGridViewRow = sourceElement.ParentOfType<GridViewRow>();
      if (targetGridViewRow == null)
      {
        return;
      }
      var targetGridViewCellRow = sourceElement.ParentOfType<GridViewCell>();
      // The column's Tag text and the row's data, or null when the data is not an ExpandoObject,
      // go to DownloadItemFile. Short-circuiting means the download is tried only when the cell,
      // column, Tag and view model are all present. A true result consumes the click, so the row
      // does not toggle.
      if (targetGridViewCellRow != null && targetGridViewCellRow.DataColumn != null && targetGridViewCellRow.DataColumn.Tag != null
        && toolItemArtworkPageViewModel != null
        && toolItemArtworkPageViewModel.DownloadItemFile(targetGridViewCellRow.DataContext as ExpandoObject, targetGridViewCellRow.DataColumn.Tag.ToString()))
      {
        return;
      }
      // A collapsed expandable row becomes expanded. An expanded row collapses. A collapsed row
      // that is not expandable stays collapsed, because both sides must be true.
      targetGridViewRow.IsExpanded = !targetGridViewRow.IsExpanded && targetGridViewRow.IsExpandable;
    }
  }
}
