using System.Windows;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Common;


namespace MiviNor.WPFControls.Helpers
{
    /// <summary>
    /// Setting IsSupported to true on an element ends the current activity the first time that
    /// element loads.
    /// </summary>
    public class CloseActivityBehavior
    {
        #region Declarations

        /// <summary>
        /// Represents the IsSupported dependency property.
        /// </summary>
        public static readonly DependencyProperty IsSupportedProperty =
            DependencyProperty.RegisterAttached("IsSupported", typeof(bool), typeof(CloseActivityBehavior), new FrameworkPropertyMetadata(OnIsSupportedChangedCallback));
        
        #endregion

        #region Methods

        /// <summary>
        /// Gets the IsSupported dependency property.
        /// </summary>
        /// <param name="obj">Object to be checked.</param>
        /// <returns>Returns IsSupported dependency property.</returns>
        public static bool GetIsSupported(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsSupportedProperty);
        }

        /// <summary>
        /// Sets the IsSupported dependency property.
        /// </summary>
        /// <param name="obj">Object to be assigned the property with.</param>
        /// <param name="value">Value to be assigned.</param>
        public static void SetIsSupported(DependencyObject obj, bool value)
        {
            obj.SetValue(IsSupportedProperty, value);
        }

        /// <summary>
        /// Called when the dependency property gets value.
        /// </summary>
        /// <param name="depObj">DependencyObject depObj</param>
        /// <param name="e">DependencyPropertyChangedEventArgs e</param>
        private static void OnIsSupportedChangedCallback(DependencyObject depObj, DependencyPropertyChangedEventArgs e)
        {
            // A direct cast, so attaching to an element that is not a FrameworkElement throws
            // InvalidCastException.
            var element = (FrameworkElement)depObj;

            // Only true subscribes. Setting false leaves an earlier subscription in place.
            if ((bool)e.NewValue)
            {
                element.Loaded += OnLoaded;
            }

        }

        private static void OnLoaded(object sender, RoutedEventArgs e)
        {
            ((FrameworkElement) sender).Loaded -= OnLoaded;

            IActivity activity = ApplicationObjectsProvider.Instance.Get<IActivity>();
            // Without an activity or its ApplicationActions nothing is ended.
            if (activity != null && activity.ApplicationActions != null)
            {
                activity.ApplicationActions.EndActivity();
            }
        }
        #endregion

        
    }
}
