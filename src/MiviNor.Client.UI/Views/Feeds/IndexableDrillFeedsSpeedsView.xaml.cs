/*
 * Code-behind for the indexable drill feeds-and-speeds control. It catches the partial and full
 * recalculation routed events from FeedsSpeedsSlider and passes each, with its sender and
 * arguments, to the same-named pair of methods on an IndexableDrillFeedsSpeedsViewModel
 * DataContext.
 */
using MiviNor.Client.Infrastructure.ViewModels.Feeds;
using MiviNor.WPFControls;
using System.Windows;
using System.Windows.Controls;

namespace MiviNor.Client.UI.Views.Feeds
{
    /// <summary>
    /// Interaction logic for IndexableDrillFeedsSpeedsView.xaml
    /// </summary>
    public partial class IndexableDrillFeedsSpeedsView : UserControl
    {
        public IndexableDrillFeedsSpeedsView()
        {
            this.InitializeComponent();
            // Partial events go to RecalculatePartialFeedsSpeeds and full events to
            // RecalculateFullFeedsSpeeds.
            this.AddHandler(FeedsSpeedsSlider.RecalculatePartialFeedsSpeedsEvent, new RoutedEventHandler(this.RecalculatePartialFeedsSpeeds));
            this.AddHandler(FeedsSpeedsSlider.RecalculateFullFeedsSpeedsEvent, new RoutedEventHandler(this.RecalculateFullFeedsSpeeds));
        }

        private void RecalculatePartialFeedsSpeeds(object obj, RoutedEventArgs args)
        {
            // Without a matching view model, nothing is recalculated and the event is not marked
            // handled.
            if (this.DataContext == null || !(this.DataContext is IndexableDrillFeedsSpeedsViewModel)) { return; }

            (this.DataContext as IndexableDrillFeedsSpeedsViewModel).RecalculatePartialAllFeedsSpeeds(obj, args);

            // Handled only after the view model has run, so the event stops here.
            args.Handled = true;
        }

        private void RecalculateFullFeedsSpeeds(object obj, RoutedEventArgs args)
        {
            // Same guard as the partial handler: any other DataContext lets the event pass on.
            if (this.DataContext == null || !(this.DataContext is IndexableDrillFeedsSpeedsViewModel)) { return; }

            (this.DataContext as IndexableDrillFeedsSpeedsViewModel).RecalculateFullAllFeedsSpeeds(obj, args);

            args.Handled = true;
        }
    }
}
