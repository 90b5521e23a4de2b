using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using MiviNor.Client.Infrastructure.Managers;

namespace MiviNor.Client.Infrastructure.ViewModels
{
   /// <summary>
   /// Holds the menu bar items and tracks which one is selected; items in HideAutomaticallyItems
   /// are shown only while they are the active item.
   /// </summary>
   public class TaskMenuBarViewModel : NotifyObject
   {
      #region Data Members

      private BindingList<MenuBarItemViewModel> _menuBarItems = new BindingList<MenuBarItemViewModel>();
      private bool _isEnabled;

      /// <summary>
      /// Constructor.
      /// </summary>
      public TaskMenuBarViewModel(List<MenuBarItemViewModel> menuItems)
      {
         // Copies the items into a BindingList so the view sees later additions; a null list
         // throws here.
         menuItems.ForEach(menuBarItemViewModel =>
                                     {
                                        _menuBarItems.Add(menuBarItemViewModel);
                                     });

         // Starts empty; callers add items that should appear only while active.
         HideAutomaticallyItems = new List<MenuBarItemViewModel>();
      }

      /// <summary>
      /// Sets the specified menu bar item as the currently active menu bar item.
      /// </summary>
      /// <param name="menuBarItem">Menu bar item being set to active.  Other menu items are set to inactive.</param>
      public void SetActiveMenuBarItem(MenuBarItemViewModel menuBarItem = null)
      {
         // Hides every auto-hide item first, so at most one of them, the active one, stays
         // visible.
         foreach (var info in HideAutomaticallyItems)
         {
            info.Visible = false;
         }

         // Only auto-hide items are made visible here; the Visible flag of other items is left as
         // it is.
         if (menuBarItem != null && HideAutomaticallyItems.Contains(menuBarItem))
         {
            menuBarItem.Visible = true;
         }

         // Selects exactly the given item and deselects the rest; passing null, the default,
         // clears the selection. An item not in the bar leaves every item deselected.
         _menuBarItems.ToList().ForEach(menuBarItemViewModel => menuBarItemViewModel.IsSelected = (menuBarItemViewModel == menuBarItem));
      }

      #endregion

      #region Public Properties

      public List<MenuBarItemViewModel> HideAutomaticallyItems { get; protected set; }

      /// <summary>
      /// Gets and sets the list of menu bar items to be displayed.
      /// </summary>
      public BindingList<MenuBarItemViewModel> MenuBarItems
      {
         get
         {
            return _menuBarItems;
         }

         set
         {
            _menuBarItems = value;
            RaisePropertyChanged(nameof(MenuBarItems));
         }
      }

      /// <summary>
      /// Gets and sets whether the menu bar is enabled or not.
      /// </summary>
      public bool IsEnabled
      {
         get { return _isEnabled; }

         set
         {
            _isEnabled = value;
            RaisePropertyChanged(nameof(IsEnabled));
         }
      }

      #endregion
   }
}
