/*
 * Moves keyboard focus to an element through three independent attached flags. IsSupported focuses
 * any FrameworkElement once, on its next Loaded. HandleVisibilityFocus focuses a RadTreeListView
 * each time it becomes visible. HandleTargetUpdatedFocus focuses a RadTreeListView whenever one of
 * its bindings pushes a value to it. The two tree-list flags ignore other element types and
 * unsubscribe when set to false.
 */
using Telerik.Windows.Controls;
using System.Windows;
using System.Windows.Data;


namespace MiviNor.WPFControls.Helpers
{
  public class KeyboardFocusBehavior
  {
    public static readonly DependencyProperty IsSupportedProperty =
      DependencyProperty.RegisterAttached("IsSupported", typeof(bool), typeof(KeyboardFocusBehavior),
        new FrameworkPropertyMetadata(OnApplyBehaviorChangedCallback));

    public static readonly DependencyProperty HandleVisibilityFocusProperty =
      DependencyProperty.RegisterAttached("HandleVisibilityFocus", typeof(bool), typeof(KeyboardFocusBehavior),
        new PropertyMetadata(OnHandedVisibilityFocusChangedHandler));

    public static readonly DependencyProperty HandleTargetUpdatedFocusProperty =
      DependencyProperty.RegisterAttached("HandleTargetUpdatedFocus", typeof(bool), typeof(KeyboardFocusBehavior),
        new PropertyMetadata(OnHandleTargetUpdatedFocusChanged));

    public static bool GetIsSupported(DependencyObject obj)
    {
      return (bool)obj.GetValue(IsSupportedProperty);
    }

    public static void SetIsSupported(DependencyObject obj, bool value)
    {
      obj.SetValue(IsSupportedProperty, value);
    }

    public static void SetHandleVisibilityFocus(DependencyObject element, bool value)
    {
      element.SetValue(HandleVisibilityFocusProperty, value);
    }

    public static bool GetHandleVisibilityFocus(DependencyObject element)
    {
      return (bool)element.GetValue(HandleVisibilityFocusProperty);
    }

    private static void OnHandedVisibilityFocusChangedHandler(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      // The as-cast makes the flag a silent no-op on anything other than a RadTreeListView.
      var view = d as RadTreeListView;
      if (view == null)
      {
        return;
      }
      if ((bool)e.NewValue)
      {
        view.IsVisibleChanged += OnVisibilityChanged;
      }
      else
      {
        view.IsVisibleChanged -= OnVisibilityChanged;
      }
    }

    private static void OnVisibilityChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
      // IsVisibleChanged carries the new visibility as a bool, so focus moves only when the view
      // appears, not when it hides.
      if ((bool)e.NewValue)
      {
        (sender as RadTreeListView)?.Focus();
      }
    }

    public static void SetHandleTargetUpdatedFocus(DependencyObject element, bool value)
    {
      element.SetValue(HandleTargetUpdatedFocusProperty, value);
    }

    public static bool GetHandleTargetUpdatedFocus(DependencyObject element)
    {
      return (bool)element.GetValue(HandleTargetUpdatedFocusProperty);
    }

    private static void OnHandleTargetUpdatedFocusChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      var view = d as RadTreeListView;
      if (view == null)
      {
        return;
      }
      if ((bool)e.NewValue)
      {
        // TargetUpdated is raised only for bindings that have NotifyOnTargetUpdated enabled, so
        // those bindings decide when focus moves.
        view.TargetUpdated += OnTargetUpdated;
      }
      else
      {
        view.TargetUpdated -= OnTargetUpdated;
      }
    }

    private static void OnTargetUpdated(object sender, DataTransferEventArgs e)
    {
      (sender as RadTreeListView)?.Focus();
    }

    private static void OnApplyBehaviorChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      if ((bool)e.NewValue)
      {
        // The direct cast throws if the flag is set true on an element that is not a
        // FrameworkElement.
        var element = (FrameworkElement)d;
        element.Loaded += OnLoaded;
      }
    }

    private static void OnLoaded(object sender, RoutedEventArgs e)
    {
      var element = (FrameworkElement)sender;
      // Removing the handler first limits focusing to the first load after the flag is set. Later
      // reloads do not take focus.
      element.Loaded -= OnLoaded;
      element.Focus();
    }
  }
}
