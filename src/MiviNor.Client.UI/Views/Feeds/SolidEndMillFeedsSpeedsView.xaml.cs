/*
 * Sends the partial, full and refresh recalculation routed events from FeedsSpeedsSlider that
 * reach this control to the EndMillFeedsSpeedsViewModel in its DataContext. Each handler first
 * checks the DataContext type. If the type does not match, it returns without touching the event,
 * so ancestors can still handle it.
 */
using System.Windows;
using System.Windows.Controls;
using MiviNor.Client.Infrastructure.ViewModels.Feeds;
using MiviNor.WPFControls;

namespace MiviNor.Client.UI.Views.Feeds
{
  public partial class SolidEndMillFeedsSpeedsView : UserControl
  {
    public EndMillFeedsSpeedsViewModel ViewModel { get { return DataContext as EndMillFeedsSpeedsViewModel; } }

    public SolidEndMillFeedsSpeedsView()
    {
      InitializeComponent();

      //Handle events raised by the FeedsSpeedSliderViews for when the user changes the value on a slider
      AddHandler(FeedsSpeedsSlider.RecalculatePartialFeedsSpeedsEvent, new RoutedEventHandler(recalculatePartialFeedsSpeeds));
      AddHandler(FeedsSpeedsSlider.RecalculateFullFeedsSpeedsEvent, new RoutedEventHandler(recalculateFullFeedsSpeeds));
      AddHandler(FeedsSpeedsSlider.RecalculateRefreshFeedsSpeedsEvent, new RoutedEventHandler(recalculateRefreshFeedsSpeeds));
    }

    private void recalculateFullFeedsSpeeds(object obj, RoutedEventArgs args)
    {
      // For a null or foreign DataContext the event is left unhandled and no recalculation runs.
      if (DataContext == null || !(DataContext is EndMillFeedsSpeedsViewModel))
        return;
      ((EndMillFeedsSpeedsViewModel)DataContext).RecalculateFullAllFeedsSpeeds(obj, args);
      // Set only after the view model call returns, so an exception there leaves the event
      // unhandled.
      args.Handled = true;
    }

    private void recalculatePartialFeedsSpeeds(object obj, RoutedEventArgs args)
    {
      // Same guard as the full handler, so a missing view model silently drops the partial
      // request.
      if (DataContext == null || !(DataContext is EndMillFeedsSpeedsViewModel))
        return;
      ((EndMillFeedsSpeedsViewModel)DataContext).RecalculatePartialAllFeedsSpeeds(obj, args);
      args.Handled = true;
    }

    private void recalculateRefreshFeedsSpeeds(object obj, RoutedEventArgs args)
    {
      if (DataContext == null || !(DataContext is EndMillFeedsSpeedsViewModel))
        return;
      ((EndMillFeedsSpeedsViewModel)DataContext).RecalculateRefreshAllFeedsSpeeds(obj, args);
      // Marks the refresh event as consumed by this view, so it does not reach ancestor elements.
      args.Handled = true;
    }
  }
}
