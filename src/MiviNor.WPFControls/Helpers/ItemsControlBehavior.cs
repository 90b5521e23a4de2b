using System.Windows;
using System.Windows.Controls;
using MiviNor.Client.Infrastructure.Managers;

namespace MiviNor.WPFControls.Helpers
{
    /// <summary>
    /// This class implements the behaviors for ItemsControl
    /// </summary>
    public class ItemsControlBehavior
    {
        #region Public Attached Property

        /// <summary>
        /// property to bring selected item to be in view
        /// </summary>
        public static readonly DependencyProperty BringInViewProperty =
            DependencyProperty.RegisterAttached(name: "BringInView", propertyType: typeof(NotifyObject),
                                                ownerType: typeof(ItemsControlBehavior),
                                                defaultMetadata: new FrameworkPropertyMetadata(
                                                    propertyChangedCallback:
                                                    new PropertyChangedCallback(
                                                        OnBringInViewPropertyChangedCallback)));

        /// <summary>
        /// Gets the value for the BringInViewProperty attached property
        /// </summary>
        public static NotifyObject GetBringInView(DependencyObject obj)
        {
            return (NotifyObject) obj.GetValue(dp: BringInViewProperty);
        }

        /// <summary>
        /// Sets the value for the BringInViewProperty attached property
        /// </summary>
        public static void SetBringInView(DependencyObject obj, NotifyObject value)
        {
            obj.SetValue(dp: BringInViewProperty, value: value);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// call when bring in view property is changed
        /// </summary>
        /// <param name="depObject">DependencyObject</param>
        /// <param name="e">DependencyPropertyChangedEventArgs</param>
        private static void OnBringInViewPropertyChangedCallback(DependencyObject depObject,
                                                                 DependencyPropertyChangedEventArgs e)
        {
            // The container exists only if the item is in the collection and its container has
            // been generated; otherwise the result is null and nothing scrolls.
            if (depObject is ItemsControl viewModelOrderList && e.NewValue is NotifyObject)
            {
                var viewRowElement =
                    viewModelOrderList.ItemContainerGenerator.ContainerFromItem(item: e.NewValue) as FrameworkElement;
                // Setting the same object again does not change the value, so the callback does
                // not run and the item is not scrolled into view a second time.
                viewRowElement?.BringIntoView();
            }
        }
        #endregion
    }
}
