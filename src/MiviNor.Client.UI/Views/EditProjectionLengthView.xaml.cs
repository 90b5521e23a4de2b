/*
 * User control that catches the custom Slider's RefreshData routed event from elements inside it
 * and passes the event to the EditProjectionLengthViewModel held in DataContext.
 */
using System.Windows;
using System.Windows.Controls;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.WPFControls.Controls;

namespace MiviNor.Client.UI.Views
{
    /// <summary>
    /// Interaction logic for EditProjectionLengthView.xaml
    /// </summary>
    public partial class EditProjectionLengthView : UserControl
    {
        /// <summary>
        /// This is null unless DataContext is an EditProjectionLengthViewModel, and RefreshData
        /// depends on it being set.
        /// </summary>
        public EditProjectionLengthViewModel ViewModel => DataContext as EditProjectionLengthViewModel;
        public EditProjectionLengthView()
        {
            InitializeComponent();
            AddHandler(MiviNor.WPFControls.Controls.Slider.RefreshDataEvent, new RoutedEventHandler(RefreshData));
        }

        private void RefreshData(object obj, RoutedEventArgs args)
        {
          
                ViewModel.RefreshData(obj, args);
                // Marking the event handled stops handlers further along its route from reacting
                // to it.
                args.Handled = true;
           
        }
    }
}
