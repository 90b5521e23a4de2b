/*
 * Sends slider recalculation requests from inside this view to its view model. The constructor
 * registers handlers for the partial and refresh routed events from FeedsSpeedsSlider that reach
 * this control. Each handler passes the sender and args to the matching view model method. It then
 * marks the event handled, so handlers on ancestor elements skip it.
 */
using System.Windows;
using System.Windows.Controls;

using MiviNor.Client.Infrastructure.ViewModels.Feeds;
using MiviNor.WPFControls;

namespace MiviNor.Client.UI.Views.Feeds
{
  public partial class IndexableMillFeedsSpeedsView : UserControl
  {
    /// <summary>
    /// Null when DataContext is not an IndexableMillFeedsSpeedsViewModel.
    /// </summary>
    public IndexableMillFeedsSpeedsViewModel ViewModel { get { return DataContext as IndexableMillFeedsSpeedsViewModel; } }
    public IndexableMillFeedsSpeedsView()
    {
      InitializeComponent();

      //Handle events raised by the FeedsSpeedSliderViews for when the user changes the value on a slider
      AddHandler(FeedsSpeedsSlider.RecalculatePartialFeedsSpeedsEvent, new RoutedEventHandler(recalculatePartialFeedsSpeeds));
      AddHandler(FeedsSpeedsSlider.RecalculateRefreshFeedsSpeedsEvent, new RoutedEventHandler(recalculateRefreshFeedsSpeeds));
    }

    private void recalculatePartialFeedsSpeeds(object obj, RoutedEventArgs args)
    {
      ViewModel.RecalculatePartialAllFeedsSpeeds(obj, args);
      args.Handled = true;
    }

    private void recalculateRefreshFeedsSpeeds(object obj, RoutedEventArgs args)
    {
      ViewModel.RecalculateRefreshAllFeedsSpeeds(obj, args);
      args.Handled = true;
    }
  }
}
