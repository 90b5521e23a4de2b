/*
 * Builds one menu row per ButtonWithImageModel inside a ViewGroup, reusing rows left there by an
 * earlier build, and binds title, image, separator, visibility and enabled state. Each row's click
 * target is tagged with its list index, which links views and models both ways. OnPropertyChanged
 * updates the tagged view when a model changes, and OnClick looks up the model for the tapped
 * view. A tap either opens a popup submenu placed according to the button's screen quarter or runs
 * the model's Click task, with a loading state while it is unfinished. Dispose unsubscribes from
 * the models and removes click handlers from the rows.
 */
using System;
using System.Collections.Generic;
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MiviNor.CommonMobile;
using MiviNor.CommonMobile.Helpers;
using static MiviNor.CommonMobile.Logger;
using MiviNor.CommonMobile.Presenters.Jobs;
using MiviNor.MobilePresenters.Models;
using MiviNor.UI.Droid.FinalScreens;
using MiviNor.UI.Shared;

namespace MiviNor.UI.Droid.Infrastructure
{
    public class MenuHelper: IDisposable
    {
        private readonly ViewGroup _viewGroup;
        private readonly IList<ButtonWithImageModel> _menu;


        /// <summary>
        /// Disposing the returned object detaches the model PropertyChanged handlers and the row
        /// click handlers added by the constructor.
        /// </summary>
        public static IDisposable CreateMenu (ViewGroup viewGroup, IList<ButtonWithImageModel> menu, bool suppressLastSeparator=false )
        {
            return new MenuHelper(viewGroup, menu, suppressLastSeparator);
        }

        private MenuHelper(ViewGroup viewGroup, IList<ButtonWithImageModel> menu, bool suppressLastSeparator) {
            _viewGroup = viewGroup;
            _menu = menu;
            var inflator = LayoutInflater.FromContext(_viewGroup.Context);

            for (var i = 0; i < _menu.Count; i++) {
                var model = _menu[i];
                // If the group already holds a click target tagged with i, its parent row is
                // reused. Otherwise a new row is inflated unattached and only added to the group
                // at the end of the loop.
                var element = _viewGroup.FindViewWithTag(i)?.Parent as View ?? inflator.Inflate(Resource.Layout.MiviNorMenuElement, _viewGroup, false);
                var title = element.FindViewById<TextView>(Resource.Id.MenuButtonText);
                title.Text = Utils.SplitStringIntoShortLines(model.Title, 2);
                var image = element.FindViewById<ImageViewEx>(Resource.Id.MenuButtonImage);
                ImageHelper.SetUrlDrawable(image, model.Image);
                // The separator follows the model, except that suppressLastSeparator hides it on
                // the last item; with three items, only index 2 is affected.
                element.FindViewById(Resource.Id.MenuSeparator).Visibility = model.VerticalBarVisible && !(i == _menu.Count - 1 && suppressLastSeparator)
                    ? ViewStates.Visible
                    : ViewStates.Gone;
                element.Visibility = model.Visible ? ViewStates.Visible : ViewStates.Gone;

                var clickTarget = element.FindViewById(Resource.Id.MenuElement);
                // The list index stored here is how OnClick and OnPropertyChanged map between
                // views and models.
                clickTarget.Tag = i;
                clickTarget.Click += OnClick;
                ((ViewGroup)clickTarget).SetViewEnabled(model.Enabled);

                if (element.Parent == null)
                    _viewGroup.AddView(element);

                model.PropertyChanged += OnPropertyChanged;
            }
        }

        private void OnPropertyChanged (object sender, System.ComponentModel.PropertyChangedEventArgs e) {
            if (_viewGroup == null)
                return;
            var model = (ButtonWithImageModel) sender;
            // The list index doubles as the view tag; a model not in the list gives -1, which
            // matches no tag set by the constructor.
            var index = _menu.IndexOf(model);
            var view = _viewGroup.FindViewWithTag(index);
            if (view != null)
            {
                if (e.PropertyName == "Enabled")
                {
                    ((ViewGroup)view).SetViewEnabled(model.Enabled);
                    if (model.IsTooltip)
                    {
                        view.Enabled = model.IsTooltip;
                    }
                }

                else if (e.PropertyName == "Visible")
                    ((View)view.Parent).Visibility = model.Visible ? ViewStates.Visible : ViewStates.Gone;
                else if (e.PropertyName == "Title")
                    view.FindViewById<TextView>(Resource.Id.MenuButtonText).Text = model.Title;                                
                else if (e.PropertyName == "Tooltip")
                {
                    var tooltipButton = (View)view.FindViewById<TextView>(Resource.Id.MenuButtonTooltip);
                    tooltipButton.Visibility = model.IsTooltip ? ViewStates.Visible : ViewStates.Gone;
                    if (model.IsTooltip)
                    {
                        if (!view.Enabled) {
                            view.Enabled = model.IsTooltip;
                        }
                        view.Click += Tooltip_Click;
                    }
                    else
                    {
                        view.SetViewEnabled(model.Enabled);
                        view.Click -= Tooltip_Click;
                    }
                    // The tooltip text is kept on the tooltip view's Tag, where Tooltip_Click
                    // reads it.
                    tooltipButton.Tag = model.Tooltip;
                }                    
            }
        }

