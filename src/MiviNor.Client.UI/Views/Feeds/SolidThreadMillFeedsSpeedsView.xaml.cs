/*
 * Code-behind for the solid thread mill feeds-and-speeds control. It passes the two
 * FeedsSpeedsSlider recalculation events straight to its SolidThreadMillFeedsSpeedsViewModel
 * through a typed ViewModel property. It does no type check, so the DataContext must hold that
 * view model whenever the events fire.
 */
using MiviNor.Client.Infrastructure.ViewModels.Feeds;
using MiviNor.WPFControls;
using System.Windows;
using System.Windows.Controls;

namespace MiviNor.Client.UI.Views.Feeds
{
    /// <summary>
    /// Interaction logic for SolidThreadMillFeedsSpeedsView.xaml
    /// </summary>
    public partial class SolidThreadMillFeedsSpeedsView : UserControl
    {
        private SolidThreadMillFeedsSpeedsViewModel ViewModel
        {
            // Null whenever the DataContext is not a SolidThreadMillFeedsSpeedsViewModel.
            get { return this.DataContext as SolidThreadMillFeedsSpeedsViewModel; }
        }

        public SolidThreadMillFeedsSpeedsView()
        {
            this.InitializeComponent();
            this.AddHandler(FeedsSpeedsSlider.RecalculatePartialFeedsSpeedsEvent, new RoutedEventHandler(this.RecalculatePartialFeedsSpeeds));
            this.AddHandler(FeedsSpeedsSlider.RecalculateFullFeedsSpeedsEvent, new RoutedEventHandler(this.RecalculateFullFeedsSpeeds));
        }

        private void RecalculateFullFeedsSpeeds(object obj, RoutedEventArgs args)
        {
            // Requires a matching DataContext; if ViewModel is null, this call throws
            // NullReferenceException.
            this.ViewModel.RecalculateFullAllFeedsSpeeds(obj, args);
            // Handled is set only after the call returns without throwing.
            args.Handled = true;
        }

        private void RecalculatePartialFeedsSpeeds(object obj, RoutedEventArgs args)
        {
            // Same precondition as the full handler: ViewModel must not be null.
            this.ViewModel.RecalculatePartialAllFeedsSpeeds(obj, args);
            args.Handled = true;
        }
    }
}
