/*
 * Forwards the partial and full recalculation routed events declared on FeedsSpeedsSlider, raised
 * inside this grooving control, to the matching methods of its GroovingFeedsSpeedsViewModel
 * DataContext. Each event it forwards is marked handled.
 */
using MiviNor.Client.Infrastructure.ViewModels.Feeds;
using MiviNor.WPFControls;
using System.Windows;
using System.Windows.Controls;

namespace MiviNor.Client.UI.Views.Feeds
{
    /// <summary>
    /// Interaction logic for GroovingFeedsSpeedsView.xaml
    /// </summary>
    public partial class GroovingFeedsSpeedsView : UserControl
    {
        public GroovingFeedsSpeedsView()
        {
            this.InitializeComponent();
            // AddHandler is used because the events are declared on FeedsSpeedsSlider, not on this
            // control; a handler registered this way is skipped for events already marked handled.
            this.AddHandler(FeedsSpeedsSlider.RecalculatePartialFeedsSpeedsEvent, new RoutedEventHandler(this.RecalculatePartialFeedsSpeeds));
            this.AddHandler(FeedsSpeedsSlider.RecalculateFullFeedsSpeedsEvent, new RoutedEventHandler(this.RecalculateFullFeedsSpeeds));
        }

        private void RecalculatePartialFeedsSpeeds(object obj, RoutedEventArgs args)
        {
            // If the DataContext is not a GroovingFeedsSpeedsViewModel, the event is left
            // unhandled and keeps routing.
            if (this.DataContext == null || !(this.DataContext is GroovingFeedsSpeedsViewModel)) { return; }

            (this.DataContext as GroovingFeedsSpeedsViewModel).RecalculatePartialAllFeedsSpeeds(obj, args);

            // Marking the event handled keeps outer elements from recalculating again.
            args.Handled = true;
        }

        private void RecalculateFullFeedsSpeeds(object obj, RoutedEventArgs args)
        {
            if (this.DataContext == null || !(this.DataContext is GroovingFeedsSpeedsViewModel)) { return; }

            (this.DataContext as GroovingFeedsSpeedsViewModel).RecalculateFullAllFeedsSpeeds(obj, args);

            args.Handled = true;
        }
    }
}