        private void Tooltip_Click(object sender, EventArgs e)
        {
            var button = (LinearLayout)sender;
            TooltipHelper.ShowTooltip(button.FindViewById<TextView>(Resource.Id.MenuButtonTooltip).Tag.ToString(), button).AndDoNothing();
        }

        /// <summary>
        /// Ignores taps on disabled views, tags outside the list and disabled items, then runs
        /// either the submenu path or the item's Click task.
        /// </summary>
        public async void OnClick (object sender, EventArgs e) {
            var view = (View)sender;                                    
            if (!view.Enabled)
               return;
            var index = GetIndexFromTag(view);
            if (index < 0 || index >= _menu.Count)
                return;
            var menuItem = _menu[index];
            if (!menuItem.Enabled)
                return;
            // Disabling blocks repeated taps until the delayed re-enable in finally, which runs on
            // every exit path, including the early returns.
            view.Enabled=false;
            try {
                if (menuItem.GetSubmenuItems != null) {
                    if (menuItem.PreGetSubmenuItems != null){
                        // A false result from PreGetSubmenuItems aborts without opening the
                        // submenu.
                        var success = await menuItem.PreGetSubmenuItems();
                        if (!success)
                            return;
                    }
                    FinalScreens.ApplicationFrame.PopupTaskWindow taskWindow = new FinalScreens.ApplicationFrame.PopupTaskWindow(_viewGroup.Context);                    
                    var statusbox_width = ViewHelper.DpToPx(200);
                    taskWindow.Init((int)statusbox_width, ViewGroup.LayoutParams.WrapContent, menuItem.GetSubmenuItems(), false);
                    Rect r = new Rect();
                    view.RootView.GetLocalVisibleRect(r);

                    int[] menu_loc = new int[2];
                    view.GetLocationInWindow(menu_loc);

                    // ShowAsDropDown places the popup below the button's bottom-left corner. These
                    // defaults shift it so its right edge meets the button's right edge and its
                    // bottom meets the button's bottom.
                    var xOffset = -(int)statusbox_width + view.Width;
                    var yOffset = -taskWindow.GetDesiredHeight();
                    // Compares the button's centre with the middle of the root view's visible
                    // rect. In the left half the popup is left-aligned, and in the top half its
                    // top meets the button's top. For example, with a 1080x1920 rect, a 120x120
                    // button at (900,100) has its centre at (960,160): right half and top half. So
                    // yOffset is -120 and, if 200 dp is 400 px, xOffset is -280.
                    if (menu_loc[0]+view.Width/2 < r.Right/2) {
                        xOffset = 0;
                        if (menu_loc[1]+view.Height/2 < r.Bottom/2) 
                            yOffset = -view.Height; // corner shows under title bar
                    } else if (menu_loc[1]+view.Height/2 < r.Bottom/2) {
                        yOffset = -view.Height; // corner shows under title bar                        
                    }
                    taskWindow.ShowAsDropDown(view, xOffset, yOffset);                    
                    
                } else
                {
                    var clickTask = menuItem.Click();
                    // Only a task still running is handed to StartLoading; one that has already
                    // finished is not passed on.
                    if (!clickTask.IsCompleted)
                        Bootstrapper.Container.Resolve<WorkflowAggregatorAndroid>().StartLoading(clickTask);
                    return;
                }
            }
            catch (IndexOutOfRangeException) {                
                Log.Error("MenuHelper Exception: view does not match menu list.");
                return;
            }
            finally {
                // After 300 ms the view takes the model's current Enabled value, so an item
                // disabled in the meantime stays disabled.
                _viewGroup.PostDelayed(() => view.Enabled = menuItem.Enabled, 300);                
            }
        }

        /// <summary>
        /// Unsubscribes from every model, then removes OnClick from each row's click target and
        /// Tooltip_Click from its tooltip view.
        /// </summary>
        public void Dispose () {
            foreach (var menuItem in _menu)
                menuItem.PropertyChanged -= OnPropertyChanged;
            for (var i = 0; i < _viewGroup.ChildCount; i++) {
                var child = _viewGroup.GetChildAt(i);
                var icon = child.FindViewById(Resource.Id.MenuElement);
                if (icon != null) {
                    icon.Click -= OnClick;
                    var tooltip = icon.FindViewById<TextView>(Resource.Id.MenuButtonTooltip);
                    if (tooltip != null)
                    {
                        tooltip.Click -= Tooltip_Click;
                    }
                }
            }
        }

        /// <summary>
        /// Parses the tag's string form; a missing or non-numeric tag gives -1, which OnClick
        /// rejects.
        /// </summary>
        private static int GetIndexFromTag(View view)
        {
            var tag = view.Tag;
            if (tag != null)
            {
                int counter;
                if (int.TryParse(tag.ToString(), out counter))
                {
                    return counter;                    
                }
                else
                {
                    return -1;
                }
            }
            return -1;
        }
    }
}
