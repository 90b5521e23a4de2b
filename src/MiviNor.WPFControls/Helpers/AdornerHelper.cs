using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using MiviNor.Enumerations.Constants;

namespace MiviNor.WPFControls.Helpers
{
    /// <summary>
    /// This class provides an attribute (IsAdornerVisible) that, when added to a thumb, will add an adorner with a marker displayed at the current position of the thumb.
    /// </summary>
    public class AdornerHelper
    {
        /// <summary>
        /// Represents the IsAdornerVisible dependency property.
        /// </summary>
        public static readonly DependencyProperty IsAdornerVisibleProperty =
            DependencyProperty.RegisterAttached("IsAdornerVisible", typeof (bool), typeof (AdornerHelper), new FrameworkPropertyMetadata(IsAdornerVisiblePropertyChanged));

        /// <summary>
        /// Gets IsAdornerVisible property.
        /// </summary>
        /// <param name="obj">DependencyObject object.</param>
        /// <returns>Returns a boolean indicting if adorner is visible.</returns>
        public static bool GetIsAdornerVisible(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsAdornerVisibleProperty);
        }

        /// <summary>
        /// Sets IsAdornerVisible property.
        /// </summary>
        /// <param name="obj">DependencyObject object.</param>
        /// <param name="value">Flag indicating if adorner is visible.</param>
        public static void SetIsAdornerVisible(DependencyObject obj, bool value)
        {
            obj.SetValue(IsAdornerVisibleProperty, value);
        }

        /// <summary>
        /// Called when the IsAdornerVisible property is changed.
        /// </summary>
        /// <param name="o">DependencyObject object that represents the element to which the property was added.</param>
        /// <param name="e">Event arguments.</param>
        private static void IsAdornerVisiblePropertyChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            // Only a Thumb gets a marker; on any other element the attached property is ignored.
            var thumb = o as Thumb;
            if (thumb == null)
            {
                return;
            }

            if (!(bool)e.NewValue)
            {
                thumb.DataContextChanged -= ThumbDataContextChanged;
                AdornerLayer layer = AdornerLayer.GetAdornerLayer(thumb);
                if (layer != null)
                {
                    RemoveRecommendationMarker(layer, thumb);
                }
                return;
            }

            // Make sure that the thumb's data context is not null.
            // In some cases this event will fire when making the thumb visible in the UI but before databinding occurs.
            // When this happens, the data context will have its original value set in xaml. When databinding does occur
            // the data context changed event will fire and the adorner will be displayed at that point.
            if (thumb.DataContext == null)
            {
                // Removing before adding keeps a single subscription when the property changes
                // several times before the data context is set, so the marker is not added once
                // per change.
                thumb.DataContextChanged -= ThumbDataContextChanged;
                thumb.DataContextChanged += ThumbDataContextChanged;
                return;
            }

            // With a data context already set, the marker is added at once rather than waiting for
            // DataContextChanged.
            ShowRecommendationMarker(thumb);
        }

        /// <summary>
        /// Called when the data context for the thumb changes.
        /// </summary>
        /// <param name="sender">The thumb whose data context changed.</param>
        /// <param name="e">Event arguments.</param>
        private static void ThumbDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var thumb = sender as Thumb;
            // The sender is the thumb that subscribed in IsAdornerVisiblePropertyChanged.
            if (thumb != null)
            {
                ShowRecommendationMarker(thumb);
            }
        }

        /// <summary>
        /// Adds a marker adorner over the thumb. The marker's look comes from the
        /// SliderMarkerControlTemplate resource, and its bindings use the thumb's data.
        /// </summary>
        private static void ShowRecommendationMarker(Thumb thumb)
        {
            // Get the adorner layer, if possible.
            AdornerLayer adornerLayer = AdornerLayer.GetAdornerLayer(thumb);
            // There is no adorner layer while the thumb has no AdornerDecorator above it in the
            // visual tree. In that case no marker is shown.
            if (adornerLayer == null)
            {
                return;
            }


            RemoveRecommendationMarker(adornerLayer, thumb);

            // TryFindResource returns null when no SliderMarkerControlTemplate is in scope. The
            // control then has no template and draws nothing.
            var decorator = new Control
                            {
                                Template = thumb.TryFindResource("SliderMarkerControlTemplate") as ControlTemplate,
                                HorizontalAlignment = HorizontalAlignment.Center,
                                VerticalAlignment = VerticalAlignment.Bottom,
                                DataContext = thumb.DataContext
                            };

            // The adorner is placed at the centre of the thumb, so the marker follows the thumb's
            // position.
            var adorner = new ExtendedAdorner(decorator, thumb, AdornerPlacement.Center, AdornerPlacement.Center, 1, 18);
            adornerLayer.Add(adorner);
        }

        private static void RemoveRecommendationMarker(AdornerLayer adornerLayer, Thumb thumb)
        {
            Adorner[] adorners = adornerLayer.GetAdorners(thumb);
            if (adorners == null)
            {
                return;
            }
            foreach (var existing in adorners)
            {
                if (existing is ExtendedAdorner)
                {
                    adornerLayer.Remove(existing);
                }
            }
        }
    }
}
