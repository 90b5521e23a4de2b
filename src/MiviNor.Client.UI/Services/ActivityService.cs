using System;
using System.ComponentModel.Composition;
using System.Windows;

using MiviNor.Client.Infrastructure.Controllers;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Common;
using MiviNor.WPFControls.Windows;

namespace MiviNor.Client.UI.Services
{
  [Export(typeof(IActivityService))]
  public class ActivityService : IActivityService
  {
    /// <summary>
    /// A single window is reused. StartActivity only creates one when none exists, so a second
    /// start before EndActivity keeps the first title.
    /// </summary>
    private ActivityWindow _theActivityWindow;

    /// <summary>
    /// A SizeChanged handler is attached on every call and stays attached after EndActivity. Later
    /// resizes do nothing because the window field is then null.
    /// </summary>
    public void StartActivity(string waitMessage, FrameworkElement hostingView)
    {
      // Create the ActivityWindow
      if (_theActivityWindow == null)
      {
        _theActivityWindow = new ActivityWindow
        {
          Title                 = waitMessage
        };
      }

      // Observe size changes of the UI element that is hosting the ActivityWindow
      hostingView.SizeChanged += OnHostingViewSizeChanged;

      // Size and position the ActivityWindow to cover the hosting view
      sizeActivityWindow(hostingView);

      // Show it
      _theActivityWindow.Show();
    }

    /// <summary>
    /// This can be called from any thread. From a background thread the close runs synchronously on
    /// the UI thread, so the window is gone when this returns.
    /// </summary>
    public void EndActivity()
    {
      // Get the UI thread
      IDispatcherContext uiDispatcher = Common.ApplicationObjectsProvider.Instance.Get<IDispatcherContext>();

      // If all the work that needs to be done is on the UI thread, hide the
      // ActivityWindow synchronously. This is necessary for the action to work in Presentation Designer
      if (uiDispatcher.CheckAccess())
      {
        closeActivity();
        return;
      }
      
      // Close the ActivityWindow
      uiDispatcher.Invoke(new Action(closeActivity));
    }



    private void closeActivity()
    {
      if (_theActivityWindow != null)
      {
        _theActivityWindow.Close();
      }
      // Clearing the field lets the next StartActivity build a new window and turns later size
      // changes into no-ops.
      _theActivityWindow = null;

    }

    private void OnHostingViewSizeChanged(object sender, SizeChangedEventArgs e) { sizeActivityWindow((FrameworkElement)sender); }

    private void sizeActivityWindow(FrameworkElement hostingView)
    {
      //If the activity window is not shown, do not continue resizing
      if (_theActivityWindow == null)
      {
        return;
      }
      // Size the activity window to the hosting view
      var activityWindow = _theActivityWindow;
      activityWindow.Width = hostingView.ActualWidth;
      activityWindow.Height = hostingView.ActualHeight;

      // Position the activity window at the upper left corner of the hosting view
      Point ulCorner = hostingView.PointToScreen(new Point(0, 0));
      activityWindow.Left = ulCorner.X;
      activityWindow.Top = ulCorner.Y;
    }
  }
}
