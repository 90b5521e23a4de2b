/*
 * Hosts a WebBrowser with back and forward buttons. Assigning Url navigates the browser, and
 * NavigationButtonVisibility shows or collapses the button panel; OnPropertyChanged handles both.
 * After each navigation, a script that swallows page script errors is injected and command state
 * is re-queried, so the buttons match the browser's history. On unload the buttons drop their
 * commands.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Input;
using System.Windows.Navigation;

namespace MiviNor.WPFControls.Controls
{
    public partial class WebBrowserUserControl
    {
        public static readonly DependencyProperty NavigationButtonVisibilityProperty = DependencyProperty.RegisterAttached(
            "NavigationButtonVisibility", typeof(bool), typeof(WebBrowserUserControl), new PropertyMetadata(true));

        public static void SetNavigationButtonVisibility(DependencyObject element, bool value)
        {
            element.SetValue(NavigationButtonVisibilityProperty, value);
        }

        public static bool GetNavigationButtonVisibility(DependencyObject element)
        {
            return (bool)element.GetValue(NavigationButtonVisibilityProperty);
        }

        public static readonly DependencyProperty UrlProperty = DependencyProperty.Register(
            "Url", typeof(string), typeof(WebBrowserUserControl));

        public string Url
        {
            get { return (string)GetValue(UrlProperty); }
            set { SetValue(UrlProperty, value); }
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if (e.Property == UrlProperty)
            {
                // A null or empty Url does not navigate, so clearing it leaves the current page
                // showing.
                if (!String.IsNullOrEmpty(Url))
                {
                    CurrentBrowser.Navigate(Url);
                }
            }
            else if (e.Property == NavigationButtonVisibilityProperty)
            {
                // The default value true raises no change, so the panel keeps its markup
                // visibility until the value is first set to false.
                var value = (bool) e.NewValue;
                NavigationButtonPanel.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        private void CurrentBrowserOnNavigated(object sender, NavigationEventArgs e)
        {
            try
            {
                var webBrowser = sender as WebBrowser;
                if (webBrowser?.Document == null) return;
                // The document is a COM object, so dynamic lets the DOM calls below bind at run
                // time.
                dynamic document = webBrowser.Document;
                var scriptElement = document.createElement("script");
                scriptElement.type = "text/javascript";
                // Returning true from window.onerror marks the error as handled, which stops the
                // browser from showing script error dialogs.
                scriptElement.text = "window.onerror = function(msg,url,line){return true;}";
                var headElement = document.head;
                headElement.appendChild(scriptElement);
                // CanGoBack and CanGoForward change on navigation without WPF knowing, so this
                // makes CommandManager re-run the CanExecute handlers below.
                CommandManager.InvalidateRequerySuggested();
            }
            catch (Exception) { }
        }

        private void BrowseBackCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CurrentBrowser != null && CurrentBrowser.CanGoBack;
        }

        private void BrowseBackExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            CurrentBrowser.GoBack();
        }

        private void BrowseForwardCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CurrentBrowser != null && CurrentBrowser.CanGoForward;
        }

        private void BrowseForwardExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            CurrentBrowser.GoForward();
        }

        private void WebBrowserUserControlOnUnloaded(object sender, RoutedEventArgs e)
        {
            // Clearing Command unsubscribes each button from its command's CanExecuteChanged.
            buttonBack.Command = null;
            buttonForward.Command = null;
        }
    }
}
