/*
 * Code-behind for the reamer feeds-and-speeds control. The partial and full FeedsSpeedsSlider
 * recalculation events are routed to RecalculatPartialFeedsSpeeds and RecalculateFullFeedsSpeeds,
 * which call the matching methods on a ReamerFeedsSpeedsViewModel DataContext.
 */
using MiviNor.Client.Infrastructure.ViewModels.Feeds;
using MiviNor.WPFControls;
using System.Windows;
using System.Windows.Controls;

namespace MiviNor.Client.UI.Views.Feeds
{
    /// <summary>
    /// Interaction logic for ReamerFeedsSpeedsView.xaml
    /// </summary>
    public partial class ReamerFeedsSpeedsView : UserControl
    {
        public ReamerFeedsSpeedsView()
        {
            this.InitializeComponent();
            // The partial event's handler is the method named RecalculatPartialFeedsSpeeds, so any
            // rename must be made in both places.
            this.AddHandler(FeedsSpeedsSlider.RecalculatePartialFeedsSpeedsEvent, new RoutedEventHandler(this.RecalculatPartialFeedsSpeeds));
            this.AddHandler(FeedsSpeedsSlider.RecalculateFullFeedsSpeedsEvent, new RoutedEventHandler(this.RecalculateFullFeedsSpeeds));
        }

        private void RecalculateFullFeedsSpeeds(object obj, RoutedEventArgs args)
        {
            // The event is only forwarded and handled when the DataContext is a
            // ReamerFeedsSpeedsViewModel.
            if (this.DataContext == null || !(this.DataContext is ReamerFeedsSpeedsViewModel))
            {
                return;
            }

            (this.DataContext as ReamerFeedsSpeedsViewModel).RecalculateFullAllFeedsSpeeds(obj, args);

            // Setting Handled stops the full recalculation event from routing to outer elements.
            args.Handled = true;
        }

        private void RecalculatPartialFeedsSpeeds(object obj, RoutedEventArgs args)
        {
            // If the DataContext does not match, the partial event keeps routing unhandled.
            if (this.DataContext == null || !(this.DataContext is ReamerFeedsSpeedsViewModel))
            {
                return;
            }

            (this.DataContext as ReamerFeedsSpeedsViewModel).RecalculatePartialAllFeedsSpeeds(obj, args);

            args.Handled = true;
        }
    }
}
