using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using System.Windows.Media;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Controllers.TaskMenuBarControllers;
using MiviNor.Client.Infrastructure.Managers;

namespace MiviNor.Client.Infrastructure.ViewModels
{
   /// <summary>
   /// A button on the task menu bar whose popup entries come from the supplied IMenuBarItems; with
   /// a null source it has no popup and only runs ClickAction.
   /// </summary>
   public class MenuBarItemViewModel : NotifyObject
   {
      #region Data Members

      private string                                            _subTitle;
      private bool                                              _visible;
      private bool                                              _isSelected;
      private bool                                              _isEnabled;
      private readonly IMenuBarItems                            _menuBarItems;
      private BindingList<MenuItemViewModel>                    _menuItems     = new BindingList<MenuItemViewModel>();  // List of more detailed buttons under this button.
      private ICommand                                          _clickedCommand;
      #endregion

      /// <summary>
      /// Constructor.
      /// </summary>
      public MenuBarItemViewModel(IMenuBarItems menuBarItems)
      {
         _menuBarItems = menuBarItems;
         // Goes through the property so the item starts enabled; the backing field alone would
         // default to false.
         IsEnabled = true;
      }

      /// <summary>
      /// Gets and sets a unique identifier for this menu bar item.
      /// </summary>
      public string UniqueId { get; set; }

      /// <summary>
      /// Gets and sets a subtitle.
      /// </summary>
      public string SubTitle
      {
         get
         {
            return _subTitle;
         }
         set
         {
            if (_subTitle != value)
            {
               _subTitle = value;
               RaisePropertyChanged(nameof(SubTitle));
            }
         }
      }

      public bool HasChildren
      {
         get
         {
            // Queries the source on every read, so the answer tracks the current popup items, but
            // no change is raised when they change.
            return _menuBarItems != null && _menuBarItems.GetPopupItems().Any();
         }
      }

      /// <summary>
      /// Gets and sets the action invoked when the menu bar item is clicked.
      /// </summary>
      public Action<MenuBarItemViewModel> ClickAction { get; set; }

      /// <summary>
      /// Gets and sets the menu bar item description.
      /// </summary>
      public string Description { get; set; }

      /// <summary>
      /// Gets and sets the actual name of the menu bar item.
      /// </summary>
      public string Name { get; set; }

      /// <summary>
      /// Gets and sets the image for the menu bar item.
      /// </summary>
      public ImageSource Image { get; set; }

      /// <summary>
      /// Gets and sets a flag that specifies if the menu item is enabled.
      /// </summary>
      public bool IsEnabled
      {
         get { return _isEnabled; }
         set
         {
            if (_isEnabled != value)
            {
               _isEnabled = value;
               RaisePropertyChanged(nameof(IsEnabled));
            }
         }
      }

      /// <summary>
      /// Gets and sets a flag that specifies if the menu bar item is visible.
      /// </summary>
      public bool Visible
      {
         get
         {
            return _visible;
         }
         set
         {
            if (_visible == value) { return; }
            _visible = value;
            RaisePropertyChanged(nameof(Visible));
         }
      }

      /// <summary>
      /// Gets and sets the menu items associated with the menu bar item.
      /// </summary>
      public BindingList<MenuItemViewModel> MenuItems
      {
         get
         {
            return _menuItems;
         }
         // No equality check, so assigning the same list still notifies the view.
         set
         {
            _menuItems = value;
            RaisePropertyChanged(nameof(MenuItems));
         }
      }

      /// <summary>
      /// Gets and sets the command associated with the menu bar item.
      /// </summary>
      public ICommand ClickedCommand
      {
         get
         {
            // Lazily creates a command that runs Clicked, so a default click works without any
            // setup; a command assigned through the setter replaces it.
            return _clickedCommand ?? (_clickedCommand = new SimpleCommand(Clicked));
         }

         set
         {
            if (_clickedCommand != value)
            {
               _clickedCommand = value;
               RaisePropertyChanged(nameof(ClickedCommand));
            }
         }
      }

      /// <summary>
      /// Gets and sets a flag that specifies if the menu bar item is selected.
      /// </summary>
      public bool IsSelected
      {
         get
         {
            return _isSelected;
         }

         // Always notifies, even when the value is unchanged.
         set
         {
            _isSelected = value;
            RaisePropertyChanged(nameof(IsSelected));
         }
      }

      /// <summary>
      /// Called when the menu bar item is clicked.
      /// </summary>
      public void Clicked(object obj)
      {
         if (_menuBarItems != null)
         {
            // A new list replaces the old one so the bound popup rebuilds from the current popup
            // items instead of accumulating earlier ones.
            MenuItems = new BindingList<MenuItemViewModel>();
            // Adds to the field just assigned through MenuItems, so the items land in the list the
            // view is already bound to.
            _menuBarItems.GetPopupItems().ToList().ForEach(p => _menuItems.Add(p));
         }

         // Runs after the popup list is rebuilt, so the action sees this item's current MenuItems.
         if (ClickAction != null)
         {
            ClickAction(this);
         }
      }
   }
}
