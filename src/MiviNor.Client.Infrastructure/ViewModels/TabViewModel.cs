/*
 * Abstract base for a tab that pairs a title and icon with a view as its content, leaving refresh
 * logic to each subclass.
 */
using System.Waf.Applications;
using System.Windows.Media;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Managers;

namespace MiviNor.Client.Infrastructure.ViewModels
{
   public abstract class TabViewModel : NotifyObject, IUpdate
   {
      protected TabViewModel()
      {
         // Tabs start visible unless a caller later clears this flag.
         IsVisible = true;
      }

      public string Title { get; set; }

      public ImageSource Icon { get; set; }

      public IView Content { get; set; }

      public bool IsVisible { get; set; }

      #region IUpdate Implementation

      public abstract void Update();

      #endregion
   }
}
