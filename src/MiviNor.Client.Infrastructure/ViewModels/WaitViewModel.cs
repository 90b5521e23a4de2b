using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Common.ClientLocalizableResources;

namespace MiviNor.Client.Infrastructure.ViewModels
{
   /// <summary>
   /// Represents the view model for a wait screen.
   /// </summary>
   public class WaitViewModel : NotifyObject
   {
      #region Data Members

      /// <summary>
      /// Starts visible, so a new wait screen covers the view until a caller hides it.
      /// </summary>
      private bool   _isOverlayVisible = true;
      private string _waitMessage;

      /// <summary>
      /// Gets and sets the flag that specifies if the overlay is visible.
      /// </summary>
      public bool IsOverlayVisible
      {
         get
         {
            return _isOverlayVisible;
         }

         set
         {
            if (_isOverlayVisible != value)
            {
               _isOverlayVisible = value;
               RaisePropertyChanged(nameof(IsOverlayVisible));
            }
         }
      }

      /// <summary>
      /// Gets and sets the text to display on the wait form.
      /// </summary>
      public string WaitMessage
      {
         get
         {
            // A null message falls back to the localized loading text, so setting null restores
            // the default and the overlay never shows an empty message.
            if (_waitMessage == null)
            {
               return Resource.LoadingData;
            }

            return _waitMessage ;
         }

         set
         {
            if (_waitMessage != value)
            {
               _waitMessage = value;
               RaisePropertyChanged(nameof(WaitMessage));
            }
         }
      }

      #endregion
   }
}
