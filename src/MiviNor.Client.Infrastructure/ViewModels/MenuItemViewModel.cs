using System;
using System.Windows.Input;
using System.Windows.Media;
using MiviNor.Client.Infrastructure.Managers;

namespace MiviNor.Client.Infrastructure.ViewModels
{
   /// <summary>
   /// One popup entry under a menu bar item; only Visible and LineVisible report changes, so other
   /// properties must be set before the item is bound.
   /// </summary>
   public class MenuItemViewModel : NotifyObject
   {
      #region Private Members

      private bool _lineVisible;
      private bool _visible;

      #endregion
      /// <summary>
      /// Gets and sets a unique identifier for the menu item.
      /// </summary>
      public string UniqueId { get; set; }

      /// <summary>
      /// Gets or sets the name to display for the item.
      /// </summary>
      public string Name { get; set; }

      /// <summary>
      /// Gets and sets the image to display for the menu item.
      /// </summary>
      public ImageSource Image { get; set; }

      /// <summary>
      /// Gets and sets payload associated with the menu Item.
      /// </summary>
      public object Tag { get; set; }

      /// <summary>
      /// Gets whether the menu item image is visible.
      /// </summary>
      public bool ImageVisible
      {
         // Derived from Image with no change notification of its own; changing Image after binding
         // leaves this value stale in the view.
         get
         {
            return (Image != null);
         }
      }

      /// <summary>
      /// Gets and sets the value for the tooltip for the menu item.
      /// </summary>
      public String ToolTip { get; set; }

      /// <summary>
      /// Gets and sets a flag that specifies if the menu item is enabled.
      /// </summary>
      public bool IsEnabled { get; set; }

      /// <summary>
      /// Gets and sets the command invokded when the item is selected.
      /// </summary>
      public ICommand SelectedCommand { get; set; }

      /// <summary>
      /// Gets and sets a flag that specifies if the menu item is visible.
      /// </summary>
      public bool Visible
      {
         get
         {
            return _visible;
         }
         set
         {
            // Skips notification when the value is unchanged, avoiding redundant layout updates in
            // bound views.
            if (_visible == value) { return; }
            _visible = value;
            RaisePropertyChanged(nameof(Visible));
         }
      }

      /// <summary>
      /// Gets and sets a flag that specifies if the line below the menu item is visible.
      /// </summary>
      public bool LineVisible
      {
         get
         {
            return _lineVisible;
         }
         set
         {
            if (_lineVisible == value)
            {
               return;
            }

            _lineVisible = value;
            RaisePropertyChanged(nameof(LineVisible));
         }
      }

      /// <summary>
      /// Gets and sets additional information about the menu item.
      /// </summary>
      public string AdditionalDetails { get; set; }
   }
}
