/*
 * Sends the partial and full recalculation routed events from FeedsSpeedsSlider that reach this
 * control to its view model. Each handler passes the sender and args straight through. Unlike the
 * indexable and end-mill views, these handlers leave Handled unset, so handlers on ancestor
 * elements still receive the event.
 */
using System.Windows;
using System.Windows.Controls;

using MiviNor.Client.Infrastructure.ViewModels.Feeds;
using MiviNor.WPFControls;

namespace MiviNor.Client.UI.Views.Feeds
{
  public partial class ModularDrillFeedsSpeedsView : UserControl
  {
    /// <summary>
    /// Null when DataContext is of some other type.
    /// </summary>
    public ModularDrillFeedsSpeedsViewModel ViewModel { get { return DataContext as ModularDrillFeedsSpeedsViewModel; } }

    public ModularDrillFeedsSpeedsView()
    {
      InitializeComponent();

      //Handle events raised by the FeedsSpeedSliderViews for when the user changes the value on a slider
      AddHandler(FeedsSpeedsSlider.RecalculatePartialFeedsSpeedsEvent, new RoutedEventHandler(recalculatePartialFeedsSpeeds));
      AddHandler(FeedsSpeedsSlider.RecalculateFullFeedsSpeedsEvent, new RoutedEventHandler(recalculateFullFeedsSpeeds));
    }

    private void recalculateFullFeedsSpeeds(object obj, RoutedEventArgs args) { ViewModel.RecalculateFullAllFeedsSpeeds(obj, args); }

    private void recalculatePartialFeedsSpeeds(object obj, RoutedEventArgs args) { ViewModel.RecalculatePartialAllFeedsSpeeds(obj, args); }
  }
}
