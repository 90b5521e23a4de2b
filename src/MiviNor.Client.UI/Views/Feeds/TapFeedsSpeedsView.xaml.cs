/*
 * Code-behind for the tap feeds-and-speeds control. It registers for the partial and full
 * recalculation routed events declared by FeedsSpeedsSlider and hands each to the matching method
 * of a TapFeedsSpeedsViewModel DataContext.
 */
using MiviNor.Client.Infrastructure.ViewModels.Feeds;
using MiviNor.WPFControls;
using System.Windows;
using System.Windows.Controls;

namespace MiviNor.Client.UI.Views.Feeds
{
    /// <summary>
    /// Interaction logic for TapFeedsSpeedsView.xaml
    /// </summary>
    public partial class TapFeedsSpeedsView : UserControl
    {
        public TapFeedsSpeedsView()
        {
            this.InitializeComponent();
            // Each event kind has its own handler, so partial and full recalculations stay
            // separate.
            this.AddHandler(FeedsSpeedsSlider.RecalculatePartialFeedsSpeedsEvent, new RoutedEventHandler(this.RecalculatePartialFeedsSpeeds));
            this.AddHandler(FeedsSpeedsSlider.RecalculateFullFeedsSpeedsEvent, new RoutedEventHandler(this.RecalculateFullFeedsSpeeds));
        }

        private void RecalculateFullFeedsSpeeds(object obj, RoutedEventArgs args)
        {
            // Any other DataContext, or none, returns early and leaves the event to route onward.
            if (this.DataContext == null || !(this.DataContext is TapFeedsSpeedsViewModel)) { return; }

            (this.DataContext as TapFeedsSpeedsViewModel).RecalculateFullAllFeedsSpeeds(obj, args);

            // Handling the event here keeps parent controls from seeing it.
            args.Handled = true;
        }

        private void RecalculatePartialFeedsSpeeds(object obj, RoutedEventArgs args)
        {
            // Same guard as the full handler, for the partial recalculation path.
            if (this.DataContext == null || !(this.DataContext is TapFeedsSpeedsViewModel)) { return; }

            (this.DataContext as TapFeedsSpeedsViewModel).RecalculatePartialAllFeedsSpeeds(obj, args);

            args.Handled = true;
        }
    }
}
