/*
 * Registers views through an attached IsSupported property and uses one shared timer to flip the
 * pages of a ResourcesView with a fade. A registered ResourcesView supplies the storyboards and
 * the page view model, while every other registered element joins a static list of fade targets
 * until it unloads. On each tick the handler requires a ResourcesView that has no focus, is not in
 * design mode and has more than one page. It then either advances straight to an unloaded next
 * page or fades the first data-bound target out, advances in the completion handler and fades it
 * back in. All state is static, so one timer and the last registered ResourcesView serve every
 * instance.
 */
using MiviNor.Client.Infrastructure.Views;
using MiviNor.Client.UI.Views.Welcome;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Media;
using System.Windows;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using MiviNor.Client.Infrastructure.ViewModels.Welcome;

namespace MiviNor.Client.UI.Helpers {
    public class ResourceViewAnimationBehavior {
        public readonly static DependencyProperty IsSupportedProperty;

        readonly static List<FrameworkElement> __views;
        private static ResourcesView _resourcesView;
        /// <summary>
        /// Created and started in the static constructor, so ticking begins as soon as the type is
        /// initialized, whether or not a ResourcesView has been registered yet.
        /// </summary>
        readonly static DispatcherTimer __timer;

        public static bool GetIsSupported (DependencyObject obj) {
            return (bool) obj.GetValue (IsSupportedProperty);
        }

        public static void SetIsSupported (DependencyObject obj, bool value) {
            obj.SetValue (IsSupportedProperty, value);
        }

        static ResourceViewAnimationBehavior () {
            IsSupportedProperty = DependencyProperty.RegisterAttached ("IsSupported", typeof (bool),
                typeof (ResourceViewAnimationBehavior), new FrameworkPropertyMetadata (OnIsSupportedChangedCallback));

            __views = new List<FrameworkElement> ();

            // The first tick comes after 60 seconds; the tick handler then drops the interval to
            // 30 seconds for every later tick.
            __timer = new DispatcherTimer {
                Interval = TimeSpan.FromSeconds (60),
                IsEnabled = true
            };
            __timer.Start ();

            __timer.Tick += (sender1, eventArgs1) => {
                if (__timer.Interval == TimeSpan.FromSeconds (60)) {
                    __timer.Interval = TimeSpan.FromSeconds (30);
                }

                if (_resourcesView == null)
                    return;

                // Flipping is skipped while the user has focus anywhere inside the view, so the
                // page does not change under them.
                if (_resourcesView.IsFocused || _resourcesView.IsKeyboardFocusWithin)
                    return;

                if (DesignerProperties.GetIsInDesignMode (_resourcesView))
                    return;

                ResourcesViewModel viewModel = _resourcesView.DataContext as ResourcesViewModel;
                if (viewModel == null)
                    return;

                if (viewModel.Pages.Count == 1)
                    return; // There's nothing to flip!

                ISupportsLoading page = viewModel.GetNextPage () as ISupportsLoading;

                // When the upcoming page has not loaded, the command advances to it with no fade;
                // otherwise the page change happens inside the fade sequence.
                if (page != null && page.IsLoaded == false) {
                    // Make sure to preload content before displaying it
                    viewModel.GoToNextPageCommand.Execute (null);
                } else {
                    AnimateViews ();
                }
            };
        }

        static void OnIsSupportedChangedCallback (DependencyObject depObject, DependencyPropertyChangedEventArgs eventArgs) {
            // Only a true value registers an element; setting it to false does not remove
            // anything.
            if (((bool) eventArgs.NewValue == false) || eventArgs.NewValue == null)
                return;

            FrameworkElement frameworkElement = (FrameworkElement) depObject;

            if (frameworkElement is ResourcesView) {
                // The ResourcesView is held in its own field, not in __views, and a later
                // registration replaces it.
                _resourcesView = frameworkElement as ResourcesView;
                return;
            }

            if (!__views.Contains (frameworkElement)) {
                __views.Add (frameworkElement);
            }

            // Unloaded takes the element out of __views again, so the list only holds elements
            // that are still loaded.
            frameworkElement.Unloaded += OnUnloaded;
        }

        static void OnUnloaded (object sender, RoutedEventArgs e) {
            FrameworkElement frameworkElement = (FrameworkElement) sender;
            if (__views.Contains (frameworkElement)) {
                __views.Remove (frameworkElement);
            }

            frameworkElement.Unloaded -= OnUnloaded;
        }

        static void AnimateViews () {
            Storyboard fadeOutStoryboard = (Storyboard) _resourcesView.Resources ["AnimateFadeOut"];
            // Only the first target with a DataContext is animated: with three registered views
            // where only the second is bound, the second one fades.
            FrameworkElement theView = __views.FirstOrDefault (view => view.DataContext != null);

            if (theView != null) {
                // Completed is attached for each run and detached in the handler, so each fade-out
                // advances the page exactly once.
                fadeOutStoryboard.Completed += OnFadeOutStoryboardCompleted;
                fadeOutStoryboard.Begin (theView);
            }
        }

        static void OnFadeOutStoryboardCompleted (object sender, EventArgs e) {
            ((Storyboard) _resourcesView.Resources ["AnimateFadeOut"]).Completed -= OnFadeOutStoryboardCompleted;

            ResourcesViewModel viewModel = _resourcesView.DataContext as ResourcesViewModel;
            if (viewModel != null) {
                // The page changes while the target is faded out, so the new content only appears
                // during the fade-in.
                viewModel.GoToNextPageCommand.Execute (null);
            }

            // Looked up again because targets may have unloaded or lost their DataContext while
            // the fade-out ran.
            FrameworkElement theView = __views.FirstOrDefault (view => view.DataContext != null);
            if (theView != null) {
                Storyboard fadeInStoryboard = (Storyboard) _resourcesView.Resources ["AnimateFadeIn"];
                fadeInStoryboard.Begin (theView);
            }
        }
    }
}
