/*
 * Code-behind for the rotating boring feeds-and-speeds control. It exposes its DataContext as a
 * typed ViewModel and maps FeedsSpeedsSlider events by name: the partial event goes to
 * UpdateFeedsSpeeds and the full event to RecalcFeedsSpeeds, and each calls the matching
 * RotatingBoringFeedsSpeedsViewModel method.
 */
using MiviNor.Client.Infrastructure.ViewModels.Feeds;
using MiviNor.WPFControls;
using System.Windows;
using System.Windows.Controls;

namespace MiviNor.Client.UI.Views.Feeds
{
    /// <summary>
    /// Interaction logic for RotatingBoringFeedsSpeedsView.xaml
    /// </summary>
    public partial class RotatingBoringFeedsSpeedsView : UserControl
    {
        public RotatingBoringFeedsSpeedsViewModel ViewModel
        {
            // The as cast yields null when the DataContext is missing or of another type, so
            // callers must check before use.
            get { return this.DataContext as RotatingBoringFeedsSpeedsViewModel; }
        }

        public RotatingBoringFeedsSpeedsView()
        {
            this.InitializeComponent();
            // Note that UpdateFeedsSpeeds handles the partial event and RecalcFeedsSpeeds the full
            // event.
            this.AddHandler(FeedsSpeedsSlider.RecalculatePartialFeedsSpeedsEvent, new RoutedEventHandler(this.UpdateFeedsSpeeds));
            this.AddHandler(FeedsSpeedsSlider.RecalculateFullFeedsSpeedsEvent, new RoutedEventHandler(this.RecalcFeedsSpeeds));
        }

        private void RecalcFeedsSpeeds(object obj, RoutedEventArgs args)
        {
            // This check guarantees that ViewModel is not null on the next call.
            if (this.DataContext == null || !(this.DataContext is RotatingBoringFeedsSpeedsViewModel))
            {
                return;
            }

            this.ViewModel.RecalculateFullAllFeedsSpeeds(obj, args);

            // The event is marked handled only after a full recalculation has actually run.
            args.Handled = true;
        }

        private void UpdateFeedsSpeeds(object obj, RoutedEventArgs args)
        {
            // Same guard for the partial event; a mismatch leaves the event unhandled.
            if (this.DataContext == null || !(this.DataContext is RotatingBoringFeedsSpeedsViewModel))
            {
                return;
            }

            (this.DataContext as RotatingBoringFeedsSpeedsViewModel).RecalculatePartialAllFeedsSpeeds(obj, args);

            args.Handled = true;
        }
    }
}
