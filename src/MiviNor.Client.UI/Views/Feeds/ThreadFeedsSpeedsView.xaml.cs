/*
 * Code-behind for the thread feeds-and-speeds control. It forwards both FeedsSpeedsSlider
 * recalculation events to a ThreadFeedsSpeedsViewModel read through a typed ViewModel property.
 * There is no guard, so that view model must be the DataContext.
 */
using MiviNor.Client.Infrastructure.ViewModels.Feeds;
using MiviNor.WPFControls;
using System.Windows;
using System.Windows.Controls;

namespace MiviNor.Client.UI.Views.Feeds
{
    /// <summary>
    /// Interaction logic for ThreadFeedsSpeedsView.xaml
    /// </summary>
    public partial class ThreadFeedsSpeedsView : UserControl
    {
        private ThreadFeedsSpeedsViewModel ViewModel
        {
            // Evaluates to null when the DataContext is absent or of a different type.
            get { return this.DataContext as ThreadFeedsSpeedsViewModel; }
        }
        
        public ThreadFeedsSpeedsView()
        {
            this.InitializeComponent();
            this.AddHandler(FeedsSpeedsSlider.RecalculatePartialFeedsSpeedsEvent, new RoutedEventHandler(this.RecalculatePartialFeedsSpeeds));
            this.AddHandler(FeedsSpeedsSlider.RecalculateFullFeedsSpeedsEvent, new RoutedEventHandler(this.RecalculateFullFeedsSpeeds));
        }

        private void RecalculateFullFeedsSpeeds(object obj, RoutedEventArgs args)
        {
            // Throws NullReferenceException if ViewModel is null, because nothing is checked
            // first.
            this.ViewModel.RecalculateFullAllFeedsSpeeds(obj, args);
            // Stops the event from routing further once the view model has run.
            args.Handled = true;
        }

        private void RecalculatePartialFeedsSpeeds(object obj, RoutedEventArgs args)
        {
            // Same unguarded call, for the partial recalculation.
            this.ViewModel.RecalculatePartialAllFeedsSpeeds(obj, args);
            args.Handled = true;
        }
    }
}
