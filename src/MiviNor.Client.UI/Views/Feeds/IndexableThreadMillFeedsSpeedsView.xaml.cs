/*
 * Code-behind for the indexable thread mill feeds-and-speeds control. It listens for the two
 * FeedsSpeedsSlider recalculation events and relays each to an
 * IndexableThreadMillFeedsSpeedsViewModel DataContext, marking the event handled whenever the
 * relay happens.
 */
using MiviNor.Client.Infrastructure.ViewModels.Feeds;
using MiviNor.WPFControls;
using System.Windows;
using System.Windows.Controls;

namespace MiviNor.Client.UI.Views.Feeds
{
    /// <summary>
    /// Interaction logic for IndexableThreadMillFeedsSpeedsView.xaml
    /// </summary>
    public partial class IndexableThreadMillFeedsSpeedsView : UserControl
    {
        public IndexableThreadMillFeedsSpeedsView()
        {
            this.InitializeComponent();
            // Registered on this control so the events are caught as they route up from the
            // sliders inside it.
            this.AddHandler(FeedsSpeedsSlider.RecalculatePartialFeedsSpeedsEvent, new RoutedEventHandler(this.RecalculatePartialFeedsSpeeds));
            this.AddHandler(FeedsSpeedsSlider.RecalculateFullFeedsSpeedsEvent, new RoutedEventHandler(this.RecalculateFullFeedsSpeeds));
        }

        private void RecalculateFullFeedsSpeeds(object obj, RoutedEventArgs args)
        {
            // A null DataContext or one of another type returns early and leaves the event
            // unhandled.
            if (this.DataContext == null || !(this.DataContext is IndexableThreadMillFeedsSpeedsViewModel)) { return; }

            (this.DataContext as IndexableThreadMillFeedsSpeedsViewModel).RecalculateFullAllFeedsSpeeds(obj, args);

            // The event goes no further once the full recalculation has run.
            args.Handled = true;
        }

        private void RecalculatePartialFeedsSpeeds(object obj, RoutedEventArgs args)
        {
            // Same type guard as the full handler; only the called view model method differs.
            if (this.DataContext == null || !(this.DataContext is IndexableThreadMillFeedsSpeedsViewModel)) { return; }

            (this.DataContext as IndexableThreadMillFeedsSpeedsViewModel).RecalculatePartialAllFeedsSpeeds(obj, args);

            args.Handled = true;
        }
    }
}
