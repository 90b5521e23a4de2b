/*
 * Declares showing a wait message over a hosting view and ending it.
 */
using System.Windows;

namespace MiviNor.Client.Infrastructure.Services
{
  public interface IActivityService
  {
    void StartActivity(string waitMessage, FrameworkElement hostingView);
    void EndActivity();
  }
}
