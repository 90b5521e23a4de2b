/*
 * Loads a view's data once, the first time the view is loaded, while the application's wait
 * activity is shown. When IsSupported turns true outside the designer, a one-shot Loaded handler
 * takes the DataContext as an ISupportsDataUpdate, starts an activity with its WaitMessage and
 * calls UpdateData in a task. The activity is ended on both success and failure, and a failure
 * also shows the returned error message in a message box. Nothing loads if the DataContext does
 * not implement the interface at load time or no activity service is registered.
 */
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.View;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Common;

namespace MiviNor.WPFControls.Helpers
{
    public class LoadDataWithOverlayWaitingBehavior
    {
        public static readonly DependencyProperty IsSupportedProperty = DependencyProperty.RegisterAttached(
            "IsSupported", typeof(bool), typeof(LoadDataWithOverlayWaitingBehavior),
            new FrameworkPropertyMetadata((PropertyChangedCallback)OnIsSupportedChangedCallback));        

        public static bool GetIsSupported(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsSupportedProperty);
        }

        public static void SetIsSupported(DependencyObject obj, bool value)
        {
            obj.SetValue(IsSupportedProperty, value);
        }

        static void OnIsSupportedChangedCallback(DependencyObject depObj, DependencyPropertyChangedEventArgs e)
        {
            var element = (FrameworkElement)depObj;
            if ((bool)e.NewValue)
            {
                if (DesignerProperties.GetIsInDesignMode(element))
                    return;

                element.Loaded += OnLoaded;
            }
        }

        static void OnLoaded(object sender, RoutedEventArgs e)
        {
            var element = (FrameworkElement)sender;
            // Detaching here means that a view which is unloaded and loaded again does not reload
            // its data.
            element.Loaded -= OnLoaded;

            var viewModel = element.DataContext as ISupportsDataUpdate;
            var activityService = ApplicationObjectsProvider.Instance.Get<IActivity>();

            if (viewModel != null && activityService != null && activityService.ApplicationActions != null)
            {
                activityService.ApplicationActions.StartActivity(viewModel.WaitMessage);
                Task.Factory.StartNew(() =>
                {
                    object errorMessage;
                    if (!viewModel.UpdateData(out errorMessage))
                    {
                        var messageBox = ApplicationObjectsProvider.Instance.Get<System.ComponentModel.Composition.Hosting.CompositionContainer>()
                            .GetExportedValue<IMessageBox>();

                        // The activity is ended before the message is shown, so the wait state is
                        // cleared before the error appears.
                        activityService.ApplicationActions.EndActivity();
                        messageBox.Show(errorMessage.ToString(), Resource.Error, MessageBoxButton.OK);
                        return;
                    }

                    activityService.ApplicationActions.EndActivity();
                    return;
                });

            }
        }
    }
}
