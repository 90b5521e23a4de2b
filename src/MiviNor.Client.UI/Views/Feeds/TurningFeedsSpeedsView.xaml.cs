/*
 * Code-behind for the turning feeds-and-speeds control. It maps the FeedsSpeedsSlider partial
 * event to UpdateFeedsSpeeds and the full event to RecalcFeedsSpeeds, and each calls the
 * corresponding TurningFeedsSpeedsViewModel method on the DataContext.
 */
using MiviNor.Client.Infrastructure.ViewModels.Feeds;
using MiviNor.WPFControls;
using System.Windows;
using System.Windows.Controls;

namespace MiviNor.Client.UI.Views.Feeds
{
    /// <summary>
    /// Interaction logic for TurningFeedsSpeedsView.xaml
    /// </summary>
    public partial class TurningFeedsSpeedsView : UserControl
    {
        public TurningFeedsSpeedsView()
        {
            this.InitializeComponent();
            // The handler names differ from the event names: UpdateFeedsSpeeds serves the partial
            // event and RecalcFeedsSpeeds the full one.
            this.AddHandler(FeedsSpeedsSlider.RecalculatePartialFeedsSpeedsEvent, new RoutedEventHandler(this.UpdateFeedsSpeeds));
            this.AddHandler(FeedsSpeedsSlider.RecalculateFullFeedsSpeedsEvent, new RoutedEventHandler(this.RecalcFeedsSpeeds));
        }

        private void RecalcFeedsSpeeds(object obj, RoutedEventArgs args)
        {
            // Only a TurningFeedsSpeedsViewModel DataContext leads to a recalculation; otherwise
            // the event is not handled.
            if (this.DataContext == null || !(this.DataContext is TurningFeedsSpeedsViewModel))
            {
                return;
            }

            (this.DataContext as TurningFeedsSpeedsViewModel).RecalculateFullAllFeedsSpeeds(obj, args);

            // Marked handled so enclosing elements do not react to the same full recalculation.
            args.Handled = true;
        }

        private void UpdateFeedsSpeeds(object obj, RoutedEventArgs args)
        {
            // With a mismatched or null DataContext, the partial event passes through untouched.
            if (this.DataContext == null || !(this.DataContext is TurningFeedsSpeedsViewModel))
            {
                return;
            }

            (this.DataContext as TurningFeedsSpeedsViewModel).RecalculatePartialAllFeedsSpeeds(obj, args);

            args.Handled = true;
        }
    }
}
